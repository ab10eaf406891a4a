/// <summary>
/// Sequence labels of the menu list sounds that CUiBattleKirihudaEffect plays through SoundManager.RawPlaySE
/// (cast to SPKG_L: sequence numbers of the same sound package).
/// </summary>
public enum SPC_LST_1
{
	SE_MENU_OK02,
}
