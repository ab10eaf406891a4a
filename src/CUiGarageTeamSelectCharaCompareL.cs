/*
 * Builds the left half of the character comparison for one serial id. initialize registers the
 * prefab and records the id and its large-image path; load fetches the prefab and that image.
 * create binds the named objects, number displays and text fields, then fills them through
 * _update_text; start_in_after fills the skill slots. initialize must run before load, because
 * load reads the image path that initialize stores. release_after unregisters the prefab and frees
 * both files and the created object.
 */
using UnityEngine;

public class CUiGarageTeamSelectCharaCompareL : CUiPrefab
{
	/// <summary>
	/// Indices into m_cnt_num, one skill level number per skill slot.
	/// </summary>
	enum eNUM_ID{
		NUM_SKILL_01 = 0,
		NUM_SKILL_02,
		NUM_SKILL_03,
		MAX,
	};
	
	/// <summary>
	/// Indices into menu_object. MAX sizes the array allocated in create.
	/// </summary>
	enum eOBJECT_ID{
		WINDOW = 0,
		SKILL_01,
		SKILL_02,
		SKILL_03,
		SKILL_LV_01,
		SKILL_LV_02,
		SKILL_LV_03,
		ICON_CHARA,
		ICON_FL,
		ICON_BG,
		LOCK_KEY,

		EXP_GAUGE,
	
		MAX,
	};
	
	/// <summary>
	/// Indices into m_text. MAX sizes the array, which FindList.Text fills in create.
	/// </summary>
	enum eTEXT_ID{
		TEXT_SKILL_01 = 0,
		TEXT_SKILL_02,
		TEXT_SKILL_03,
		TEXT_KATAGAKI,
		TEXT_NAME,
		TEXT_JOB_NAME,
		TEXT_RARTY,

		//ステータス -----------------------
		TEXT_LV_NUM,
		TEXT_EXP_NUM,
		
		TEXT_WAN_NUM,
		TEXT_SOU_NUM,
		TEXT_OTOKO_NUM,
		
		TEXT_SENN_NUM,
		TEXT_UNN_NUM,
		TEXT_BUKI_NUM,

		MAX,
	};
	
	

	
	private TextureNum[]		m_cnt_num 		= new TextureNum[ (int)eNUM_ID.MAX];
	private Text[]				m_text 			= new Text[ (int)eTEXT_ID.MAX];


	/// <summary>
	/// The serial id this panel shows, used for both the stats and the skills.
	/// </summary>
	private int					m_chara_num;
	/// <summary>
	/// The path from UT.GetCharaBigPath. It is loaded in load, turned into a texture in
	/// _update_text and released in release_after.
	/// </summary>
	private string				m_tex02_name;
	
	
	public CUiGarageTeamSelectCharaCompareL()
	{
		
	}
	
	//-----------------------------------------------------------------
	// 初期化
	//-----------------------------------------------------------------
	public void initialize( int serial_id)
	{		
		CUiManager.add_prefab(this);
	
	
		m_tex02_name = UT.GetCharaBigPath( serial_id);
	
		m_chara_num = serial_id;
	}
	public override void load()
	{
		CUiManager.load_file( "teamformation_charahikaku_charaL","textmesh");

		CUiManager.load_file_tex ( m_tex02_name);
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("teamformation_charahikaku_charaL");
		menu_prefab.SetLayer(LAYER.USER_1);
		
		menu_object =  new GameObject2[(int)eOBJECT_ID.MAX];

		//Create_FindList -----------------------------------
		FindList.Set(menu_prefab, ref menu_object, new FindList[] { 
			new FindList((int)eOBJECT_ID.WINDOW							,"bg_garage_chara_L"),
			new FindList((int)eOBJECT_ID.SKILL_01						,"btn_garage_chara_skill01_L"),
			new FindList((int)eOBJECT_ID.SKILL_02						,"btn_garage_chara_skill02_L"),
			new FindList((int)eOBJECT_ID.SKILL_03						,"btn_garage_chara_skill03_L"),
			new FindList((int)eOBJECT_ID.SKILL_LV_01					,"text_garage_chara_skill01_L"),
			new FindList((int)eOBJECT_ID.SKILL_LV_02					,"text_garage_chara_skill02_L"),
			new FindList((int)eOBJECT_ID.SKILL_LV_03					,"text_garage_chara_skill03_L"),
			new FindList((int)eOBJECT_ID.ICON_CHARA						,"souchara_L"),
			new FindList((int)eOBJECT_ID.ICON_FL						,"souchara_fuchi_L"),
			new FindList((int)eOBJECT_ID.ICON_BG						,"souchara_bg_L"),
			new FindList((int)eOBJECT_ID.LOCK_KEY						,"btn_key_garage_L"),
			new FindList((int)eOBJECT_ID.EXP_GAUGE						,"expber_02"),
		});
		
		
		// The skill level markers start hidden; set_chara_skill shows them only for slots that
		// hold a skill.
		menu_object[(int)eOBJECT_ID.SKILL_LV_01].SetVisible( false);
		menu_object[(int)eOBJECT_ID.SKILL_LV_02].SetVisible( false);
		menu_object[(int)eOBJECT_ID.SKILL_LV_03].SetVisible( false);
		
		m_cnt_num[ (int)eNUM_ID.NUM_SKILL_01	] = TextureNum.Find( menu_prefab,"charapage_skillLv01" );
		m_cnt_num[ (int)eNUM_ID.NUM_SKILL_02	] = TextureNum.Find( menu_prefab,"charapage_skillLv02" );
		m_cnt_num[ (int)eNUM_ID.NUM_SKILL_03	] = TextureNum.Find( menu_prefab,"charapage_skillLv03" );

		
		FindList.Text(menu_prefab, ref m_text, new FindList[] { 
			new FindList((int)eTEXT_ID.TEXT_SKILL_01		,"charapage_skillname01"),
			new FindList((int)eTEXT_ID.TEXT_SKILL_02		,"charapage_skillname02"),
			new FindList((int)eTEXT_ID.TEXT_SKILL_03		,"charapage_skillname03"),
			new FindList((int)eTEXT_ID.TEXT_KATAGAKI		,"charapage_katagaki"),
			
			new FindList((int)eTEXT_ID.TEXT_NAME			,"charapage_name"),
			new FindList((int)eTEXT_ID.TEXT_JOB_NAME		,"charapage_jobname"),
			new FindList((int)eTEXT_ID.TEXT_RARTY			,"charapage_rarty"),
			
			new FindList((int)eTEXT_ID.TEXT_LV_NUM			,"charapage_Lvnum"),
			new FindList((int)eTEXT_ID.TEXT_EXP_NUM			,"charapage_Expnum"),
			new FindList((int)eTEXT_ID.TEXT_WAN_NUM			,"charapage_wannum"),
			new FindList((int)eTEXT_ID.TEXT_SOU_NUM			,"charapage_sounum"),
			new FindList((int)eTEXT_ID.TEXT_OTOKO_NUM		,"charapage_otokonum"),
			new FindList((int)eTEXT_ID.TEXT_SENN_NUM		,"charapage_sennum"),
			new FindList((int)eTEXT_ID.TEXT_UNN_NUM			,"charapage_unnum"),
			new FindList((int)eTEXT_ID.TEXT_BUKI_NUM		,"charapage_bukinum"),
			
		});


		
		// Initial texts. _update_text overwrites the title, job, rarity and stat numbers at the
		// end of create, and set_chara_skill overwrites the names of filled skill slots.
		m_text [(int)eTEXT_ID.TEXT_SKILL_01].SetText("あ");
		m_text [(int)eTEXT_ID.TEXT_SKILL_02].SetText("い");
		m_text [(int)eTEXT_ID.TEXT_SKILL_03].SetText("つ");
		m_text [(int)eTEXT_ID.TEXT_KATAGAKI].SetText("キャラクター肩書き");

		m_text [(int)eTEXT_ID.TEXT_NAME].SetText("キャラ名");
		m_text [(int)eTEXT_ID.TEXT_JOB_NAME].SetText("ジョブ名");
		m_text [(int)eTEXT_ID.TEXT_RARTY].SetText("レア");

		m_text [(int)eTEXT_ID.TEXT_LV_NUM].SetText("123");
		m_text [(int)eTEXT_ID.TEXT_EXP_NUM].SetText("123");

		m_text [(int)eTEXT_ID.TEXT_WAN_NUM].SetText("123");
		m_text [(int)eTEXT_ID.TEXT_SOU_NUM].SetText("123");
		m_text [(int)eTEXT_ID.TEXT_OTOKO_NUM].SetText("123");

		m_text [(int)eTEXT_ID.TEXT_SENN_NUM].SetText("123");
		m_text [(int)eTEXT_ID.TEXT_UNN_NUM].SetText("123");
		m_text [(int)eTEXT_ID.TEXT_BUKI_NUM].SetText("123");
		
		m_cnt_num[(int)eNUM_ID.NUM_SKILL_01		].SetNum( 0);
		m_cnt_num[(int)eNUM_ID.NUM_SKILL_02		].SetNum( 0);
		m_cnt_num[(int)eNUM_ID.NUM_SKILL_03		].SetNum( 0);
		
		//===================================================================
		// ■ビジブルオブジェクト
		//===================================================================
		visible_object = new GameObject2[3];

		// The same three level-marker objects are also collected in visible_object.
		visible_object[0] = new GameObject2( menu_prefab.FindObject("text_garage_chara_skill01_L"));
		visible_object[1] = new GameObject2( menu_prefab.FindObject("text_garage_chara_skill02_L"));
		visible_object[2] = new GameObject2( menu_prefab.FindObject("text_garage_chara_skill03_L"));

		
		// Must run last, since it writes into the menu_object entries and text fields bound above.
		_update_text();
	}
	
	//-------------------------------------------------------------------
	// テキスト関係の更新
	//-------------------------------------------------------------------
	private void _update_text()
	{
		
		int chara_id = m_chara_num;
		
		// Stats come from a GDChara built for the serial id, and the lock state from
		// UserWork.GetParts for the same id.
		valnetor.GDChara gchara = new valnetor.GDChara(chara_id);
		_ST_ITEM pst_item = UserWork.GetParts( chara_id);
		
		// Title and name are joined into one field, and the separate name field is emptied and
		// hidden.
		m_text[(int)eTEXT_ID.TEXT_KATAGAKI	].SetText( gchara.Title + gchara.Name );
		
		m_text[(int)eTEXT_ID.TEXT_NAME	].SetText( string.Empty );
		m_text[(int)eTEXT_ID.TEXT_NAME	].SetVisible( false);
		
		m_text[(int)eTEXT_ID.TEXT_JOB_NAME	].SetText( gchara.JobName());
		m_text[(int)eTEXT_ID.TEXT_RARTY		].SetText( gchara.RareName());
		
		m_text[(int)eTEXT_ID.TEXT_LV_NUM	].SetText( gchara.Level);
		m_text[(int)eTEXT_ID.TEXT_EXP_NUM	].SetText( gchara.Experience.ToString());
	
		m_text[(int)eTEXT_ID.TEXT_WAN_NUM	].SetText( gchara.CalcAttack());
		m_text[(int)eTEXT_ID.TEXT_SOU_NUM	].SetText( gchara.CalcAgility());
		m_text[(int)eTEXT_ID.TEXT_OTOKO_NUM	].SetText( gchara.Manliness);
		
		m_text[(int)eTEXT_ID.TEXT_SENN_NUM	].SetText( gchara.CalcBattleLv());
		m_text[(int)eTEXT_ID.TEXT_UNN_NUM	].SetText( gchara.CalcDriveLv());
		m_text[(int)eTEXT_ID.TEXT_BUKI_NUM	].SetText( gchara.CalcWeaponLv());
		
		// HasPossessFlag2 selects the lock icon's UV row: 0 when set, 1 when not.
		if( pst_item.HasPossessFlag2 == true )
		{
			menu_object[(int)eOBJECT_ID.LOCK_KEY].SetUV( 0.0f, 0.0f);
		}else
		{
			menu_object[(int)eOBJECT_ID.LOCK_KEY].SetUV( 0.0f, 1.0f);
		}
		
		// The gauge's X scale is experience divided by DATA.CHARACTER_EXP for the current level,
		// e.g. 150 of 600 gives 0.25. At level 99 or above it stays 0 and the table is not read.
		float gauge_rate = 0.0f;
		if( gchara.Level < 99)
		{
			gauge_rate = ((float)(gchara.Experience)*1.0f/(float)(DATA.CHARACTER_EXP[ gchara.Level].exp)*1.0f);
		}
		menu_object[(int)eOBJECT_ID.EXP_GAUGE].SetSclX( gauge_rate);
		
		
		
		// Builds the texture from the image that load fetched under m_tex02_name.
		menu_object[(int)eOBJECT_ID.ICON_CHARA].SetTexture( CUiManager.create_texture( m_tex02_name));
		
		// Rarity selects the horizontal UV offset for both the frame and the background.
		menu_object[(int)eOBJECT_ID.ICON_FL	].SetUV( gchara.Rarity , 0.0f);
		menu_object[(int)eOBJECT_ID.ICON_BG	].SetUV( gchara.Rarity, 0.0f);
		
	}

	/// <summary>
	/// Fills the skill slots for the character with serial id entry_num. The four arrays map slot i
	/// to its name text, level number, button and level marker, so Skills must have at most three
	/// entries. An id of 0 hides the name, number and marker, and sets the button to UV row 4.
	/// Otherwise the name comes from DATA.SKIL_DATA and the button row from GetSkillType. Level 10
	/// hides the number and uses marker row 1; any other level shows the number and uses row 0.
	/// </summary>
	public void set_chara_skill( int entry_num)
	{
		valnetor.GDChara gchara = new valnetor.GDChara(entry_num );
		_CHARACTER_T.Skill[] skill = gchara.Skills;
		int[] text_num = new int[]{ (int)eTEXT_ID.TEXT_SKILL_01,(int)eTEXT_ID.TEXT_SKILL_02,(int)eTEXT_ID.TEXT_SKILL_03};
		int[] column_num = new int[]{ (int)eNUM_ID.NUM_SKILL_01,(int)eNUM_ID.NUM_SKILL_02,(int)eNUM_ID.NUM_SKILL_03};
		int[] skill_num = new int[]{(int)eOBJECT_ID.SKILL_01,(int)eOBJECT_ID.SKILL_02,(int)eOBJECT_ID.SKILL_03};
		int[] skill_col_num = new int[]{(int)eOBJECT_ID.SKILL_LV_01,(int)eOBJECT_ID.SKILL_LV_02,(int)eOBJECT_ID.SKILL_LV_03};
		
		// スキル設定
		for ( int i = 0,max = skill.Length;  i < max; ++i)
		{
			
			// スキルの存在チェック
			if (skill [i].id != 0) {
				m_text [text_num [i]].SetText (DATA.SKIL_DATA [skill [i].id].name);
				menu_object [skill_num [i]].SetUV (0.0f, skill [i].GetSkillType ());
				menu_object [skill_col_num [i]].SetVisible (true, false);
				
				if (skill [i].lv == 10) {
					m_cnt_num [column_num [i]].SetVisible (false);
					menu_object [skill_col_num [i]].SetUV (0.0f, 1.0f);
				} else {
					m_cnt_num [column_num [i]].SetNum (skill [i].lv);
					m_cnt_num [column_num [i]].m_obj.SetVisible (true, false);
					menu_object [skill_col_num [i]].SetUV (0.0f, 0.0f);
				}
			} else {
				m_text [text_num [i]].SetVisible (false);
				m_cnt_num [column_num [i]].SetVisible (false);
				
				menu_object [skill_num [i]].SetUV (0.0f, 4.0f);
				menu_object [skill_col_num [i]].SetVisible (false, false);
			}
			
			
		}

	}
	
	/// <summary>
	/// Fills the skill slots for m_chara_num and turns off touch on the three skill buttons, so
	/// they only display.
	/// </summary>
	public override void start_in_after()
	{
		set_chara_skill( m_chara_num);
		
		menu_object[ (int)eOBJECT_ID.SKILL_01	].SetTouchEnabled( false);
		menu_object[ (int)eOBJECT_ID.SKILL_02	].SetTouchEnabled( false);
		menu_object[ (int)eOBJECT_ID.SKILL_03	].SetTouchEnabled( false);
	}

	
	/// <summary>
	/// Reverses initialize and load: unregisters, releases the prefab file and the image, then
	/// deletes the created object.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file( "teamformation_charahikaku_charaL");
		CUiManager.release_file_tex ( m_tex02_name);
		menu_prefab.Delete();

	}


}
