/*
 * Left-hand status panel of the character encyclopedia. create looks up the window objects, the
 * three skill-level number displays and the text fields in the challenge_zukan_character prefab,
 * and keeps the icon's first texture for blank entries. draw_chara_status fills the texts, the
 * large icon and the frame UVs from an item id, or blanks them for a negative id. Both it and the
 * set_chara_skill overloads write the same three skill slots through parallel index tables.
 * start_in_after draws m_chara_id, which is -1 after initialize, so the panel first appears blank.
 */
using UnityEngine;

public class CUiGarageChallengeDataCharaL : CUiPrefab
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eOBJECT_ID
	{
		WINDOW=0,		//ウィンドウ
		ICON,			//アイコン
		ICON_BG,		//アイコン背景
		ICON_FL,		//アイコン浮いた感じ
		SKILL_01,		//スキルタッチ部分
		SKILL_02,
		SKILL_03,
		EXP_GAUGE,		//経験値ゲージ
		SKILL_LV_01,	//ロックしてないスキルのロックアイコン
		SKILL_LV_02,
		SKILL_LV_03,
		LOCK_KEY,		//ロックボタン

		MAX
	};

	private enum eTEXT_ID
	{
		TEXT_SKILL_01=0,
		TEXT_SKILL_02,
		TEXT_SKILL_03,
		TEXT_KATAGAKI,
		TEXT_NAME,
		TEXT_JOB_NAME,
		TEXT_RARTY,
		TEXT_LV_NUM,
		TEXT_EXP_NUM,
		TEXT_NEXT_EXP,
		TEXT_WAN_NUM,
		TEXT_SOU_NUM,
		TEXT_OTOKO_NUM,
		TEXT_SENN_NUM,
		TEXT_UNN_NUM,
		TEXT_BUKI_NUM,

		MAX
	};

	private enum eNUM_ID
	{
		NUM_SKILL_01=0,
		NUM_SKILL_02,
		NUM_SKILL_03,
		
		MAX
	};
	
	/// <summary>
	/// Sub-panel built in initialize and released in release_after. draw_chara_status hands it
	/// every id, negative ones included.
	/// </summary>
	private CUiGarageCharaTopFullUp			m_full_up		= null;

	/// <summary>
	/// The icon texture as the prefab was created. It is put back when a negative id blanks the
	/// panel.
	/// </summary>
	private Texture2D						m_icon_default	= null;
	/// <summary>
	/// Texture pack loaded in load and released in release_after. create_texture takes the
	/// character picture from it.
	/// </summary>
	private string							m_tp_path		= "ui_tex/tex_icon_chara";
	
	/// <summary>
	/// The last non-negative id drawn. A negative id leaves it unchanged.
	/// </summary>
	private int								m_chara_id		= -1;
	
	/// <summary>
	/// Sized from the enums here; FindList fills the entries in create, indexed by eNUM_ID and
	/// eTEXT_ID.
	/// </summary>
	private TextureNum[]					m_num			= new TextureNum[(int)eNUM_ID.MAX];
	private Text[]							m_text			= new Text[(int)eTEXT_ID.MAX];
	

	public CUiGarageChallengeDataCharaL()
	{
		    
	}
	
	public override void initialize()
	{
		m_full_up = new CUiGarageCharaTopFullUp();
		m_full_up.initialize( LAYER.USER_3, 7 );
		
		m_chara_id = -1;
		
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		CUiManager.load_file( "challenge_zukan_character", "textmesh" );
		CUiManager.load_file_tex_pack( m_tp_path );
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object( "challenge_zukan_character" );
		
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab, ref menu_object,
		new FindList[] {
		new FindList( (int)eOBJECT_ID.WINDOW,		"bg_charengsenter_zukan_charawin" ),
		new FindList( (int)eOBJECT_ID.ICON,			"waku_chara_ui" ),
		new FindList( (int)eOBJECT_ID.ICON_BG,		"waku_bg" ),
		new FindList( (int)eOBJECT_ID.ICON_FL,		"waku_fuchi" ),
		new FindList( (int)eOBJECT_ID.SKILL_01,		"btn_charagamen_skill01" ),
		new FindList( (int)eOBJECT_ID.SKILL_02,		"btn_charagamen_skill02" ),
		new FindList( (int)eOBJECT_ID.SKILL_03,		"btn_charagamen_skill03" ),
		new FindList( (int)eOBJECT_ID.EXP_GAUGE,	"expber_02" ),
		new FindList( (int)eOBJECT_ID.SKILL_LV_01,	"text_charagamen_skilllv_01" ),
		new FindList( (int)eOBJECT_ID.SKILL_LV_02,	"text_charagamen_skilllv_02" ),
		new FindList( (int)eOBJECT_ID.SKILL_LV_03,	"text_charagamen_skilllv_03" ),
		new FindList( (int)eOBJECT_ID.LOCK_KEY,		"keyL_big" ),
		} );

		// The three SKILL_LV objects form visible_object for the base prefab, but set_chara_skill
		// still sets each one's visibility itself.
		visible_object = new GameObject2[]
		{
			menu_object[(int)eOBJECT_ID.SKILL_LV_01],
			menu_object[(int)eOBJECT_ID.SKILL_LV_02],
			menu_object[(int)eOBJECT_ID.SKILL_LV_03]
		};
		
		FindList.TextureNum
		( menu_prefab, ref m_num,
		 new FindList[] {
		 new FindList( (int)eNUM_ID.NUM_SKILL_01,	"charapage_skillLv01" ),		//スキルＬｖ
		 new FindList( (int)eNUM_ID.NUM_SKILL_02,	"charapage_skillLv02" ),
		 new FindList( (int)eNUM_ID.NUM_SKILL_03,	"charapage_skillLv03" ),
		 } );
		
		FindList.Text( menu_prefab, ref m_text,
		new FindList[] {
		new FindList( (int)eTEXT_ID.TEXT_SKILL_01,	"charapage_skillname01" ),		//スキル名
		new FindList( (int)eTEXT_ID.TEXT_SKILL_02,	"charapage_skillname02" ),
		new FindList( (int)eTEXT_ID.TEXT_SKILL_03,	"charapage_skillname03" ),
		new FindList( (int)eTEXT_ID.TEXT_KATAGAKI,	"charapage_katagaki" ),			//かたがき
		new FindList( (int)eTEXT_ID.TEXT_NAME,		"charapage_name" ),				//名前
		new FindList( (int)eTEXT_ID.TEXT_JOB_NAME,	"charapage_jobname" ),			//職業名
		new FindList( (int)eTEXT_ID.TEXT_RARTY,		"charapage_rarty" ),			//レアリティ
		new FindList( (int)eTEXT_ID.TEXT_LV_NUM,	"charapage_Lvnum"),				//Lv
		new FindList( (int)eTEXT_ID.TEXT_EXP_NUM,	"charapage_Expnum" ),			//経験値
		new FindList( (int)eTEXT_ID.TEXT_NEXT_EXP,	"charapage_UpExpnum" ),			//次のレベルアップスキル
		new FindList( (int)eTEXT_ID.TEXT_WAN_NUM,	"charapage_wannum" ),			//わんわんポイント
		new FindList( (int)eTEXT_ID.TEXT_SOU_NUM,	"charapage_sounum" ),			//そうそうポイント
		new FindList( (int)eTEXT_ID.TEXT_OTOKO_NUM,	"charapage_otokonum" ),			//おとこポイント
		new FindList( (int)eTEXT_ID.TEXT_SENN_NUM,	"charapage_sennum" ),			//銭投げポイント
		new FindList( (int)eTEXT_ID.TEXT_UNN_NUM,	"charapage_unnum" ),			//運ポイント
		new FindList( (int)eTEXT_ID.TEXT_BUKI_NUM,	"charapage_bukinum" ),			//武器ポイント
		} );
		
		// The lock key starts hidden, and this class never shows it.
		menu_object[(int)eOBJECT_ID.LOCK_KEY].SetVisible( false, false );
		
		// Cast to Texture2D so it can be passed back to SetTexture when the panel is blanked.
		m_icon_default = (Texture2D)menu_object[(int)eOBJECT_ID.ICON].GetTexture();
	}
	
	public override void start_in_after()
	{
		draw_chara_status( m_chara_id );
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "challenge_zukan_character" );
		CUiManager.release_file_tex_pack( m_tp_path );
		
		menu_prefab.Delete();
		m_full_up.release();
	}

	public override void update()
	{
		
	}
	
	private Texture2D create_texture( string key )
	{
		return CUiManager.create_texture_pack( key, m_tp_path );
	}

	//キャラのステータスを描画
	public void draw_chara_status( int zukan_id )
	{
		// The sub-panel gets the id before the sign check, so it also learns of empty entries.
		m_full_up.set_texture_chara_id( zukan_id );
		
		if( zukan_id < 0 )
		{
			m_text[(int)eTEXT_ID.TEXT_KATAGAKI].SetText( "該当項目なし" );
			m_text[(int)eTEXT_ID.TEXT_NAME].SetText( "" );
			m_text[(int)eTEXT_ID.TEXT_JOB_NAME].SetText( "----" );
			m_text[(int)eTEXT_ID.TEXT_RARTY].SetText( "----" );
			
			m_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_EXP_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_NEXT_EXP].SetText( "-" );
			
			m_text[(int)eTEXT_ID.TEXT_WAN_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_SOU_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_OTOKO_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_SENN_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_UNN_NUM].SetText( "-" );
			m_text[(int)eTEXT_ID.TEXT_BUKI_NUM].SetText( "-" );
			
			menu_object[(int)eOBJECT_ID.ICON].SetTexture( m_icon_default );
			menu_object[(int)eOBJECT_ID.ICON_BG].SetUV( 0, 0 );
			menu_object[(int)eOBJECT_ID.ICON_FL].SetUV( 0, 0 );
			
			// The skill slots are cleared only when is_normal() holds. Otherwise they keep the
			// previous character's contents.
			if( is_normal() )
			{
				set_chara_skill( (_ST_ITEM)null );
			}
			return;
		}
		
		// Only a real id is stored, so start_in_after redraws the last valid character.
		m_chara_id = zukan_id;
				
		// Two views of one id: GDCItemData supplies the character record and RareLevel, and
		// GDChara over the _ST_ITEM supplies the names and computed stats.
		GDCItemData res				= new GDCItemData( zukan_id );
		_ST_ITEM chara_data			= _ST_ITEM.FromItemId( zukan_id );
		valnetor.GDChara Chara			= new valnetor.GDChara( chara_data );
		_CHARACTER_T character		= res.GetCHARACTER();

		m_text[(int)eTEXT_ID.TEXT_KATAGAKI].SetText( Chara.Title + Chara.Name );
		// The title and name are written together into the katagaki field, so the name field stays
		// empty.
		m_text[(int)eTEXT_ID.TEXT_NAME].SetText( "" );
		m_text[(int)eTEXT_ID.TEXT_JOB_NAME].SetText( Chara.JobName() );
		m_text[(int)eTEXT_ID.TEXT_RARTY].SetText( Chara.RareName() );
		
		m_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText( (int)Chara.Level );
		// Experience is fixed at 0 and the gauge at zero width, while the next-level figure still
		// comes from CalcNextExp.
		m_text[(int)eTEXT_ID.TEXT_EXP_NUM].SetText( "0" );
		m_text[( int )eTEXT_ID.TEXT_NEXT_EXP].SetText( Chara.CalcNextExp().ToString() );
		menu_object[( int )eOBJECT_ID.EXP_GAUGE].SetSclX( 0 );

		m_text[(int)eTEXT_ID.TEXT_WAN_NUM].SetText( (int)Chara.CalcAttack() );
		m_text[(int)eTEXT_ID.TEXT_SOU_NUM].SetText( (int)Chara.CalcAgility() );
		m_text[(int)eTEXT_ID.TEXT_OTOKO_NUM].SetText( (int)Chara.Manliness );
		m_text[(int)eTEXT_ID.TEXT_SENN_NUM].SetText( (int)Chara.CalcBattleLv() );
		m_text[(int)eTEXT_ID.TEXT_UNN_NUM].SetText( (int)Chara.CalcDriveLv() );
		m_text[(int)eTEXT_ID.TEXT_BUKI_NUM].SetText( (int)Chara.CalcWeaponLv() );
		
		// character.pic picks the large picture path, and create_texture loads it from m_tp_path's
		// pack.
		string path					= UT.GetCharaBigPath3(character.pic); ;
		menu_object[(int)eOBJECT_ID.ICON].SetTexture( create_texture( path ) );
		// The UV column of the frame and background comes from res.RareLevel. Column 0 is the one used for
		// an empty entry.
		menu_object[(int)eOBJECT_ID.ICON_BG].SetUV( res.RareLevel, 0 );
		menu_object[(int)eOBJECT_ID.ICON_FL].SetUV( res.RareLevel, 0 );
		
		if( is_normal() )
		{
			set_chara_skill( chara_data );
		}
	}

	public void set_chara_skill( _ST_ITEM zukan_chara )
	{
		// Parallel tables map slot i (0 to 2) to its name text, level number, touch button and
		// lock icon, so one index reaches all four.
		int[] text_id_tbl		= new int[]{(int)eTEXT_ID.TEXT_SKILL_01, (int)eTEXT_ID.TEXT_SKILL_02, (int)eTEXT_ID.TEXT_SKILL_03};
		int[] num_id_tbl		= new int[]{(int)eNUM_ID.NUM_SKILL_01,	 (int)eNUM_ID.NUM_SKILL_02,  (int)eNUM_ID.NUM_SKILL_03};
		int[] skill_id_tbl		= new int[]{(int)eOBJECT_ID.SKILL_01,	 (int)eOBJECT_ID.SKILL_02,   (int)eOBJECT_ID.SKILL_03};
		int[] lv_id_tbl			= new int[]{(int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02,(int)eOBJECT_ID.SKILL_LV_03};
		
		// A null item resets all three slots to the numbered placeholder text, with no level, the
		// UV row used for empty slots, touch off and the lock icon hidden.
		if( zukan_chara == (_ST_ITEM)null )
		{
			for( int i=0, max=3; i<max; i++ )
			{
				m_text[text_id_tbl[i]].SetText( "スロット"+(i+1) );
				m_num[num_id_tbl[i]].SetVisible( false );
				menu_object[skill_id_tbl[i]].SetUV( 0, 4 );
				menu_object[skill_id_tbl[i]].SetTouchEnabled( false );
				menu_object[lv_id_tbl[i]].SetVisible( false, false );
			}
			
			return;
		}

		valnetor.GDChara chara			= new valnetor.GDChara( zukan_chara );
		// Skill i fills slot i. The tables hold three slots, so Skills must have no more than
		// three entries.
		_CHARACTER_T.Skill[] skill	= chara.Skills;
				
		//スキル
		for( int i=0, max=skill.Length; i<max; i++ )
		{
			// An id of 0 marks an empty skill. Otherwise the name comes from DATA.SKIL_DATA by id,
			// the number from lv, and the button's UV row from GetSkillType.
			if( skill[i].id != 0 )
			{
				menu_object[lv_id_tbl[i]].SetVisible( true, false );
				m_text[text_id_tbl[i]].SetVisible( true );
				m_num[num_id_tbl[i]].SetVisible( true );
				menu_object[skill_id_tbl[i]].SetTouchEnabled( true );
				m_text[text_id_tbl[i]].SetText( DATA.SKIL_DATA[skill[i].id].name );
				m_num[num_id_tbl[i]].SetNum( skill[i].lv );
				menu_object[skill_id_tbl[i]].SetUV( 0, skill[i].GetSkillType() );
			}
			else
			{
				m_text[text_id_tbl[i]].SetText( "スロット"+(i+1) );
				m_num[num_id_tbl[i]].SetVisible( false );
				menu_object[skill_id_tbl[i]].SetUV( 0, 4 );
				menu_object[lv_id_tbl[i]].SetVisible( false, false );
				menu_object[skill_id_tbl[i]].SetTouchEnabled( false );
			}
		}
	}
	
	/// <summary>
	/// Overload taking a raw id through GDChara(int). Unlike the _ST_ITEM version, an empty skill
	/// hides its name text instead of showing the placeholder. It never changes touch enablement,
	/// so each button keeps its earlier state.
	/// </summary>
	public void set_chara_skill( int zukan_chara )
	{
		valnetor.GDChara chara			= new valnetor.GDChara( zukan_chara );
		_CHARACTER_T.Skill[] skill	= chara.Skills;
		
		int[] text_id_tbl		= new int[]{(int)eTEXT_ID.TEXT_SKILL_01, (int)eTEXT_ID.TEXT_SKILL_02, (int)eTEXT_ID.TEXT_SKILL_03};
		int[] num_id_tbl		= new int[]{(int)eNUM_ID.NUM_SKILL_01,	 (int)eNUM_ID.NUM_SKILL_02,  (int)eNUM_ID.NUM_SKILL_03};
		int[] skill_id_tbl		= new int[]{(int)eOBJECT_ID.SKILL_01,	 (int)eOBJECT_ID.SKILL_02,   (int)eOBJECT_ID.SKILL_03};
		int[] lv_id_tbl			= new int[]{(int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02,(int)eOBJECT_ID.SKILL_LV_03};
			
		//スキル
		for( int i=0, max=skill.Length; i<max; i++ )
		{
			if( skill[i].id != 0 )
			{
				menu_object[lv_id_tbl[i]].SetVisible( true, false );
				m_text[text_id_tbl[i]].SetVisible( true );
				m_num[num_id_tbl[i]].SetVisible( true );
				m_text[text_id_tbl[i]].SetText( DATA.SKIL_DATA[skill[i].id].name );
				m_num[num_id_tbl[i]].SetNum( skill[i].lv );
				menu_object[skill_id_tbl[i]].SetUV( 0, skill[i].GetSkillType() );
			}
			else
			{
				m_text[text_id_tbl[i]].SetVisible( false );
				m_num[num_id_tbl[i]].SetVisible( false );
				menu_object[skill_id_tbl[i]].SetUV( 0, 4 );
				menu_object[lv_id_tbl[i]].SetVisible( false, false );
			}
		}
	}
}
