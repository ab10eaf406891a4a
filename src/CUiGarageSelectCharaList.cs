/*
 * A CUiPrefab subclass with only an empty constructor and no members.
 */
using UnityEngine;
using System.Security.Cryptography;

/**
 出撃キャラクター選択一覧.
 */
public class CUiGarageSelectCharaList : CUiPrefab
{
	
	public CUiGarageSelectCharaList()
	{
	}
}
