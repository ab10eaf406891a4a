/*
 * Empty CUiPrefab subclass that holds only a constructor.
 */
using valnetor;
using static UCSS;
using UnityEngine;

public class CUiGarageCharaSkillLvupL1 : CUiPrefab
{
	public CUiGarageCharaSkillLvupL1() {
	}
}
