/*
 * 車庫カテゴリ選択モード   /left_under02_huka
 * 左半分下の一番大きなボタン(GRADA)
 */
using UnityEngine;

/**
 * 左下GRADAボタン
 */
public class CUiGarageCharaSkillAddD1 : CUiPrefab
{
	//下地、下表示物ＩＤ
	enum eOBJECT_ID
	{
		WINDOW = 0,				//車庫メニューGRADAボタン
		BTN_GOUSEI,
		MAX
	};

	enum eTEXT_ID
	{
		TEXT_SEIKOU_NUM = 0,	//講習成功率
		TEXT_SEIKOU_PLUS,		//＋何％
		TEXT_MONEY,				//必要金額
		MAX
	}

	/// <summary>
	/// Indexed by eTEXT_ID and filled in create by FindList.Text, so each slot holds the text
	/// object with the matching name in the prefab.
	/// </summary>
	Text[]	ml_text		= new Text[(int)eTEXT_ID.MAX];
	/// <summary>
	/// ml_num, ml_plas and ml_money keep the last values given to the setters, so values set before
	/// create (while menu_prefab is null) are still shown when create replays them.
	/// </summary>
	int		ml_num		= 0;
	int		ml_plas		= 0;
	int		ml_money	= 0;
	/// <summary>
	/// The default of true is overwritten in initialize, whose parameter defaults to false, so the
	/// button stays disabled unless the caller passes true.
	/// </summary>
	bool	ml_is_gousei_enable	= true;

	public CUiGarageCharaSkillAddD1(){}
	
	/**
	 * 初期化
	 */
	public void initialize( bool in_is_gousei_enable = false )
	{
		// Registers this panel with CUiManager; release_after removes it again.
		CUiManager.add_prefab( this );
		ml_is_gousei_enable	= in_is_gousei_enable;

		ml_num	= 0;
		ml_plas	= 0;
		ml_money = 0;
	}
	/**
	 * リソースファイルロード
	 */
	public override void load()
	{
		CUiManager.load_file( "left_under02_huka", "textmesh" );
	}
	/**
	 * オブジェクト作成
	 */
	public override void create()
	{
		//車庫カテゴリ、モードアイコン
	    menu_prefab	= CUiManager.create_object( "left_under02_huka" );

		menu_object	= new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW]		= new GameObject2( menu_prefab.FindObject( "bg_left_top_under08" ) );
		menu_object[(int)eOBJECT_ID.BTN_GOUSEI]	= new GameObject2( menu_prefab.FindObject( "btn_tokugigousei_tokugihuka" ) );
		
		FindList.Text(	menu_prefab, ref ml_text , new FindList[]{
			new FindList( (int)eTEXT_ID.TEXT_SEIKOU_NUM	, "charapage_seikounum"		),//講習成功率
			new FindList( (int)eTEXT_ID.TEXT_SEIKOU_PLUS, "charapage_seikounumplus"	),//＋何％
			new FindList( (int)eTEXT_ID.TEXT_MONEY		, "kuruma_hiyou_num"		),//コスト
		} );
		
		// Replays the stored values into the new text objects, because setters called before
		// create only stored them.
		set_seikou_num( ml_num );
		set_seikou_plas( ml_plas );
		set_hiyou( ml_money );
	}

	/*
	 * 合成ボタン動作制御処理
	 */
	public void set_enable_gousei_btn( bool in_is_enable )
	{
		//スキル合成自体できない状態の時
		if ( menu_prefab == null ) {
		    return;
		}

		// This condition and the next are exact opposites, so one branch always runs. Example:
		// Gold 500 and ml_money 800 make the button grey and untouchable even when in_is_enable is
		// true. The cost used is whatever set_hiyou stored last; a later set_hiyou does not update
		// the button.
		if ( in_is_enable == false ||
			 UserWork.Gold < ml_money )
		{
			//押せない状態にする
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
			//触れないようにする
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled( false );
		}

		if ( in_is_enable == true   &&
			 UserWork.Gold >= ml_money )
		{
			//押せる状態にする
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetColorRGB( new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
			//触れるようにする
			menu_object[(int)eOBJECT_ID.BTN_GOUSEI].SetTouchEnabled( true );
		}
	}

	/**
	 * オブジェクト破棄
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		//リソースファイルアンロード
		CUiManager.release_file( "left_under02_huka" );
		//オブジェクト削除
		menu_prefab.Delete();
	}

	/// <summary>
	/// start_in_before and start_in_after run the same check: if the flag from initialize is false,
	/// the button is disabled; otherwise the gold-versus-cost test decides.
	/// </summary>
	public override void start_in_before()
	{
		//スキル合成ボタン制御状態判定
		if ( ml_is_gousei_enable == false )
		{
			set_enable_gousei_btn( false );
			return;
		}

		set_enable_gousei_btn( true );
	}

	public override void start_in_after()
	{
		//スキル合成ボタン制御状態判定
		if ( ml_is_gousei_enable == false )
		{
			set_enable_gousei_btn( false );
			return;
		}
		
		set_enable_gousei_btn( true );
	}

	public override void update()
	{
	}

	/*
	 * @brief	講習成功率を数値で与える
	 * @param	int	in_seikou
	 */
	public void	set_seikou_num( int in_seikou )
	{
		ml_num	= in_seikou;

		//キャラクターメニューオブジェクトが無い時
		//モック時におこります
		if ( menu_prefab == null ) {
		    return;
		}

		ml_text[(int)eTEXT_ID.TEXT_SEIKOU_NUM].SetText( in_seikou );
	}
	/*
	 * @brief	押したら増える成功率を数値で与える
	 * @param	int	in_plas
	 */
	public void	set_seikou_plas( int in_plas  )
	{
		ml_plas	= in_plas;

		//キャラクターメニューオブジェクトが無い時
		//モック時におこります
		if ( menu_prefab == null ) {
		    return;
		}
		
		ml_text[(int)eTEXT_ID.TEXT_SEIKOU_PLUS].SetText( in_plas );
	}
	/*
	 * @brief	必要な講習費を数値で与える
	 * @param	int	in_hiyou
	 */
	public void	set_hiyou( int in_hiyou )
	{
		// The cost is stored before the null check, so set_enable_gousei_btn and create use it
		// even when it was set before create.
		ml_money	= in_hiyou;

		//キャラクターメニューオブジェクトが無い時
		//モック時におこります
		if ( menu_prefab == null ) {
		    return;
		}

		//所持金より、講習費が高かったら赤色
		if ( UserWork.Gold >= ml_money )
		{
			ml_text[(int)eTEXT_ID.TEXT_MONEY].SetText( ml_money );
		}
		else
		{
			ml_text[(int)eTEXT_ID.TEXT_MONEY].SetText( "<color=\"red\">" + ml_money + "</color>" );
		}
	}
}
