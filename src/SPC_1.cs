/// <summary>
/// Sequence labels of the menu sound list that kirihuda_select02 plays through SoundManager.RawPlaySE
/// (cast to SPKG_L: sequence numbers of the same sound package).
/// </summary>
public enum SPC_1
{
	SE_MENU_POPUPOPEN,
	SE_MENU_STARMAKE,
}
