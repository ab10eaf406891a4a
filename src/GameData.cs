using System.Collections;

/// <summary>
/// アプリに入っているゲームデータ
/// </summary>
public static class GameData
{
	/// <summary>
	/// 戦闘メッセージとボスのSEの表 (xls/data) を読む
	/// </summary>
	public static IEnumerator LoadGameData()
	{
		mm4.LoadLocalJsonData();
		yield break;
	}
}
