/*
 * Drives a pop-up screen that shows the stats of one vehicle part (chassis, C-unit, engine or
 * weapon) from the player's storage, as the modification base or as a synthesis material. Callers
 * first pass the part id to init_set_parts, the base-or-material mode to init_visible_type and any
 * raised gauges to set_level_up. Then initialize, load and create run in that order. create builds
 * the prefab, and prepare_visible_object reads the part's item data to pick its type, binds that
 * type's widgets into the shared arrays m_object, m_text and m_num, and records the type in
 * m_now_parts_no. After the show-in, start_in_after reveals only that type's panel and fills it
 * through set_parts and the matching set_* method. release and release_after free the level-up
 * overlays, the prefab and the bound widgets.
 */
using UnityEngine;
using System;

//-------------------------------------------------------------------
// 改造ベース・合成素材共通.
//-------------------------------------------------------------------
public class CUiGarageKurumaCustomL2 : CUiPrefab
{
	
	// LV上昇要素.
	private enum LVUP
	{
		/// <summary>
		/// GAUGE_01 to GAUGE_03 select the per-gauge level-up overlays and TOTAL selects the
		/// overall one. MAX (4) sizes both m_flg_current_level_up and m_level_up, and
		/// get_level_up_pos uses the same indices for its dummy positions.
		/// </summary>
		GAUGE_01 = 0,
		GAUGE_02,
		GAUGE_03,
		TOTAL,
		MAX
	};

	// パーツの種類.
	private enum ePARTS_TYPE
	{
		/// <summary>
		/// Values stored in m_now_parts_no. It stays NONE until a prepare_visible_object_* method
		/// runs. NONE matches no branch in set_parts, set_btn_visible, set_form_active or
		/// get_level_up_pos, so those methods then do nothing for the part.
		/// </summary>
		NONE = 0,
		SHASI,
		CUNIT,
		ENGINE,
		HEIKI,
		MAX
	};

	// オブジェクトID　パーツが変わるごとに変える必要あり.
	// 車体
	private enum eOBJECT_SYASI_ID
	{
		/// <summary>
		/// Indices into m_object while a chassis is shown. Each one must match an entry in the
		/// FindList table in prepare_visible_object_shasi, and MAX sizes the array when that method
		/// allocates it.
		/// </summary>
		GAUGE1 = 0,
		GAUGE2,
		GAUGE3,
		UP_ARROW1,
		UP_ARROW2,
		UP_ARROW3,
		TOKUSEI,
		TOKUSEI_LV,
		TOKUSYU,
		MAX
	};
	// ユニット
	private enum eOBJECT_UNIT_ID
	{
		/// <summary>
		/// C-unit indices into m_object. TOKUSEI_01..03 and TOKUSEI_LV_01..03 must stay
		/// consecutive, because set_cunit reaches slot n by adding the loop index to the first
		/// member.
		/// </summary>
		GAUGE1 = 0,
		GAUGE2,
		GAUGE3,
		UP_ARROW1,
		UP_ARROW2,
		UP_ARROW3,
		TOKUSEI_01,
		TOKUSEI_02,
		TOKUSEI_03,
		TOKUSEI_LV_01,
		TOKUSEI_LV_02,
		TOKUSEI_LV_03,
		MAX
	};
	// エンジン
	private enum eOBJECT_ENGINE_ID
	{
		/// <summary>
		/// An engine has a single gauge and a single up-arrow, so set_engine and get_level_up_pos
		/// use only the first of each.
		/// </summary>
		GAUGE = 0,
		UP_ARROW,
		BONUS,
		MAX
	};
	// 兵器
	private enum eOBJECT_HEIKI_ID
	{
		/// <summary>
		/// Weapon indices into m_object. ZOKUSEI_ICON is the icon that set_heiki hides for an empty
		/// weapon slot and that release hides again.
		/// </summary>
		GAUGE1 = 0,
		GAUGE2,
		GAUGE3,
		UP_ARROW1,
		UP_ARROW2,
		UP_ARROW3,
		ZOKUSEI_ICON,
		ATK_TOKUSEI,
		MAX
	};

	// テキストID.
	// 車体
	private enum eTEXT_SYASI_ID
	{
		/// <summary>
		/// Chassis indices into m_text. MAX sizes the array, and the FindList table in
		/// prepare_visible_object_shasi binds each entry to a named child.
		/// </summary>
		TEXT_NAME = 0,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_SP_KIHON,
		TEXT_DEFENCE,
		TEXT_LV_TOKUSEI,
		TEXT_ANA_NO_KAZU,
		TEXT_WEIGHT,
		TEXT_SP_KAIZOU,
		TEXT_DEF_KAIZOU,
		TEXT_TOKU_KAIZOU,
		TEXT_SKILL,
		TEXT_TOKUSYU,
		MAX
	};
	// ユニット
	private enum eTEXT_UNIT_ID
	{
		/// <summary>
		/// C-unit indices into m_text. TEXT_SKILL_01..03 must stay consecutive, because set_cunit
		/// offsets from TEXT_SKILL_01 by the slot index.
		/// </summary>
		TEXT_NAME = 0,
		TEXT_TYPE,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_ATK_BONUS,
		TEXT_DEF_BONUS,
		TEXT_LV_TOKUSEI,
		TEXT_WEIGHT,
		TEXT_ATK_BO_KAIZOU,
		TEXT_DEF_BO_KAIZOU,
		TEXT_TOKU_KAIZOU,
		TEXT_SKILL_01,
		TEXT_SKILL_02,
		TEXT_SKILL_03,
		MAX
	};
	// エンジン
	private enum eTEXT_ENGINE_ID
	{
		/// <summary>
		/// Engine indices into m_text. prepare_visible_object_engine binds these one by one with
		/// Text.Find rather than through a FindList table.
		/// </summary>
		TEXT_NAME =0,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_SEKISAI,
		TEXT_WEIGHT,
		TEXT_SEKI_KAIZOU,
		TEXT_BONUS,
		MAX
	};
	// 兵器
	private enum eTEXT_HEIKI_ID
	{
		/// <summary>
		/// Weapon indices into m_text. The empty-slot branch of set_heiki writes placeholders to
		/// all of them except TEXT_RARITY.
		/// </summary>
		TEXT_NAME =	0,
		TEXT_TYPE,
		TEXT_RARITY,
		TEXT_CURRENT_LV,
		TEXT_MAX_LV,
		TEXT_STAR_KIGOU,
		TEXT_STAR,
		TEXT_ATTACK_RANGE,
		TEXT_SOUGOU,
		TEXT_ATTACK,
		TEXT_RENSYA,
		TEXT_KAISIN,
		TEXT_WEIGHT,
		TEXT_ATK_KAIZOU,
		TEXT_REN_KAIZOU,
		TEXT_KAI_KAIZOU,
		TEXT_ATK_TOKUSEI,
		MAX
	};

	// オブジェクトID　全パーツ共通.
	private enum eOBJECT_ID
	{
		/// <summary>
		/// Indices into menu_object. create fills WINDOW through CUNIT with the four part panels.
		/// TOKUSEI and UP_POINT are assigned only by a prepare_visible_object_* method, from the
		/// "tokusei" and "uppoint" children of the active panel.
		/// </summary>
		WINDOW = 0,
		SHASI,	// 車体
		WEAPON,	// 兵器
		ENGINE,	// エンジン
		CUNIT,	// Cユニット
		TOKUSEI,	// 0スキル表示
		UP_POINT,	// スキルポイント振り分け表示
		MAX
	};

	// テクスチャナンバー
	private enum eNUM_UNIT_ID
	{
		/// <summary>
		/// C-unit slots in m_num, one per skill level display. set_cunit also indexes m_num
		/// directly with 0..2, which relies on this order.
		/// </summary>
		NUM_SKILL_LV_01 = 0,
		NUM_SKILL_LV_02,
		NUM_SKILL_LV_03,
		MAX
	};

	// テクスチャナンバー
	private enum eNUM_SYASI_ID
	{
		/// <summary>
		/// A chassis has a single skill-level number display.
		/// </summary>
		NUM_SKILL_LV =0,
		MAX
	};

	// テキスト表示をするタイプ
	private enum eVISIBLE_TYPE
	{
		/// <summary>
		/// Mode passed through init_visible_type. start_in_after acts only on BASE and MATERIAL, so
		/// NONE leaves the skill and up-point areas as the prefab built them.
		/// </summary>
		NONE = 0,
		BASE,	// 改造ベース装備.
		MATERIAL	// 合成素材装備.
	};

	// 画面で表示してるパーツの種別
	private int m_now_parts_no;

	// 改造ベースかマテリアルか
	private int m_souko_visible_type;

	// 表示中のパーツID
	private int m_parts_id;

	/// <summary>
	/// Part id handed in by init_set_parts before create. prepare_visible_object uses it to choose
	/// the part type and start_in_after draws it. m_parts_id holds the id last passed to set_parts,
	/// and -1 in either field means no part.
	/// </summary>
	private int m_tmp_parts_id;

	// スクリプト上のフォームの種別
	private GameObject2[] m_object;


	/// <summary>
	/// Skill-level number displays. Only the chassis (one) and C-unit (three) preparations allocate
	/// this array, and the engine and weapon paths never read it.
	/// </summary>
	private TextureNum[] m_num;

	// テキスト.
	private Text[] m_text;

	/// <summary>
	/// Flags raised by set_level_up and read only in create, so they must be set before create.
	/// m_level_up holds the overlays create_levelup builds, and release frees them.
	/// </summary>
	private bool[] m_flg_current_level_up;
	private CUiGarageKurumaCustomLevelup[] m_level_up;
		
	/// <summary>
	/// The constructor does no work; all setup happens in initialize, create and the init_*
	/// setters.
	/// </summary>
	public CUiGarageKurumaCustomL2()
	{
	}
	
	//初期化.
	public override void initialize()
	{
		// Managerに登録しましょう.
		CUiManager.add_prefab(this);

		// Reset to the no-part state. The real part type is decided only later, in create through
		// prepare_visible_object.
		m_now_parts_no = (int)ePARTS_TYPE.NONE;
		m_souko_visible_type = (int)eVISIBLE_TYPE.NONE;
		m_parts_id = -1;
		m_tmp_parts_id = -1;

		// Both arrays have LVUP.MAX (4) entries, one per gauge plus TOTAL, and start out false and
		// null.
		m_flg_current_level_up = new bool[(int)LVUP.MAX];

		m_level_up = new CUiGarageKurumaCustomLevelup[(int)LVUP.MAX];
	}

	//ロード.
	public override void load()
	{
		// create and release_after refer to the same file name, so the three must stay in step.
		CUiManager.load_file("soko_parts_gousei", "textmesh");
	}
	
	//create.
	public override void create()
	{
		// prefabデータを作成.
		menu_prefab = CUiManager.create_object("soko_parts_gousei");
		
		// 使うオブジェクトを取得しておく.
		// ウィンドウ.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		// Each menu_object entry wraps a named child of the prefab, and the per-type preparation
		// searches inside these panel wrappers.
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_kuruma_kaizou_top"));

		// 車体.
		menu_object[(int)eOBJECT_ID.SHASI] = new GameObject2(menu_prefab.FindObject("chassis"));
		// 兵器.
		menu_object[(int)eOBJECT_ID.WEAPON] = new GameObject2(menu_prefab.FindObject("tweapon"));
		// エンジン.
		menu_object[(int)eOBJECT_ID.ENGINE] = new GameObject2(menu_prefab.FindObject("engine"));
		// ユニット.
		menu_object[(int)eOBJECT_ID.CUNIT] = new GameObject2(menu_prefab.FindObject("unit"));

		// みんなが持つ表示物.
		visible_object = new GameObject2[2];
		// Default shared displays. Every prepare_visible_object_* method replaces this array, so
		// these stay only when no part id was set.
		visible_object[0] = new GameObject2(menu_prefab.FindObject("text_kuruma_skillbonus01"));
		visible_object[1] = new GameObject2(menu_prefab.FindObject("icon_zokusei"));


		// 其々のフバームは初期は表示しない.
		menu_object[(int)eOBJECT_ID.SHASI].SetVisible(false);
		// All four part panels start hidden; start_in_after later shows only the one matching
		// m_now_parts_no.
		menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(false);
		menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(false);
		menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(false);

		// 表示の準備.
		prepare_visible_object();

		// Levelが上がってたら、半透明で上昇後のLVを作成.
		for (int i=0; i<(int)LVUP.MAX; i++)
		{
			// This loop must come after prepare_visible_object, because get_level_up_pos chooses
			// its dummies from m_now_parts_no, which that call sets.
			if (m_flg_current_level_up[i] == true)
			{
				// Builds and positions the overlay for this kind; release later frees it.
				create_levelup(i);
			}
		}
	}
	//解放.
	public override void release()
	{
		// The base release runs first and the level-up overlays are freed after it.
		base.release();

		for (int i=0; i<(int)LVUP.MAX; i++)
		{
			if (m_level_up[i] != null)
			{
				// Releasing the overlay and then clearing its slot means a second release call
				// skips it.
				m_level_up[i].release();
				m_level_up[i] = null;
			}
		}

		// 兵器だった場合、砲台画像を消す.
		if (m_now_parts_no == (int)ePARTS_TYPE.HEIKI)
		{
			// For a weapon the attribute icon is explicitly hidden as part of release.
			m_object[(int)eOBJECT_HEIKI_ID.ZOKUSEI_ICON].SetVisible(false);
		}
	}
	
	//モーダル作成直後の処理.
	public override void release_after()
	{
		// Managerから解放してもらいましょう.
		CUiManager.remove_prefab(this);
		// Frees the file loaded in load, before the prefab built from it is deleted.
		CUiManager.release_file("soko_parts_gousei");
		
		// prefabデータを削除.
		menu_prefab.Delete();

		// 使ってたオブジェクトを解放する.
		// フォーム
		if (m_object != null)
		{
			for (int i=0; i<m_object.Length ; i++)
			{
				// Deletes every bound widget wrapper and then drops the array, so a later
				// preparation allocates a fresh one.
				m_object[i].Delete();
			}
			m_object = null;
		}
	}

	// 最初の表示処理前の処理（出るまでの最初に入る）
	public override void start_in_before()
	{
		// Hides and disables all four part panels while the screen animates in.
		set_form_active(false);

	}
	// 最初の表示処理後の処理（出たあとの最初に入る）
	public override void start_in_after()
	{
		// Shows only the panel of the prepared type, then draws the stored part into it.
		set_form_active(true);

		// This first draw also stores the id in m_parts_id, which change_enable_tokusei(true)
		// redraws from.
		set_parts(m_tmp_parts_id);

		// BASE shows the skill area, hides the up-point area and then hides the buttons. MATERIAL
		// does the reverse and leaves the buttons as they are.
		switch (m_souko_visible_type)
		{
			case (int)eVISIBLE_TYPE.BASE:
				{
					// With true, change_enable_tokusei redraws the same part now that TOKUSEI is
					// visible, so the skill rows in the set_* methods are filled on this second
					// pass.
					change_enable_tokusei(true);
					set_btn_visible(false);
					break;
				}
			case (int)eVISIBLE_TYPE.MATERIAL:
				{
					change_enable_tokusei(false);
					break;
				}
		}
	}

	// 改造ベースのパーツか、合成素材のパーツかを初期化で作る.
	public void init_visible_type(int num)
	{
		// Stores an eVISIBLE_TYPE value as an int; it is read only in start_in_after.
		m_souko_visible_type = num;

	}

	// 改造ベースか合成素材かを選択して０スキルか醸成のスキルかを切り替える（openinの時だけ実行される）.
	public void change_enable_tokusei(bool flag)
	{

		// With no part, prepare_visible_object returned early and never assigned the TOKUSEI and
		// UP_POINT entries, so this guard keeps the method from touching them.
		if (m_tmp_parts_id == -1)
		{
			return;
		}

		// The skill area and the up-point area are always switched opposite to each other, for
		// both visibility and touch input.
		menu_object[(int)eOBJECT_ID.TOKUSEI].SetVisible(flag);
		menu_object[(int)eOBJECT_ID.TOKUSEI].SetTouchEnabled(flag);

		menu_object[(int)eOBJECT_ID.UP_POINT].SetVisible(!flag);
		menu_object[(int)eOBJECT_ID.UP_POINT].SetTouchEnabled(!flag);

		// BaseかMaterialかで削除するほうを変える.
		if (flag)
		{
			// A redraw is needed only when showing the skill area, because the set_* methods fill
			// skill rows only while TOKUSEI is visible. With false, the rows keep their last
			// contents.
			set_parts(m_parts_id);
		}
	}

	// レベルアップ強化可能表示オンオフ設定.
	public void set_btn_visible(bool flag)
	{
		// 車体.
		if (m_now_parts_no == (int)ePARTS_TYPE.SHASI)
		{
			// Each branch looks up both buttons by name under the panel of the current type and
			// switches visibility and touch together. With type NONE nothing changes.
			GameObject2 btn_souko_tokusei = new GameObject2( menu_object[(int)eOBJECT_ID.SHASI].FindObject("btn_souko_tokusei"));
			GameObject2 btn_souko_uppoint = new GameObject2( menu_object[(int)eOBJECT_ID.SHASI].FindObject("btn_souko_uppoint"));

			btn_souko_tokusei.SetVisible(flag);
			btn_souko_tokusei.SetTouchEnabled(flag);
			btn_souko_uppoint.SetVisible(flag);
			btn_souko_uppoint.SetTouchEnabled(flag);
		}
		// C.ユニット.
		else if (m_now_parts_no == (int)ePARTS_TYPE.CUNIT)
		{
			GameObject2 btn_souko_tokusei = new GameObject2( menu_object[(int)eOBJECT_ID.CUNIT].FindObject("btn_souko_tokusei"));
			GameObject2 btn_souko_uppoint = new GameObject2( menu_object[(int)eOBJECT_ID.CUNIT].FindObject("btn_souko_uppoint"));
			
			btn_souko_tokusei.SetVisible(flag);
			btn_souko_tokusei.SetTouchEnabled(flag);
			btn_souko_uppoint.SetVisible(flag);
			btn_souko_uppoint.SetTouchEnabled(flag);

		}
		// エンジン.
		else if (m_now_parts_no == (int)ePARTS_TYPE.ENGINE)
		{
			GameObject2 btn_souko_tokusei = new GameObject2( menu_object[(int)eOBJECT_ID.ENGINE].FindObject("btn_souko_tokusei"));
			GameObject2 btn_souko_uppoint = new GameObject2( menu_object[(int)eOBJECT_ID.ENGINE].FindObject("btn_souko_uppoint"));
			
			btn_souko_tokusei.SetVisible(flag);
			btn_souko_tokusei.SetTouchEnabled(flag);
			btn_souko_uppoint.SetVisible(flag);
			btn_souko_uppoint.SetTouchEnabled(flag);

		}
		// 兵器.
		else if (m_now_parts_no == (int)ePARTS_TYPE.HEIKI)
		{
			GameObject2 btn_souko_tokusei = new GameObject2( menu_object[(int)eOBJECT_ID.WEAPON].FindObject("btn_souko_tokusei"));
			GameObject2 btn_souko_uppoint = new GameObject2( menu_object[(int)eOBJECT_ID.WEAPON].FindObject("btn_souko_uppoint"));
			
			btn_souko_tokusei.SetVisible(flag);
			btn_souko_tokusei.SetTouchEnabled(flag);
			btn_souko_uppoint.SetVisible(flag);
			btn_souko_uppoint.SetTouchEnabled(flag);


		}
	}

	/// <summary>
	/// Must be called before create, since prepare_visible_object reads this id to choose and bind
	/// the part type.
	/// </summary>
	public void init_set_parts( int num)
	{
		m_tmp_parts_id = num;
	}

	// パーツの設定.
	public void set_parts(int parts_id)
	{
		// Without a built prefab the widgets are not bound yet, so the method returns early and
		// m_parts_id stays unchanged.
		if (menu_prefab == null)
		{
			return;
		}


		// 車体.
		if (m_now_parts_no == (int)ePARTS_TYPE.SHASI)
		{
			set_shasi(parts_id);
		}
		// Cユニット.
		else if (m_now_parts_no == (int)ePARTS_TYPE.CUNIT)
		{
			set_cunit(parts_id);
		}
		// エンジン.
		else if (m_now_parts_no == (int)ePARTS_TYPE.ENGINE)
		{
			set_engine(parts_id);
		}
		// 兵器.
		else if (m_now_parts_no == (int)ePARTS_TYPE.HEIKI)
		{
			set_heiki(parts_id);
		}

		// This is recorded after dispatch even when the type is NONE and nothing was drawn.
		m_parts_id = parts_id;
		
	}

	// 車体のパーツのセット.
	public void set_shasi(int num)
	{
		// パーツ取得.
		_ST_ITEM[] ms = UserWork.GetPartsWithChild( num );
		// Only the first element returned by GetPartsWithChild is read; its item number drives the
		// GDCItemData lookups for name, rarity, weight and tables.
		GDCItemData gd = new GDCItemData( (int)ms[0].no );

		// 車体を設定.
		m_text[(int)eTEXT_SYASI_ID.TEXT_NAME].SetText(gd.Name());
		m_text[(int)eTEXT_SYASI_ID.TEXT_RARITY].SetText(gd.RareName());

		// A modification maximum of zero shows "-" for both levels. Otherwise the current level is
		// the sum of the three para1 entries, e.g. 3+2+0 shows as 5 over the maximum.
		if (ms[0].CalcKaizoMax() == 0)
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_SYASI_ID.TEXT_MAX_LV].SetText("-");
		}
		else
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_CURRENT_LV].SetText(ms[0].para1[0] + ms[0].para1[1] + ms[0].para1[2]);
			m_text[(int)eTEXT_SYASI_ID.TEXT_MAX_LV].SetText(ms[0].CalcKaizoMax());
		}

		// A nonzero super value shows the star mark and its count; zero clears both texts.
		if (ms[0].super != 0)
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_STAR_KIGOU].SetText("★");
			m_text[(int)eTEXT_SYASI_ID.TEXT_STAR].SetText((int)ms[0].super);
		}
		else
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_STAR_KIGOU].SetText(string.Empty);
			m_text[(int)eTEXT_SYASI_ID.TEXT_STAR].SetText(string.Empty);
		}
		m_text[(int)eTEXT_SYASI_ID.TEXT_SP_KIHON].SetText((int)ms[0].CalcMaxSP() );
		m_text[(int)eTEXT_SYASI_ID.TEXT_DEFENCE].SetText( (int)ms[0].Syubi );
		// A special-skill level of zero shows "-" both here and in TEXT_TOKU_KAIZOU below.
		if (ms[0].TokuiLv != 0)
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_LV_TOKUSEI].SetText(ms[0].TokuiLv);
		}
		else
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_LV_TOKUSEI].SetText("-");
		}
		m_text[(int)eTEXT_SYASI_ID.TEXT_ANA_NO_KAZU].SetText((int)ms[0].para3[0]);
		// Weight is held in hundredths and shown in fixed-point format, e.g. 1250 becomes "12.50t"
		// with the usual two decimals.
		m_text[(int)eTEXT_SYASI_ID.TEXT_WEIGHT].SetText((gd.GetWeight() / 100.0f).ToString( "f" ) + "t");
		// Each gauge percent is para2[i] divided by the exp of the CUSTOMIZE_GAUGE row picked by
		// level para1[i], times 100 and truncated. The 1.0f forces float division, e.g. 30/120
		// gives 25.
		int per0 = (int)((1.0f * ms[0].para2[0] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[0] ].exp)*100);
		int per1 = (int)((1.0f * ms[0].para2[1] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[1] ].exp)*100);
		int per2 = (int)((1.0f * ms[0].para2[2] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[2] ].exp)*100);
		m_text[(int)eTEXT_SYASI_ID.TEXT_SP_KAIZOU].SetText(per0);
		m_text[(int)eTEXT_SYASI_ID.TEXT_DEF_KAIZOU].SetText(per1);
		
		if (ms[0].TokuiLv != 0)
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_TOKU_KAIZOU].SetText(per2);
		}
		else
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_TOKU_KAIZOU].SetText("-");
		}

		// ゲージのスケールを変更.
		m_object[(int)eOBJECT_SYASI_ID.GAUGE1].SetSclX( per0*0.01f );
		// The three gauges take percent/100 as their X scale, so 25 becomes 0.25 of the full bar
		// width.
		m_object[(int)eOBJECT_SYASI_ID.GAUGE2].SetSclX( per1*0.01f );
		m_object[(int)eOBJECT_SYASI_ID.GAUGE3].SetSclX( per2*0.01f );

		// 改造余地表示を計算し、そのパーセントのスケール数に変更する.
		float aaa = 180.0f;
		// The up-arrows show kaizo_gauge/180 from the chassis table, reached through ITEM_DATA's
		// index, capped at 1. For example, 90 gives 0.5 and 200 gives 1.0.
		_SITEM sd		= DATA.ITEM_DATA[gd.GetItemId()];
		_ST_SYASI asd	= DATA.ST_SYASI[(int)sd.index];
		float percent0	= asd.kaizo_gauge[0] / aaa;
		float percent1	= asd.kaizo_gauge[1] / aaa;
		float percent2	= asd.kaizo_gauge[2] / aaa;

		if ( percent0 > 1.0f ) { percent0 = 1.0f;}
		if ( percent1 > 1.0f ) { percent1 = 1.0f;}
		if ( percent2 > 1.0f ) { percent2 = 1.0f;}

		m_object[(int)eOBJECT_SYASI_ID.UP_ARROW1].SetSclX( percent0 );
		m_object[(int)eOBJECT_SYASI_ID.UP_ARROW2].SetSclX( percent1 );
		m_object[(int)eOBJECT_SYASI_ID.UP_ARROW3].SetSclX( percent2 );

		// This skill name may be overwritten below when the skill area is visible.
		m_text[(int)eTEXT_SYASI_ID.TEXT_SKILL].SetText(DATA.GetTokuiName(gd.GetST_SYASI().TokuiID));

		// 属性の耐久値関係の処理.
		{
			// The TOKUSYU frame defaults to UV row 3 at full width; the no-flag branch below
			// shrinks it to zero and switches its UV.
			m_object[(int)eOBJECT_SYASI_ID.TOKUSYU].SetUV( 0f , 3f );
			m_object[(int)eOBJECT_SYASI_ID.TOKUSYU].SetSclX( 1.0f );
			visible_object[1].SetSclX( 1.0f );
		
		}

		// 二頭立てかチェック.
		if ( ms[0].EngineFlag != 0)
		{
			// EngineFlag is tested first, so a chassis with both flags set shows only the
			// double-engine label.
			m_text[(int)eTEXT_SYASI_ID.TEXT_TOKUSYU].SetText("ダブルエンジン");
		}
		else if ( ms[0].CUnitFlag != 0 )
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_TOKUSYU].SetText("ダブルCユニット");
		}
		else
		{
			m_text[(int)eTEXT_SYASI_ID.TEXT_TOKUSYU].SetText(string.Empty);
			m_object[(int)eOBJECT_SYASI_ID.TOKUSYU].SetSclX( 0.0f );
			visible_object[1].SetSclX( 0.0f );
		
			m_object[(int)eOBJECT_SYASI_ID.TOKUSYU].SetUV(0.0f,5.0f);
		}

		// Skill rows are refreshed only while the skill area is visible; otherwise they keep what
		// an earlier draw left.
		if ( menu_object[(int)eOBJECT_ID.TOKUSEI].GetVisible() == true )
		{
			//0スキルある場合
			if( gd.GetST_SYASI().TokuiID != 0)
			{
				m_object[(int)eOBJECT_SYASI_ID.TOKUSEI].SetUV( 0f , 0f  );
				m_text[(int)eTEXT_SYASI_ID.TEXT_SKILL].SetText(DATA.GetTokuiName( gd.GetST_SYASI().TokuiID ) );

				m_object[(int)eOBJECT_SYASI_ID.TOKUSEI_LV].SetVisible(true);

				// At level 0 or 10 the number is hidden and TOKUSEI_LV switches to UV row 1; any
				// other level shows the number on row 0.
				if ( ms[0].TokuiLv == 0 || ms[0].TokuiLv == 10 )
				{
					m_num[(int)eNUM_SYASI_ID.NUM_SKILL_LV].SetVisible(false);

					m_object[(int)eOBJECT_SYASI_ID.TOKUSEI_LV].SetUV( 0f , 1f  );
				}
				else
				{
					m_num[(int)eNUM_SYASI_ID.NUM_SKILL_LV].SetVisible(true);

					m_object[(int)eOBJECT_SYASI_ID.TOKUSEI_LV].SetUV( 0f , 0f  );
					m_num[(int)eNUM_SYASI_ID.NUM_SKILL_LV].SetNum(ms[0].TokuiLv);
				}

			}
			else
			{
				// With no skill id, the frame takes UV row 4, the name is cleared and the level
				// display is hidden.
				m_object[(int)eOBJECT_SYASI_ID.TOKUSEI].SetUV( 0f , 4f  );
				m_text[(int)eTEXT_SYASI_ID.TEXT_SKILL].SetText(string.Empty);

				m_num[(int)eNUM_SYASI_ID.NUM_SKILL_LV].SetVisible(false);
				m_object[(int)eOBJECT_SYASI_ID.TOKUSEI_LV].SetVisible(false);
			}
		}
	}
	// 兵器のパーツのセット.
	public void set_heiki(int num)
	{
		// 兵器の場合のはずの子兵器がない場合
		if (num < 0)
		{
			// 兵器を設定.
			m_text[(int)eTEXT_HEIKI_ID.TEXT_NAME].SetText("該当項目なし");
			// A negative id marks an empty weapon slot. Every stat gets a placeholder, gauges and
			// arrows drop to zero width and the icon is hidden, and the method returns before
			// GetPartsWithChild is called.
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("--");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_MAX_LV].SetText("-");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_STAR_KIGOU].SetText(string.Empty);
			m_text[(int)eTEXT_HEIKI_ID.TEXT_STAR].SetText(string.Empty);
			m_text[(int)eTEXT_HEIKI_ID.TEXT_ATTACK_RANGE].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_SOUGOU].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_ATTACK].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_RENSYA].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_KAISIN].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_WEIGHT].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_ATK_KAIZOU].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_REN_KAIZOU].SetText("---");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_KAI_KAIZOU].SetText("---");
			// 改造余地を設定.
			m_object[(int)eOBJECT_HEIKI_ID.UP_ARROW1].SetSclX( 0.0f);
			m_object[(int)eOBJECT_HEIKI_ID.UP_ARROW2].SetSclX( 0.0f);
			m_object[(int)eOBJECT_HEIKI_ID.UP_ARROW3].SetSclX( 0.0f);
			// ゲージを設定.
			m_object[(int)eOBJECT_HEIKI_ID.GAUGE1].SetSclX( 0.0f);
			m_object[(int)eOBJECT_HEIKI_ID.GAUGE2].SetSclX( 0.0f);
			m_object[(int)eOBJECT_HEIKI_ID.GAUGE3].SetSclX( 0.0f);

			m_text[(int)eTEXT_HEIKI_ID.TEXT_ATK_TOKUSEI].SetText(string.Empty);
			
			//0スキルのテクスチャ.
			m_object[(int)eOBJECT_HEIKI_ID.ATK_TOKUSEI].SetUV( 0f , 5f  );
			m_object[(int)eOBJECT_HEIKI_ID.ZOKUSEI_ICON].SetVisible( false);
			
			return;
		}
		// A real weapon turns the icon back on, because an earlier empty-slot draw may have hidden
		// it.
		m_object[(int)eOBJECT_HEIKI_ID.ZOKUSEI_ICON].SetVisible(true);
		
	// パーツ取得.
		_ST_ITEM[]	ms		= UserWork.GetPartsWithChild( num );
		GDCItemData	gd		= new GDCItemData( (int)ms[0].no );

		// 兵器を設定.
		m_text[(int)eTEXT_HEIKI_ID.TEXT_NAME].SetText(gd.Name());
		// The six category checks are independent. A category outside them leaves TEXT_TYPE with
		// whatever text it held before.
		if( gd.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU )
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("大砲");
		}
		if( gd.item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU )
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("機銃");
		}
		if( gd.item.item_catego == ITEM_CATEGO.CATEGO_T_SE )
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("S-E");
		}

		if( gd.item.item_catego == ITEM_CATEGO.CATEGO_T_K_TAIHOU )
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("大砲");
		}
		if (gd.item.item_catego == ITEM_CATEGO.CATEGO_T_K_KIJUU)
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("機銃");
		}
		if( gd.item.item_catego == ITEM_CATEGO.CATEGO_T_K_SE )
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_TYPE].SetText("S-E");
		}
		m_text[(int)eTEXT_HEIKI_ID.TEXT_RARITY].SetText(gd.RareName());
		if (ms[0].CalcKaizoMax() == 0)
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_MAX_LV].SetText("-");
		}
		else
		{
			// The level is shown the same way as for the chassis: the sum of the three para1
			// entries over CalcKaizoMax, or "-" when that maximum is zero.
			m_text[(int)eTEXT_HEIKI_ID.TEXT_CURRENT_LV].SetText(ms[0].para1[0] + ms[0].para1[1] + ms[0].para1[2]);
			m_text[(int)eTEXT_HEIKI_ID.TEXT_MAX_LV].SetText(ms[0].CalcKaizoMax());
		}

		if (ms[0].super != 0)
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_STAR_KIGOU].SetText("★");
			m_text[(int)eTEXT_HEIKI_ID.TEXT_STAR].SetText((int)ms[0].super);
		}
		else
		{
			m_text[(int)eTEXT_HEIKI_ID.TEXT_STAR_KIGOU].SetText(string.Empty);
			m_text[(int)eTEXT_HEIKI_ID.TEXT_STAR].SetText(string.Empty);
		}
		m_text[(int)eTEXT_HEIKI_ID.TEXT_ATTACK_RANGE].SetText( gd.GetST_HEIKI().GetHaniName());//射程.
		m_text[(int)eTEXT_HEIKI_ID.TEXT_SOUGOU].SetText( ms[0].CalcWeaponTotalPower() );
		m_text[(int)eTEXT_HEIKI_ID.TEXT_ATTACK].SetText( ms[0].CalcWeaponAttack() );
		// The firing-rate value is in hundredths, e.g. 150 shows as "1.50".
		m_text[(int)eTEXT_HEIKI_ID.TEXT_RENSYA].SetText( (ms[0].CalcRensya() * 0.01f).ToString("f"));
		m_text[(int)eTEXT_HEIKI_ID.TEXT_KAISIN].SetText( ms[0].CalcKaisin().ToString() );
		m_text[(int)eTEXT_HEIKI_ID.TEXT_WEIGHT].SetText((Convert.ToSingle(gd.GetWeight() ) / 100f).ToString( "f" ) + "t" );//重量.
		// The three percents use the same level-table formula as the chassis, but all of them are
		// shown regardless of any skill level.
		int per0 = (int)((1.0f * ms[0].para2[0] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[0] ].exp)*100);
		int per1 = (int)((1.0f * ms[0].para2[1] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[1] ].exp)*100);
		int per2 = (int)((1.0f * ms[0].para2[2] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[2] ].exp)*100);
		m_text[(int)eTEXT_HEIKI_ID.TEXT_ATK_KAIZOU].SetText(per0);
		m_text[(int)eTEXT_HEIKI_ID.TEXT_REN_KAIZOU].SetText(per1);
		m_text[(int)eTEXT_HEIKI_ID.TEXT_KAI_KAIZOU].SetText(per2);

		// ゲージのスケールを変更.
		m_object[(int)eOBJECT_HEIKI_ID.GAUGE1].SetSclX( per0*0.01f );
		m_object[(int)eOBJECT_HEIKI_ID.GAUGE2].SetSclX( per1*0.01f );
		m_object[(int)eOBJECT_HEIKI_ID.GAUGE3].SetSclX( per2*0.01f );

		// 改造余地表示を計算し、そのパーセントのスケール数に変更する.
		float aaa = 180.0f;
		// The weapon reads kaizo_gauge from its own table through GetST_HEIKI, then scales by 180
		// and caps at 1 as the chassis does.
		_ST_HEIKI bbb	= gd.GetST_HEIKI();
		float percent0	= bbb.kaizo_gauge[0] / aaa;
		float percent1	= bbb.kaizo_gauge[1] / aaa;
		float percent2	= bbb.kaizo_gauge[2] / aaa;

		if ( percent0 > 1.0f ) { percent0 = 1.0f;}
		if ( percent1 > 1.0f ) { percent1 = 1.0f;}
		if ( percent2 > 1.0f ) { percent2 = 1.0f;}

		m_object[(int)eOBJECT_HEIKI_ID.UP_ARROW1].SetSclX( percent0 );
		m_object[(int)eOBJECT_HEIKI_ID.UP_ARROW2].SetSclX( percent1 );
		m_object[(int)eOBJECT_HEIKI_ID.UP_ARROW3].SetSclX( percent2 );


		// 属性.
		m_text[(int)eTEXT_HEIKI_ID.TEXT_ATK_TOKUSEI].SetText(DATA.BTL_ATK_DATA[(int)gd.GetST_HEIKI().tokusei].name );
		
		//アイコンテクスチャ.
		m_object[(int)eOBJECT_HEIKI_ID.ATK_TOKUSEI].SetUV( 0f , 3f  );

		// The icon's U coordinate comes from GetIconPath, and V stays 0.
		m_object[(int)eOBJECT_HEIKI_ID.ZOKUSEI_ICON].SetUV( gd.GetST_HEIKI().GetIconPath(), 0f  );
	}

	/// <summary>
	/// Fills the C-unit panel: name, rarity, level, star, hit and evade bonuses, weight, three
	/// gauges and arrows, and the three skill slots.
	/// </summary>
	public void set_cunit(int num)
	{
		// パーツ取得.
		_ST_ITEM[] ms = UserWork.GetPartsWithChild( num );
		GDCItemData gd = new GDCItemData( (int)ms[0].no );

		// Cユニットを設定.
		m_text[(int)eTEXT_UNIT_ID.TEXT_NAME].SetText(gd.Name());
		m_text[(int)eTEXT_UNIT_ID.TEXT_RARITY].SetText(gd.RareName());
		if (ms[0].CalcKaizoMax() == 0)
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_UNIT_ID.TEXT_MAX_LV].SetText("-");
		}
		else
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_CURRENT_LV].SetText(ms[0].para1[0] + ms[0].para1[1] + ms[0].para1[2]);
			m_text[(int)eTEXT_UNIT_ID.TEXT_MAX_LV].SetText(ms[0].CalcKaizoMax());
		}

		if (ms[0].super != 0)
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_STAR_KIGOU].SetText("★");
			m_text[(int)eTEXT_UNIT_ID.TEXT_STAR].SetText((int)ms[0].super);
		}
		else
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_STAR_KIGOU].SetText(string.Empty);
			m_text[(int)eTEXT_UNIT_ID.TEXT_STAR].SetText(string.Empty);
		}
		m_text[(int)eTEXT_UNIT_ID.TEXT_ATK_BONUS].SetText(ms[0].CalcCUnitMeicyu());
		m_text[(int)eTEXT_UNIT_ID.TEXT_DEF_BONUS].SetText(ms[0].CalcCUnitKaihi());

		// The special-skill level shown is the sum of the three Para3 entries; a sum of zero shows
		// "-" here and in TEXT_TOKU_KAIZOU.
		int num2 = ms[0].Para3[0] + ms[0].Para3[1] + ms[0].Para3[2];
		if (num2 != 0)
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_LV_TOKUSEI].SetText(num2);
		}
		else
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_LV_TOKUSEI].SetText("-");
		}

		m_text[(int)eTEXT_UNIT_ID.TEXT_WEIGHT].SetText((Convert.ToSingle(gd.GetWeight() ) / 100f).ToString( "f" ) + "t" );
		int per0 = (int)((1.0f * ms[0].para2[0] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[0] ].exp)*100);
		int per1 = (int)((1.0f * ms[0].para2[1] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[1] ].exp)*100);
		int per2 = (int)((1.0f * ms[0].para2[2] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[2] ].exp)*100);
		m_text[(int)eTEXT_UNIT_ID.TEXT_ATK_BO_KAIZOU].SetText(per0);
		m_text[(int)eTEXT_UNIT_ID.TEXT_DEF_BO_KAIZOU].SetText(per1);
		if (num2 != 0)
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_TOKU_KAIZOU].SetText(per2);
		}
		else
		{
			m_text[(int)eTEXT_UNIT_ID.TEXT_TOKU_KAIZOU].SetText("-");
		}

		// ゲージのスケールを変更.
		m_object[(int)eOBJECT_UNIT_ID.GAUGE1].SetSclX( per0*0.01f );
		m_object[(int)eOBJECT_UNIT_ID.GAUGE2].SetSclX( per1*0.01f );
		m_object[(int)eOBJECT_UNIT_ID.GAUGE3].SetSclX( per2*0.01f );

		// 改造余地表示を計算し、そのパーセントのスケール数に変更する.
		float aaa = 180.0f;
		_ST_CUNIT bbb	= gd.GetST_CUNIT();
		float percent0	= bbb.kaizo_gauge[0] / aaa;
		float percent1	= bbb.kaizo_gauge[1] / aaa;
		float percent2	= bbb.kaizo_gauge[2] / aaa;

		if ( percent0 > 1.0f ) { percent0 = 1.0f;}
		if ( percent1 > 1.0f ) { percent1 = 1.0f;}
		if ( percent2 > 1.0f ) { percent2 = 1.0f;}

		m_object[(int)eOBJECT_UNIT_ID.UP_ARROW1].SetSclX( percent0 );
		m_object[(int)eOBJECT_UNIT_ID.UP_ARROW2].SetSclX( percent1 );
		m_object[(int)eOBJECT_UNIT_ID.UP_ARROW3].SetSclX( percent2 );

		// Skill names come from SKIL_DATA, indexed by each tokui id; the visible-skill loop below
		// may replace them using GetTokuiName.
		m_text[(int)eTEXT_UNIT_ID.TEXT_SKILL_01].SetText(DATA.SKIL_DATA[(int)gd.GetST_CUNIT().tokui[0]].name );
		m_text[(int)eTEXT_UNIT_ID.TEXT_SKILL_02].SetText(DATA.SKIL_DATA[(int)gd.GetST_CUNIT().tokui[1]].name );
		m_text[(int)eTEXT_UNIT_ID.TEXT_SKILL_03].SetText(DATA.SKIL_DATA[(int)gd.GetST_CUNIT().tokui[2]].name );

		// The three level numbers are always set here, before the loop decides which of them stay
		// visible.
		m_num[0].SetNum( ms[0].Para3[0] );
		m_num[1].SetNum( ms[0].Para3[1] );
		m_num[2].SetNum( ms[0].Para3[2] );
	

		// 0ｘ有る場合のテクスチャとか、合成が素材のパーツリストで0ｘが有る場合しか処理をしない.
		if ( menu_object[(int)eOBJECT_ID.TOKUSEI].GetVisible() )
		{
			// Slot num1 uses consecutive enum offsets, e.g. num1=2 addresses TOKUSEI_03,
			// TOKUSEI_LV_03, TEXT_SKILL_03 and m_num[2].
			for( int num1 = 0; num1 < 3; num1++ )
			{
				//0スキルある場合
				if(gd.GetST_CUNIT().tokui[num1] != 0)  
				{
					m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_01 + num1].SetUV( 0f , 0f  );
					m_text[(int)eTEXT_UNIT_ID.TEXT_SKILL_01 + num1].SetText(DATA.GetTokuiName( gd.GetST_CUNIT().tokui[ num1] ) );
				
					m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_01 + num1].SetVisible(true);

					// As on the chassis, level 0 or 10 hides the number and uses UV row 1, while
					// other levels show it on row 0.
					if ( ms[0].Para3[num1] == 0 || ms[0].Para3[num1] == 10)
					{
						m_num[0+num1].SetVisible(false);

						m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_01 + num1].SetUV( 0f , 1f  );
					}
					else
					{
						m_num[0+num1].m_obj.SetVisible(true);

						m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_01 + num1].SetUV( 0f , 0f  );

						m_num[0+num1].SetNum( ms[0].Para3[num1] );
					}
				}
				else
				{
					// An empty skill id takes UV row 4, clears the name and hides that slot's
					// level display.
					m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_01 + num1].SetUV( 0f , 4f  );
					m_text[(int)eTEXT_UNIT_ID.TEXT_SKILL_01 + num1].SetText(string.Empty);
					
					m_num[0 + num1].SetVisible(false);
					m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_01 + num1].SetVisible(false);
				}
			}
		
		}
	}
	/// <summary>
	/// Fills the engine panel, which has one gauge and one up-arrow; it never reads m_num.
	/// </summary>
	public void set_engine(int parts_id)
	{
		// パーツ取得.
		_ST_ITEM[] ms = UserWork.GetPartsWithChild(parts_id);
		GDCItemData gd = new GDCItemData((int)ms[0].no);

		// エンジンを設定.
		m_text[(int)eTEXT_ENGINE_ID.TEXT_NAME].SetText(gd.Name());
		m_text[(int)eTEXT_ENGINE_ID.TEXT_RARITY].SetText(gd.RareName());
		if (ms[0].CalcKaizoMax() == 0)
		{
			m_text[(int)eTEXT_ENGINE_ID.TEXT_CURRENT_LV].SetText("-");
			m_text[(int)eTEXT_ENGINE_ID.TEXT_MAX_LV].SetText("-");
		}
		else
		{
			m_text[(int)eTEXT_ENGINE_ID.TEXT_CURRENT_LV].SetText(ms[0].para1[0] + ms[0].para1[1] + ms[0].para1[2]);
			m_text[(int)eTEXT_ENGINE_ID.TEXT_MAX_LV].SetText(ms[0].CalcKaizoMax());
		}

		// The star is shown only when super is greater than zero.
		if (ms[0].super > 0)
		{
			m_text[(int)eTEXT_ENGINE_ID.TEXT_STAR_KIGOU].SetText("★");
			m_text[(int)eTEXT_ENGINE_ID.TEXT_STAR].SetText((int)ms[0].super);
		}
		else
		{
			m_text[(int)eTEXT_ENGINE_ID.TEXT_STAR_KIGOU].SetText(string.Empty);
			m_text[(int)eTEXT_ENGINE_ID.TEXT_STAR].SetText(string.Empty);
		}
		// Load capacity is in hundredths like weight, e.g. 3500 shows as "35.00t".
		m_text[(int)eTEXT_ENGINE_ID.TEXT_SEKISAI].SetText((ms[0].CalcEnginePower() * 0.01f).ToString( "f" ) + "t");//積載量.
		m_text[(int)eTEXT_ENGINE_ID.TEXT_WEIGHT].SetText((Convert.ToSingle(gd.GetWeight()) * 0.01f).ToString( "f" ) + "t");//重量.
		// The percent uses the same level-table formula, only for index 0.
		int per0 = (int)((1.0f * ms[0].para2[0] / DATA.CUSTOMIZE_GAUGE[ (int)ms[0].para1[0] ].exp)*100);
		m_text[(int)eTEXT_ENGINE_ID.TEXT_SEKI_KAIZOU].SetText(per0);
		// ゲージのスケールを変更.
		m_object[(int)eOBJECT_ENGINE_ID.GAUGE].SetSclX( per0*0.01f );
		// ゲージのスケールを変更.
		float aaa = 180.0f;
		_ST_ENGINE bbb = gd.GetST_ENGINE();
		// The engine table holds a single kaizo_gauge value, scaled by 180 and capped at 1 as for
		// the other parts.
		float percent0	= bbb.kaizo_gauge / aaa;
		if ( percent0 > 1.0f )
		{ 
			percent0 = 1.0f;
		}
		m_object[(int)eOBJECT_ENGINE_ID.UP_ARROW].SetSclX( percent0 );

		// The bonus name and frame update only while the skill area is visible. The frame uses UV
		// row 3 when etype is nonzero and row 5 otherwise.
		if ( menu_object[(int)eOBJECT_ID.TOKUSEI].GetVisible() == true )
		{
			m_text[(int)eTEXT_ENGINE_ID.TEXT_BONUS].SetText(gd.GetST_ENGINE().GetBonusName());

			//0スキルのテクスチャ.
			if (gd.GetST_ENGINE().etype != 0)
			{
				m_object[(int)eOBJECT_ENGINE_ID.BONUS].SetUV( 0f , 3f  );
			}
			else
			{
				m_object[(int)eOBJECT_ENGINE_ID.BONUS].SetUV( 0f , 5f  );
			}
		}
	}

	// フォームの表示設定.
	private void set_form_active( bool flag = true )
	{
		// false hides all four panels. true shows only the panel of m_now_parts_no and hides the
		// other three, and with type NONE it changes nothing.
		if ( flag == false )
		{

			menu_object[(int)eOBJECT_ID.SHASI].SetVisible(flag);
			menu_object[(int)eOBJECT_ID.SHASI].SetTouchEnabled(flag);
			menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(flag);
			menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(flag);
			menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(flag);
			menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(flag);
			menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(flag);
			menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(flag);

		}
		else// on
		{
			switch ( m_now_parts_no )
			{
				case (int)ePARTS_TYPE.SHASI:	// 1
					menu_object[(int)eOBJECT_ID.SHASI].SetVisible(true);
					menu_object[(int)eOBJECT_ID.SHASI].SetTouchEnabled(true);
					menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(false);
					menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(false);
					menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(false);
					menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(false);
					break;
				case (int)ePARTS_TYPE.CUNIT:	// 2
					menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(true);
					menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(true);
					menu_object[(int)eOBJECT_ID.SHASI].SetVisible(false);
					menu_object[(int)eOBJECT_ID.SHASI].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(false);
					menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(false);
					menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(false);
					break;
				case (int)ePARTS_TYPE.ENGINE:	// 3
					menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(true);
					menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(true);
					menu_object[(int)eOBJECT_ID.SHASI].SetVisible(false);
					menu_object[(int)eOBJECT_ID.SHASI].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(false);
					menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(false);
					menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(false);
					break;
				case (int)ePARTS_TYPE.HEIKI:	// 4
					menu_object[(int)eOBJECT_ID.WEAPON].SetVisible(true);
					menu_object[(int)eOBJECT_ID.WEAPON].SetTouchEnabled(true);
					menu_object[(int)eOBJECT_ID.SHASI].SetVisible(false);
					menu_object[(int)eOBJECT_ID.SHASI].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.ENGINE].SetVisible(false);
					menu_object[(int)eOBJECT_ID.ENGINE].SetTouchEnabled(false);
					menu_object[(int)eOBJECT_ID.CUNIT].SetVisible(false);
					menu_object[(int)eOBJECT_ID.CUNIT].SetTouchEnabled(false);
					break;
			}
		}
	}
	
	// 事前準備.
	private void prepare_visible_object()
	{
		// A negative id leaves every binding undone and m_now_parts_no at NONE.
		if (m_tmp_parts_id < 0 )
		{
			return;
		}
		
		_ST_ITEM[] ms = UserWork.GetPartsWithChild(m_tmp_parts_id);
		GDCItemData gd = new GDCItemData( (int)ms[0].no);
			
		// The type checks run in order and the first match wins; an item matching none leaves the
		// type at NONE.
		if (gd.IsST_SYASI() == true)
		{
			prepare_visible_object_shasi();
		}
		else if (gd.IsST_CUNIT() == true)
		{
			prepare_visible_object_cunit();
		}
		else if (gd.IsST_ENGINE() == true)
		{
			prepare_visible_object_engine();
		}
		else if (gd.IsST_HEIKI() == true)
		{
			prepare_visible_object_heiki();
		}
	}

	// 車体表示含むの事前準備.
	private void prepare_visible_object_shasi()
	{
		// Arrays are allocated only when null, sized for the chassis; an existing array is reused
		// as it is.
		if (m_object == null)
		{
			m_object = new GameObject2[(int)eOBJECT_SYASI_ID.MAX];
		}
		if (m_num == null)
		{
			m_num = new TextureNum[(int)eNUM_SYASI_ID.MAX];
		}
		if (m_text == null)
		{
			m_text = new Text[(int)eTEXT_SYASI_ID.MAX];
		}

		// All lookups below search only inside the chassis panel.
		GameObject2 off = menu_object[(int)eOBJECT_ID.SHASI];

		// TOKUSEI and UP_POINT are rebound to this panel's own children, which
		// change_enable_tokusei and set_shasi then use.
		menu_object[(int)eOBJECT_ID.TOKUSEI] = new GameObject2(off.FindObject("tokusei"));
		menu_object[(int)eOBJECT_ID.UP_POINT] = new GameObject2(off.FindObject("uppoint"));

		// オブジェクト
		FindList.Set(off, ref m_object, new FindList[]
		{
			new FindList((int)eOBJECT_SYASI_ID.GAUGE1, "kaizouber_engine_dialog01"),
			new FindList((int)eOBJECT_SYASI_ID.GAUGE2, "kaizouber_engine_dialog02"),
			new FindList((int)eOBJECT_SYASI_ID.GAUGE3, "kaizouber_engine_dialog03"),
			new FindList((int)eOBJECT_SYASI_ID.UP_ARROW1, "gauge_uppoint01_red01"),
			new FindList((int)eOBJECT_SYASI_ID.UP_ARROW2, "gauge_uppoint01_red02"),
			new FindList((int)eOBJECT_SYASI_ID.UP_ARROW3, "gauge_uppoint01_red03"),
			new FindList((int)eOBJECT_SYASI_ID.TOKUSEI, "btn_partssou01_skill01"),
			new FindList((int)eOBJECT_SYASI_ID.TOKUSEI_LV, "text_skilllevel_right01"),
			new FindList((int)eOBJECT_SYASI_ID.TOKUSYU, "btn_partssou01_skill02"),
		});

		// 属性
		visible_object = new GameObject2[2];
		// Entry 0 shares the same TOKUSEI_LV wrapper held in m_object.
		visible_object[0] = m_object[(int)eOBJECT_SYASI_ID.TOKUSEI_LV];
		visible_object[1] = new GameObject2(off.FindObject("text_kuruma_skillbonus02"));

		// テクスト
		m_num[(int)eNUM_SYASI_ID.NUM_SKILL_LV] = TextureNum.Find(off, "kuruma_skillLv01");
		FindList.Text(off, ref m_text, new FindList[]
		{
			new FindList((int)eTEXT_SYASI_ID.TEXT_NAME, "kuruma_partsname"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_RARITY, "kuruma_rarity"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_CURRENT_LV, "kuruma_kaizoulv_bunshi"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_MAX_LV, "kuruma_kaizoulv_bunbo"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_STAR_KIGOU, "kuruma_star"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_STAR, "kuruma_star_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_SP_KIHON, "kuruma_kihonSP_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_DEFENCE, "kuruma_syubi_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_LV_TOKUSEI, "kuruma_tokuseilv_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_ANA_NO_KAZU, "kuruma_ana_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_WEIGHT, "kuruma_omosa_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_SP_KAIZOU, "kuruma_kaizou01_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_DEF_KAIZOU, "kuruma_kaizou02_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_TOKU_KAIZOU, "kuruma_kaizou03_num"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_SKILL, "kuruma_skillname01"),
			new FindList((int)eTEXT_SYASI_ID.TEXT_TOKUSYU, "kuruma_rev_skillname02"),
		});

		// Sets the bonus text object found above to UV row 1.
		visible_object[1].SetUV(0.0f, 1.0f);

		// 其々のパーツ種別を保存.
		m_now_parts_no = (int)ePARTS_TYPE.SHASI;

		// material側のボタンは非表示.
		new GameObject2(m_object[(int)eOBJECT_SYASI_ID.TOKUSEI].FindObject("T_btn_sou01_skill01")).SetSclX(0f);
		// The material-side buttons inside both skill frames are collapsed to zero width instead
		// of being hidden.
		new GameObject2(m_object[(int)eOBJECT_SYASI_ID.TOKUSYU].FindObject("T_btn_sou01_skill02")).SetSclX(0f);

	}

	// Ｃユニット表示含むの事前準備.
	private void prepare_visible_object_cunit()
	{
		if (m_object == null)
		{
			// Arrays are sized for a C-unit when allocated here, and m_num gets three slots, one
			// per skill.
			m_object = new GameObject2[(int)eOBJECT_UNIT_ID.MAX];
		}
		if (m_num == null)
		{
			m_num = new TextureNum[(int)eNUM_UNIT_ID.MAX];
		}
		if (m_text == null)
		{
			m_text = new Text[(int)eTEXT_UNIT_ID.MAX];
		}

		// All lookups below search only inside the C-unit panel.
		GameObject2 off = menu_object[(int)eOBJECT_ID.CUNIT];

		menu_object[(int)eOBJECT_ID.TOKUSEI] = new GameObject2(off.FindObject("tokusei"));
		menu_object[(int)eOBJECT_ID.UP_POINT] = new GameObject2(off.FindObject("uppoint"));

		// オブジェクト
		FindList.Set(off, ref m_object, new FindList[]
		{
			new FindList((int)eOBJECT_UNIT_ID.GAUGE1, "kaizouber_engine_dialog01"),
			new FindList((int)eOBJECT_UNIT_ID.GAUGE2, "kaizouber_engine_dialog02"),
			new FindList((int)eOBJECT_UNIT_ID.GAUGE3, "kaizouber_engine_dialog03"),
			new FindList((int)eOBJECT_UNIT_ID.UP_ARROW1, "gauge_uppoint01_red01"),
			new FindList((int)eOBJECT_UNIT_ID.UP_ARROW2, "gauge_uppoint01_red02"),
			new FindList((int)eOBJECT_UNIT_ID.UP_ARROW3, "gauge_uppoint01_red03"),
			new FindList((int)eOBJECT_UNIT_ID.TOKUSEI_01, "btn_partssou01_skill01"),
			new FindList((int)eOBJECT_UNIT_ID.TOKUSEI_02, "btn_partssou01_skill02"),
			new FindList((int)eOBJECT_UNIT_ID.TOKUSEI_03, "btn_partssou01_skill03"),
			new FindList((int)eOBJECT_UNIT_ID.TOKUSEI_LV_01, "text_skilllevel_right01"),
			new FindList((int)eOBJECT_UNIT_ID.TOKUSEI_LV_02, "text_skilllevel_right02"),
			new FindList((int)eOBJECT_UNIT_ID.TOKUSEI_LV_03, "text_skilllevel_right03"),
		});

		// 属性
		visible_object = new GameObject2[3];
		// The three shared displays are the same wrappers as the three skill-level objects in
		// m_object.
		visible_object[0] = m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_01];
		visible_object[1] = m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_02];
		visible_object[2] = m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_LV_03];

		// テクスト
		m_num[0] = TextureNum.Find(off,"kuruma_skillLv01");
		m_num[1] = TextureNum.Find(off,"kuruma_skillLv02");
		m_num[2] = TextureNum.Find(off,"kuruma_skillLv03");

		FindList.Text(off, ref m_text, new FindList[]
		{
			new FindList((int)eTEXT_UNIT_ID.TEXT_NAME, "kuruma_partsname"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_TYPE, "kuruma_type"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_RARITY, "kuruma_rarity"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_CURRENT_LV, "kuruma_kaizoulv_bunshi"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_MAX_LV, "kuruma_kaizoulv_bunbo"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_STAR_KIGOU, "kuruma_star"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_STAR, "kuruma_star_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_ATK_BONUS, "kuruma_kougeki_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_DEF_BONUS, "kuruma_syubi_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_LV_TOKUSEI, "kuruma_tokuseilv_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_WEIGHT, "kuruma_omosa_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_ATK_BO_KAIZOU, "kuruma_kaizou01_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_DEF_BO_KAIZOU, "kuruma_kaizou02_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_TOKU_KAIZOU, "kuruma_kaizou03_num"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_SKILL_01, "kuruma_skillname01"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_SKILL_02, "kuruma_skillname02"),
			new FindList((int)eTEXT_UNIT_ID.TEXT_SKILL_03, "kuruma_skillname03"),
		});

		// 其々のパーツ種別を保存.
		m_now_parts_no = (int)ePARTS_TYPE.CUNIT;

		// The type label is fixed here once, because set_cunit never writes TEXT_TYPE.
		m_text[(int)eTEXT_UNIT_ID.TEXT_TYPE].SetText("Cユニット");

		// material側のボタンは非表示.
		new GameObject2(m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_01].FindObject("T_btn_sou01_skill01")).SetSclX(0f);
		new GameObject2(m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_02].FindObject("T_btn_sou01_skill02")).SetSclX(0f);
		// Each of the three skill frames has its own material-side button collapsed to zero width.
		new GameObject2(m_object[(int)eOBJECT_UNIT_ID.TOKUSEI_03].FindObject("T_btn_sou01_skill03")).SetSclX(0f);
	}

	// エンジンの事前準備.
	private void prepare_visible_object_engine()
	{
		if (m_object == null)
		{
			// The engine does not allocate m_num, since set_engine uses no number displays.
			m_object = new GameObject2[(int)eOBJECT_ENGINE_ID.MAX];
		}
		if (m_text == null)
		{
			m_text = new Text[(int)eTEXT_ENGINE_ID.MAX];
		}

		GameObject2 off = menu_object[(int)eOBJECT_ID.ENGINE];

		menu_object[(int)eOBJECT_ID.TOKUSEI] = new GameObject2(off.FindObject("tokusei"));
		// Rebinds TOKUSEI and UP_POINT to the engine panel; set_engine tests TOKUSEI's visibility.
		menu_object[(int)eOBJECT_ID.UP_POINT] = new GameObject2(off.FindObject("uppoint"));

		// オブジェクト
		FindList.Set(off, ref m_object, new FindList[]
		{
			new FindList((int)eOBJECT_ENGINE_ID.GAUGE, "kaizouber_engine_dialog01"),
			new FindList((int)eOBJECT_ENGINE_ID.UP_ARROW, "gauge_uppoint_02_red01"),
			new FindList((int)eOBJECT_ENGINE_ID.BONUS, "btn_partssou01_skill01"),
		});

		//属性
		visible_object = new GameObject2[1];
		visible_object[0] = new GameObject2(off.FindObject("text_kuruma_skillbonus01"));

		// テクスト
		m_text[(int)eTEXT_ENGINE_ID.TEXT_NAME] = Text.Find(off, "kuruma_partsname");
		// Engine texts are bound one at a time with Text.Find instead of a FindList table.
		m_text[(int)eTEXT_ENGINE_ID.TEXT_RARITY] = Text.Find(off, "kuruma_rarity");
		m_text[(int)eTEXT_ENGINE_ID.TEXT_CURRENT_LV] = Text.Find(off, "kuruma_kaizoulv_bunshi");
		m_text[(int)eTEXT_ENGINE_ID.TEXT_MAX_LV] = Text.Find(off, "kuruma_kaizoulv_bunbo");
		m_text[(int)eTEXT_ENGINE_ID.TEXT_STAR_KIGOU] = Text.Find(off, "kuruma_star" );
		m_text[(int)eTEXT_ENGINE_ID.TEXT_STAR] = Text.Find(off, "kuruma_star_num" );
		m_text[(int)eTEXT_ENGINE_ID.TEXT_SEKISAI] = Text.Find(off, "kuruma_sekisai_num");
		m_text[(int)eTEXT_ENGINE_ID.TEXT_WEIGHT] = Text.Find(off, "kuruma_omosa_num");
		m_text[(int)eTEXT_ENGINE_ID.TEXT_SEKI_KAIZOU] = Text.Find(off, "kuruma_kougeki_kaizou_num");
		m_text[(int)eTEXT_ENGINE_ID.TEXT_BONUS] = Text.Find(off, "kuruma_rev_skillname01");

		// 其々のパーツ種別を保存.
		m_now_parts_no = (int)ePARTS_TYPE.ENGINE;

		// material側のボタンは非表示.
		new GameObject2(m_object[(int)eOBJECT_ENGINE_ID.BONUS].FindObject("T_btn_sou01_skill01")).SetSclX(0f);
	}


	// 兵器の事前準備.
	private void prepare_visible_object_heiki()
	{
		if (m_object == null)
		{
			// Arrays are sized for a weapon when allocated here; no m_num is created.
			m_object = new GameObject2[(int)eOBJECT_HEIKI_ID.MAX];
		}
		if (m_text == null)
		{
			m_text = new Text[(int)eTEXT_HEIKI_ID.MAX];
		}

		GameObject2 off = menu_object[(int)eOBJECT_ID.WEAPON];

		menu_object[(int)eOBJECT_ID.TOKUSEI] = new GameObject2(off.FindObject("tokusei"));
		// Rebinds TOKUSEI and UP_POINT to the weapon panel, for change_enable_tokusei and
		// start_in_after.
		menu_object[(int)eOBJECT_ID.UP_POINT] = new GameObject2(off.FindObject("uppoint"));
		
		// オブジェクト
		FindList.Set(off, ref m_object, new FindList[]
		{
			new FindList((int)eOBJECT_HEIKI_ID.GAUGE1, "kaizouber_engine_dialog01"),
			new FindList((int)eOBJECT_HEIKI_ID.GAUGE2, "kaizouber_engine_dialog02"),
			new FindList((int)eOBJECT_HEIKI_ID.GAUGE3, "kaizouber_engine_dialog03"),
			new FindList((int)eOBJECT_HEIKI_ID.UP_ARROW1, "gauge_uppoint01_red01"),
			new FindList((int)eOBJECT_HEIKI_ID.UP_ARROW2, "gauge_uppoint01_red02"),
			new FindList((int)eOBJECT_HEIKI_ID.UP_ARROW3, "gauge_uppoint01_red03"),
			new FindList((int)eOBJECT_HEIKI_ID.ATK_TOKUSEI, "btn_partssou01_skill01"),
			new FindList((int)eOBJECT_HEIKI_ID.ZOKUSEI_ICON, "parts_status_icon_pro"),
		});

		// 属性
		visible_object = new GameObject2[1];
		// The weapon keeps a single shared display, found under its own panel.
		visible_object[0] = new GameObject2(off.FindObject("text_kuruma_skillbonus01"));

		FindList.Text(off, ref m_text, new FindList[]
		{
			new FindList((int)eTEXT_HEIKI_ID.TEXT_NAME, "kuruma_partsname"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_TYPE, "kuruma_type"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_RARITY, "kuruma_rarity"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_CURRENT_LV, "kuruma_kaizoulv_bunshi"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_MAX_LV, "kuruma_kaizoulv_bunbo"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_STAR_KIGOU, "kuruma_star"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_STAR, "kuruma_star_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_ATTACK_RANGE, "kuruma_hanni_type"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_SOUGOU, "kuruma_sougou_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_ATTACK, "kuruma_kougeki_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_RENSYA, "kuruma_rennsha_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_KAISIN, "kuruma_kaishinn_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_WEIGHT, "kuruma_omosa_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_ATK_KAIZOU, "kuruma_kougeki_kaizou_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_REN_KAIZOU, "kuruma_rennsha_kaizou_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_KAI_KAIZOU, "kuruma_kaishinn_kaizou_num"),
			new FindList((int)eTEXT_HEIKI_ID.TEXT_ATK_TOKUSEI, "kuruma_rev_skillname01"),
		});

		// Sets the shared display to UV row 2.
		visible_object[0].SetUV(0.0f, 2.0f);

		// 其々のパーツ種別を保存.
		m_now_parts_no = (int)ePARTS_TYPE.HEIKI;

		// material側のボタンは非表示.
		new GameObject2(m_object[(int)eOBJECT_HEIKI_ID.ATK_TOKUSEI].FindObject("T_btn_sou01_skill01")).SetSclX(0f);
	}

	// レベルアップした場合の作成.
	public void set_level_up( int kinds )
	{
		// Marks the given gauge kind and always TOTAL as well. kinds must be 0 to 3 to fit the
		// array, and create reads these flags only when it runs.
		m_flg_current_level_up[kinds] = true;
		m_flg_current_level_up[(int)LVUP.TOTAL] = true;
	}
	
	// レベルアップ要素を作る.
	private void create_levelup( int kinds )
	{
		// The position is taken from a dummy object in the prefab; the overlay is initialized
		// first and then moved there.
		Vector3 pos = get_level_up_pos(kinds);

		m_level_up[kinds] = new CUiGarageKurumaCustomLevelup();
		m_level_up[kinds].initialize();
		m_level_up[kinds].set_pos(pos.x,pos.y);
	}

	// レベルアップ要素を作る時のポジションを調べる.
	private Vector3 get_level_up_pos( int kinds )
	{
		GameObject2[] ss = new GameObject2[(int)LVUP.MAX];
		// TOTAL always uses "levelup_dummy". The gauge dummies depend on the part type, and an
		// engine sets only GAUGE_01.
		ss[(int)LVUP.TOTAL] = new GameObject2(menu_prefab.FindObject("levelup_dummy"));

		switch (m_now_parts_no)
		{
			case (int)ePARTS_TYPE.SHASI:
			{
				ss[(int)LVUP.GAUGE_01] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_chassis01"));
				ss[(int)LVUP.GAUGE_02] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_chassis02"));
				ss[(int)LVUP.GAUGE_03] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_chassis03"));
				break;
			}
			case (int)ePARTS_TYPE.CUNIT:
			{
				ss[(int)LVUP.GAUGE_01] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_unit01"));
				ss[(int)LVUP.GAUGE_02] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_unit02"));
				ss[(int)LVUP.GAUGE_03] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_unit03"));
				break;
			}
			case (int)ePARTS_TYPE.ENGINE:
			{
				ss[(int)LVUP.GAUGE_01] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_engine01"));
				break;
			}
			case (int)ePARTS_TYPE.HEIKI:
			{
				ss[(int)LVUP.GAUGE_01] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_tweapon01"));
				ss[(int)LVUP.GAUGE_02] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_tweapon02"));
				ss[(int)LVUP.GAUGE_03] = new GameObject2(menu_prefab.FindObject("dummy_ongauge_tweapon03"));
				break;
			}
		}

		// Returns the chosen dummy's position; create_levelup uses only its x and y.
		return ss[kinds].GetPos();
	}
}
