/*
 * 車庫車庫装備表示
 * 左上の３体表示ボタン
 */
using UnityEngine;

/**
 * 左上の３組表示ボタン
 */
public class CUiGarageCharaSkillAddL2 : CUiPrefab
{
	/// <summary>
	/// Has no members of its own; all its behaviour comes from CUiPrefab.
	/// </summary>
	public CUiGarageCharaSkillAddL2(){}
}
