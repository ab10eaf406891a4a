/// <summary>
/// Sequence labels of the menu sound list that CUiBattleKirihudaEffect plays through SoundManager.RawPlaySE
/// (cast to SPKG_L: sequence numbers of the same sound package).
/// </summary>
public enum SPC_1
{
	SE_MENU_POPUPOPEN,
	SE_MENU_STARMAKE,
}
