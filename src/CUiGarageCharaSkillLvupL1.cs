using valnetor;
using AG;
using UCSS;
using UnityEngine;

public class CUiGarageCharaSkillLvupL1 : CUiPrefab
{
	public CUiGarageCharaSkillLvupL1() {
	}
}
