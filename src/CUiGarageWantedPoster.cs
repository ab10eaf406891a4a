/*
 * Draws one wanted poster: a scaled card with a capture texture, name, level, money, a category
 * marker and a guerrilla event icon. initialize picks the texture path. The name, level, money and
 * type setters only store values, which create writes into the prefab, so they have to run before
 * creation to appear. update reapplies the scale each frame, with add_scale keeping it between 0.8
 * and 1.0, and refreshes the guerrilla icon from the stored quest id. set_prefab_pos and
 * set_cursor_pos_scroll store a target and a cursor offset, which is_move_end compares against
 * m_move_pos.
 */
using UnityEngine;

//*****************************************************************************
//指名手配ポスター.
//*****************************************************************************
public class CUiGarageWantedPoster : CUiPrefab
{
	/// <summary>
	/// Slots in menu_object; MAX sizes the array.
	/// </summary>
	enum eOBJECT_ID
	{
		POSTER = 0,
		TYPE,
		CAPTURE,
		GUERRILLA,
		MAX,
	}

	/// <summary>
	/// Slots in num; NUM_LEVEL and NUM_MONEY match the literal indexes 0 and 1 used in create.
	/// </summary>
	enum eNUM_ID
	{
		NUM_LEVEL = 0,
		NUM_MONEY,
		MAX,
	}

	enum eTEXT_ID
	{
		TEXT_NAME = 0,
		MAX,
	}

	//! キャプチャーファイル.
	string m_capture_file;

	//! 手配名.
	string m_title;

	//! レベル情報.
	int m_level;

	//! お金情報.
	int m_money;

	//! 現在地から目標地へのズレ.
	float m_move_pos;

	//! 目標地ポス.
	float m_move_target;

	//! カーソルズレ込み.
	float m_cousor_add_pos;

	//! ポスター種別.
	int m_wanted_type;

	//! テクスチャNumArray.
	TextureNum[] num = new TextureNum[ (int)(eNUM_ID.MAX) ];

	//! TextArray.
	Text[] text = new Text[ (int)(eTEXT_ID.MAX) ];

	//! スケール.
	float m_scale = 0.8f;

	//! ゲリラ系.
	int m_guerrilla = -1;

	//*************************************************************************
	//初期化関連.
	//*************************************************************************
	//! 初期化.
	public void initialize(int texture)
	{
		//３桁の数字表現.
		this.m_capture_file = "ui_tex/tex_wanted_capture/capture_wanted" + string.Format( "{0:D3}", texture);

		// The texture index is written with three digits, so 7 gives a path ending in
		// "capture_wanted007". Level 1 and money 10000 are defaults until set_level and set_money
		// run.
		CUiManager.add_prefab(this);
		this.m_level	= 1;

		this.m_money	= 10000;
	}

	public override void load()
	{
		// create builds the CAPTURE texture from the texture loaded here, and release_after
		// releases it by the same path.
		CUiManager.load_file("wanted_poster", "textmesh");
		CUiManager.load_file_tex(this.m_capture_file);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("wanted_poster");
		// Starting scale equals add_scale's lower bound and the 0.8 default of m_scale that update
		// applies.
		this.menu_prefab.SetScl(0.8f, 0.8f, 0.8f);

		this.menu_object = new GameObject2[ (int)(eOBJECT_ID.MAX) ];
		this.menu_object[(int)(eOBJECT_ID.POSTER)] = new GameObject2(this.menu_prefab.FindObject("wanted"));
		this.menu_object[(int)(eOBJECT_ID.TYPE)] = new GameObject2(this.menu_prefab.FindObject("wanted_kinds"));
		this.menu_object[(int)(eOBJECT_ID.CAPTURE)] = new GameObject2(this.menu_prefab.FindObject("wanted_capture"));
		this.menu_object[(int)(eOBJECT_ID.GUERRILLA)] = new GameObject2(this.menu_prefab.FindObject("list_statusevent_C"));

		this.num[0] = this.menu_prefab.FindTextureNum("wanted_level_num");
		this.num[1] = this.menu_prefab.FindTextureNum("wanted_G01");

		this.text[(int)(eTEXT_ID.TEXT_NAME)] = this.menu_prefab.FindText("wanted_name");
		// Title, level and money are written only here; later set_level, set_money or
		// set_wanted_name calls only change the fields.
		this.text[(int)(eTEXT_ID.TEXT_NAME)].SetText(this.m_title);

		this.num[(int)eNUM_ID.NUM_LEVEL].SetNum(this.m_level);
		this.num[(int)eNUM_ID.NUM_MONEY].SetNum(this.m_money);

		this.menu_object[(int)eOBJECT_ID.CAPTURE].SetTexture(CUiManager.create_texture(this.m_capture_file));

		// Applies the stored type now that the prefab exists; before create, set_type only stores
		// it.
		this.set_type(this.m_wanted_type);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("wanted_poster");
		CUiManager.release_file_tex(this.m_capture_file);
		this.menu_prefab.Delete();
	}

	public override void create_after()
	{
		this.set_visible_text_all(true);
		this.update();
		
		this.mode = 6;

	}

	public override void update()
	{
		// A scale changed by add_scale shows on the next update, and the guerrilla icon is
		// refreshed on every update.
		this.menu_prefab.SetScl(this.m_scale, this.m_scale, this.m_scale);
		this.set_guerrilla_icon();
	}

	/// <summary>
	/// 現在地から目標地へジワっと動く.
	/// </summary>
	public void set_prefab_pos(float move_target_pos, bool is_no_move = false)
	{
		// The stored target includes the offset from set_cursor_pos_scroll, e.g. target 0 with
		// offset -800 stores -800. is_no_move sets m_move_pos to the target without that offset.
		this.m_move_target = move_target_pos + this.m_cousor_add_pos;

		if(is_no_move)
		{
			this.m_move_pos = move_target_pos;
		}
	}
	
	/// <summary>
	/// カーソルずれ込み加味で目標地点をセット.
	/// </summary>
	public void set_cursor_pos_scroll(float val)
	{
		this.m_cousor_add_pos = val;
	}

	public bool is_move_end()
	{
		// Counts as arrived within one unit of the target on the X axis.
		float move_v1 = System.Math.Abs( this.m_move_pos - this.m_move_target );

		//X軸誤差.
		if(move_v1 < 1.0f)
		{
			return true;
		}

		return false;
	}

	public void add_scale(float add)
	{
		// Clamped to 0.8 to 1.0. At the ±0.05 per frame the select screen applies, a poster grows
		// from minimum to maximum in four frames.
		this.m_scale += add;

		if(this.m_scale < 0.8f)
		{
			this.m_scale = 0.8f;
		}

		if(this.m_scale > 1.0f)
		{
			this.m_scale = 1.0f;
		}
	}

	public void set_level(int level)
	{
		this.m_level = level;
	}

	public void set_money(int money)
	{
		this.m_money = money;
	}

	public void set_wanted_name(string title)
	{
		this.m_title = title;
	}

	public void set_type(int type)
	{
		this.m_wanted_type = type;

		if(this.menu_prefab == null)
		{
			return;
		}

		// Category to UV cell: DAILY 3, WEEKLY 2, MONTHLY 1, LEGEND 0. Any other category leaves
		// the cell unchanged.
		if(this.m_wanted_type == (int)QUEST_CATEGO.DAILY)
		{
			this.menu_object[(int)eOBJECT_ID.TYPE].SetUV(0, 3);
		}

		if(this.m_wanted_type == (int)QUEST_CATEGO.WEEKLY)
		{
			this.menu_object[(int)eOBJECT_ID.TYPE].SetUV(0, 2);
		}
		
		if(this.m_wanted_type == (int)QUEST_CATEGO.MONTHLY)
		{
			this.menu_object[(int)eOBJECT_ID.TYPE].SetUV(0, 1);
		}

		if(this.m_wanted_type == (int)QUEST_CATEGO.LEGEND)
		{
			this.menu_object[(int)eOBJECT_ID.TYPE].SetUV(0, 0);
		}
	}

	public void set_qid(int qid)
	{
		// The stored quest id, -1 by default, is what set_guerrilla_icon passes to
		// CUiGuerrillaManager.set_texture.
		this.m_guerrilla = qid;
	}

	/// <summary>
	///  ゲリラ発生表示.
	/// </summary>
	public void set_guerrilla_icon()
	{
		GameObject2 icon_obj = this.menu_object[(int)eOBJECT_ID.GUERRILLA];

		// The eight types the icon may show are passed along with the quest id; update calls this
		// every frame, so the array is rebuilt each frame.
		GUERRILLA_TYPE[] type = new GUERRILLA_TYPE[]
		{
			GUERRILLA_TYPE.EXP,
			GUERRILLA_TYPE.GOLD,
			GUERRILLA_TYPE.ATK,
			GUERRILLA_TYPE.SKILL,
			GUERRILLA_TYPE.FEVER_ALL,
			GUERRILLA_TYPE.FEVER,
			GUERRILLA_TYPE.JUKUREN,
			GUERRILLA_TYPE.FUEL
		};

		CUiGuerrillaManager.set_texture(0, icon_obj, type, this.m_guerrilla);
	}
}
