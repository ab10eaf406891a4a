/// <summary>
/// UIの見た目などを扱います（左スティック押し下げ：データ説明C）.
/// </summary>
public class CUiGarageCustomRareMetalSelectSD : CUiPrefab {
	/// <summary>
	/// Declares only an empty constructor; all other behavior is inherited from CUiPrefab.
	/// </summary>
	public CUiGarageCustomRareMetalSelectSD () {}
}
