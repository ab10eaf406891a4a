/*
 * 車庫車庫キャラスキル講習  /left_under08
 * 左上で、GRADAボタンの下、箱
 */
using UnityEngine;

public class CUiGarageCharaSkillAddD3 : CUiPrefab
{
	//下地、下表示物ＩＤ
	enum eOBJECT_ID
	{
		WINDOW = 0,		//白下地
		MAX
	};

	enum eTEXT_ID
	{
		TEXT_SEIKOU = 0,	//＋％
		TEXT_SEIKOU_NUM,		//講習成功率
		MAX
	}

	Text[]	ml_text		= new Text[(int)eTEXT_ID.MAX];
	/// <summary>
	/// Both values are stored by set_seikou_num even before create, so create can show them later.
	/// </summary>
	int		ml_sucess		= 0;
	int		ml_sucess_plus	= 0;
	
	public CUiGarageCharaSkillAddD3(){}
	
	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab( this );

		ml_sucess		= 0;		//成功率
		ml_sucess_plus	= 0;		//補正＋値
	}
	/**
	 * リソースファイルロード
	 */
	public override void load()
	{
		CUiManager.load_file( "left_under08", null );
	}
	/**
	 * オブジェクト作成
	 */
	public override void create()
	{
		//車庫カテゴリ、モードアイコン
	    menu_prefab	= CUiManager.create_object( "left_under08" );

		menu_object	= new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW]		= new GameObject2( menu_prefab.FindObject( "bg_left_top_under02" ) );

		// The two texts are looked up one by one. The label is then fixed to "成功率", and only the
		// number text changes afterwards.
		ml_text[(int)eTEXT_ID.TEXT_SEIKOU]			= Text.Find( menu_prefab, "text_urine" );			//講習成功率
		ml_text[(int)eTEXT_ID.TEXT_SEIKOU_NUM]		= Text.Find( menu_prefab, "text_urinenum" );		//講習成功率値ちょ
		
		ml_text[(int)eTEXT_ID.TEXT_SEIKOU].SetText( "成功率" );

		// Replays the stored rate and bonus, which are 0 and 0 unless they were set earlier.
		set_seikou_num( ml_sucess, ml_sucess_plus );

	}

	/**
	 * オブジェクト破棄
	 */
	public override void release_after()
	{
		//リソースファイルアンロード
		CUiManager.release_file( "left_under08" );
		//オブジェクト削除
		menu_prefab.Delete();
		// Here the panel is unregistered last, after the file is released and the object is
		// deleted.
		CUiManager.remove_prefab( this );
	}

	/*
	 * 講習成功率を数値で与える
	 * @param	int	in_num	成功率
	 * @param	int	a_plas	補正＋値
	 */
	public void	set_seikou_num( int in_num, int a_plas )
	{
		ml_sucess		= in_num;
		ml_sucess_plus	= a_plas;

		//キャラクターメニューオブジェクトが無い時
		//モック時におこります
		if ( menu_prefab == null ) {
		    return;
		}
		
		//補正プラス値がマイナスの時は表記しない
		if ( a_plas < 0 )
		{
			// A negative bonus leaves the earlier text as it was. After (40, 10), calling (50, -1)
			// still shows 40 and 10.
			return;
		}
		
		// Example: (40, 10) shows "40%" followed by " + 10%" in red.
		ml_text[(int)eTEXT_ID.TEXT_SEIKOU_NUM].SetText( in_num + "% <color=\"red\"> + " + a_plas + "%</color>" );
	}
}
