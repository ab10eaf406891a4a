/*
==============================================================================
名前：GlobalMonoBehaviour.cs
機能：GlobalMonoBehaviour クラスの定義
Ver.：Unity 4.3
作成：2013.11.12
==============================================================================
*/
using UnityEngine;

/*
==============================================================================

GlobalMonoBehaviour クラス

==============================================================================
*/
public class GlobalMonoBehaviour : MonoBehaviour
{
	/*
	 * 実装
	 */
	void Awake()
	{
		//初期化
		GL.Init();
		//インスタンス取得
		GL.m_instance	= this;

		// Subclass start-up runs after GL.Init and after GL.m_instance points here, so
		// GL.StartCoroutine is usable inside _Awake.
		_Awake();
	}

	void OnDestroy()
	{
		//解放処理
		GL.Final();

		// Subclass clean-up runs after GL.Final.
		_OnDestroy();
	}

	public virtual void _Awake(){}
	public virtual void _OnDestroy(){}
}
