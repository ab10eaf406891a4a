/*
==============================================================================
名前：GameObjectUI.cs
機能：GameObjectUI クラスの定義
Ver.：Unity4.2
作成：2013.11.01
==============================================================================
*/
using UnityEngine;

/*
==============================================================================

GameObjectUI クラス

==============================================================================
*/
public class GameObjectUI : GameObject2
{
	/*
	==============================================================================
	機能：コンストラクタ
	引数：-
	戻値：-
	==============================================================================
	*/
	public GameObjectUI(string obj_file)	: base(obj_file)
	{
		// The base GameObject2 constructor runs first, so SetLayer applies LAYER.UI to the object
		// it has just built.
		SetLayer(LAYER.UI);
	}
	/// <summary>
	/// Same as above, with an explicit name passed to the base constructor.
	/// </summary>
	public GameObjectUI(string name, string obj_file)	: base(name, obj_file)
	{
		SetLayer(LAYER.UI);
	}
	/// <summary>
	/// Takes an existing GameObject instead of a file, and still forces the UI layer on it
	/// afterwards.
	/// </summary>
	public GameObjectUI(GameObject ParentObj)	: base(ParentObj)
	{
		SetLayer(LAYER.UI);
	}
}
