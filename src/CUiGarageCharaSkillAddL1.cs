/*
 * 車庫車庫装備表示
 * 左上の１体表示ボタン
 */
using UnityEngine;

/**
 * 左上のスキル補助ボタン
 */
public class CUiGarageCharaSkillAddL1 : CUiPrefab
{
	/// <summary>
	/// Empty constructor; the class adds no members of its own to CUiPrefab.
	/// </summary>
	public CUiGarageCharaSkillAddL1(){}
}
