/*
 * 講習選択枠
 */
using UnityEngine;

/**
 * 講習選択枠
 */
public class CUiGarageCharaSkillAddD2 : CUiPrefab
{
	//下地、下表示物ＩＤ
	enum eOBJECT_ID
	{
		WINDOW = 0,		//白下地
		SKILL,			//講習GRADAボタン
		MAX
	};

	enum eTEXT_ID
	{
		TEXT_SEIKOU_NUM = 0,	//+%
		TEXT_SKILL_NAME,			//スキル名
		TEXT_LV,		//Lv
		TEXT_LV_NUM,		//数値現在SLv
		TEXT_HATUDOURITU,	//発動率
		TEXT_SKILL_KAISETU,	//解説
		MAX
	}

	/// <summary>
	/// Indexed by eTEXT_ID and filled by FindList.Text in create; set_chara writes into these slots
	/// without a null check, so it must run after create.
	/// </summary>
	Text[]	ml_text		= new Text[(int)eTEXT_ID.MAX];
	
	public CUiGarageCharaSkillAddD2(){}
	
	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab( this );
	}
	/**
	 * リソースファイルロード
	 */
	public override void load()
	{
		CUiManager.load_file( "left_under03", "textmesh" );
	}
	/**
	 * オブジェクト作成
	 */
	public override void create()
	{
		//車庫カテゴリ、モードアイコン
	    menu_prefab	= CUiManager.create_object( "left_under03" );

		menu_object	= new GameObject2[(int)eOBJECT_ID.MAX];
		
		// SKILL is the frame whose UV set_chara switches to show the skill type.
		menu_object[(int)eOBJECT_ID.WINDOW]		= new GameObject2( menu_prefab.FindObject( "bg_left_top_under03" ) );
		menu_object[(int)eOBJECT_ID.SKILL]	= new GameObject2( menu_prefab.FindObject( "bg_grada_tokugi" ) );

		FindList.Text(	menu_prefab, ref ml_text , new FindList[]{
			new FindList( (int)eTEXT_ID.TEXT_SEIKOU_NUM	, "charapage_upExpnum"	),
			new FindList( (int)eTEXT_ID.TEXT_SKILL_NAME	, "charapage_skillname01L"	),
			new FindList( (int)eTEXT_ID.TEXT_LV		, "charapage_LvL01"  ),
			new FindList( (int)eTEXT_ID.TEXT_LV_NUM		, "charapage_LvnumL01" ),	//レベル数値
			new FindList( (int)eTEXT_ID.TEXT_HATUDOURITU	, "charapage_hatsudonum01" ),	//発動率
			new FindList( (int)eTEXT_ID.TEXT_SKILL_KAISETU, "charapage_skilltext01"  )		//解説
		} );
		
		// These are the initial texts until set_chara overwrites them; TEXT_LV is not set here, so
		// it keeps the prefab's own content.
		ml_text[(int)eTEXT_ID.TEXT_SEIKOU_NUM].SetText( "25%" );
		ml_text[(int)eTEXT_ID.TEXT_SKILL_NAME].SetText( "スキル名" );
		ml_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText( "12" );
		ml_text[(int)eTEXT_ID.TEXT_HATUDOURITU].SetText( "123%" );
		ml_text[(int)eTEXT_ID.TEXT_SKILL_KAISETU].SetText( "解説0" );

	}

	/*
	 * オブジェクト破棄
	 */
	public override void release_after()
	{
		// Unregisters the panel, unloads the "left_under03" file, then deletes the created object.
		CUiManager.remove_prefab( this );
		//リソースファイルアンロード
		CUiManager.release_file( "left_under03" );
		//オブジェクト削除
		menu_prefab.Delete();
	}

	/*
	 * キャラ設定
	 * @brief	講習選択枠内のステータスを切り替える
	 *			０以下でデフォルトになる
	 */
	public void set_chara( int in_id )
	{
		//有効なキャラならキャラ情報を反映する
		if ( in_id > 0 )
		{
			//☆講習成功率を表示させてないので、処理も入れてない
			ml_text[(int)eTEXT_ID.TEXT_SEIKOU_NUM].SetText( "25%" );

			//キャラのデータ
			valnetor.GDChara		wk_chara	= new valnetor.GDChara( in_id );
			//持っているスキル
			_CHARACTER_T.Skill	in_skill	= wk_chara.Skills [ 0 ];
			//スキルのマスターデータ
			_SS_SKIL			wk_skill_data = DATA.SKIL_DATA[ (int)in_skill.id ];
			
			//表示文字列の作成
			//０レベルのスキルでも、マスターデータ自体はあるので
			//そのまま表示する
			ml_text[(int)eTEXT_ID.TEXT_SKILL_NAME].SetText( wk_skill_data.name );

			// Only the character's first skill, Skills[0], is shown. Level 10 shows "LvMAX" with
			// an empty number; any other level, for example 7, shows "Lv" and "7".
			if ( in_skill.lv == 10 )
			{
				ml_text[(int)eTEXT_ID.TEXT_LV].SetText( "LvMAX" );
				ml_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText( "" );
			}
			else
			{
				ml_text[(int)eTEXT_ID.TEXT_LV].SetText( "Lv" );
				ml_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText( (int)in_skill.lv );
			}

			// The rate comes from DATA.get_skill_rate using the skill id and level, with "%"
			// added. For example, a returned 45 shows as "45%".
			ml_text[(int)eTEXT_ID.TEXT_HATUDOURITU].SetText( DATA.get_skill_rate( (int)in_skill.id, (int)in_skill.lv ) + "%" );

			ml_text[(int)eTEXT_ID.TEXT_SKILL_KAISETU].SetText( wk_skill_data.GetCommentary( in_skill.lv ) );

			//スキルタイプで窓の色を変える
			menu_object[(int)eOBJECT_ID.SKILL].SetUV( 0, in_skill.GetSkillType() );
		}
		else
		{
			// An id of 0 or below resets every text to dashes and sets the frame UV to 3.
			ml_text[(int)eTEXT_ID.TEXT_SEIKOU_NUM].SetText( "--%" );
			ml_text[(int)eTEXT_ID.TEXT_SKILL_NAME].SetText( "-----" );
			ml_text[(int)eTEXT_ID.TEXT_LV].SetText( "Lv" );
			ml_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText( "--" );

			ml_text[(int)eTEXT_ID.TEXT_HATUDOURITU].SetText( "--%" );

			ml_text[(int)eTEXT_ID.TEXT_SKILL_KAISETU].SetText( "----------" );

			//スキルタイプで窓の色を変える
			menu_object[(int)eOBJECT_ID.SKILL].SetUV( 0, 3 );
		}
	}
}
