/*
 * Shows the select screen's header: a window with left and right arrows, info and select buttons,
 * and a dummy marking where a poster is dropped. The window slides horizontally from
 * scroll_current_pos toward scroll_target_pos by at most move_spd per update, and the select
 * screen moves it by writing scroll_target_pos. Arrow visibility is kept in flags, so calls made
 * before create still apply when the prefab is built. start_in and end_out play entry and exit
 * clips on every object and switch its touch input on or off.
 */
using UnityEngine;

//*****************************************************************************
//指名手配セレクト上部の看板.
//*****************************************************************************
public class CUiGarageWantedSelectTop : CUiPrefab
{
	enum eOBJECT_ID
	{
		WINDOW,
		LEFT,
		RIGHT,
		INFO,
		SELECT,

		/// <summary>
		/// Dummy whose position get_info_poster_pos returns.
		/// </summary>
		POS,

		MAX,
	}

	//! スクロール座標（おそらく）.
	public float scroll_current_pos;
	//! スクロール座標ターゲット（目的地：おそらく）.
	public float scroll_target_pos;

	//! 移動速度（仮定）.
	float move_spd = 100.0f;

	//左右可能判定用.
	bool is_left_flick;
	/// <summary>
	/// Remembered arrow state, applied by create.
	/// </summary>
	bool is_right_flick;

	//*************************************************************************
	//初期化系.
	//*************************************************************************
	//! 初期化.
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		this.is_left_flick = true;
		this.is_right_flick = true;
	}

	public override void load()
	{
		CUiManager.load_file("wanted_select");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("wanted_select");
		this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		FindList.Set(this.menu_prefab, ref this.menu_object,
		             new FindList((int)eOBJECT_ID.WINDOW,	"window_wanted"),
					 new FindList((int)eOBJECT_ID.LEFT,	"btn_wanted_yazirusi_L"),
					 new FindList((int)eOBJECT_ID.RIGHT,	"btn_wanted_yazirusi_R"),
					 new FindList((int)eOBJECT_ID.INFO,	"btn_wanted_syousai"),
					 new FindList((int)eOBJECT_ID.SELECT,	"btn_wnted_toubatu"),
					 new FindList((int)eOBJECT_ID.POS,	"wanted_paper_dummy"));

		// The window starts 1000 to the right and slides in to 0.
		this.scroll_current_pos = 1000.0f;
		this.scroll_target_pos = 0.0f;

		this.update_scroll();

		//Zソーティング.
		this.menu_object[(int)eOBJECT_ID.LEFT].SetPosZ(-300.0f);
		this.menu_object[(int)eOBJECT_ID.RIGHT].SetPosZ(-300.0f);

		//矢印可視判定.
		this.set_enable_left_arrow(this.is_left_flick);
		this.set_enable_right_arrow(this.is_right_flick);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("wanted_select");
		this.menu_prefab.Delete();
	}

	public override void update()
	{
		this.update_scroll();
	}

	//*************************************************************************
	//他.
	//*************************************************************************
	/// <summary>
	/// スクロール処理（おそらく）.
	/// </summary>
	void update_scroll()
	{
		//絶対値出して.
		float val = System.Math.Abs(this.scroll_current_pos - this.scroll_target_pos);

		//過ぎてるとか誤差範囲内ならそのまんま上書きヒャッハー！. 
		if(val <= this.move_spd)
		{
			// Snaps when within one step, so from 1000 toward 0 the window passes 900, 800 … 100
			// and then lands on 0, ten updates in all.
			this.scroll_current_pos = this.scroll_target_pos;
		}

		//現在座標が目的地との値よりプラスなら座標に追加（減算）.
		if(this.scroll_target_pos + this.move_spd < this.scroll_current_pos)
		{
			// Both guards keep a margin of move_spd, so after a snap neither step runs.
			this.scroll_current_pos -= move_spd;
		}

		//現在座標が目的地との値よりマイナスなら座標に追加（加算）.
		if(this.scroll_current_pos < this.scroll_target_pos - this.move_spd)
			{
			this.scroll_current_pos += this.move_spd;
		}

		//反映.
		this.menu_object[(int)eOBJECT_ID.WINDOW].SetPos(this.scroll_current_pos, 0.0f, 0.0f);
	}

	/// <summary>
	/// 入場.
	/// </summary>
	public void start_in()
	{
		for (int i = 0; i < this.menu_object.Length; i++)
		{
			// Every object, the dummy included, gets clip "001" and accepts touch again.
			this.menu_object[i].SetAnimClip("001");
			this.menu_object[i].SetTouchEnabled(true);
		}
	}
	
	/// <summary>
	/// 退場.
	/// </summary>
	public void end_out()
	{
		for (int i = 0; i < this.menu_object.Length; i++)
		{
			int max = this.menu_object[i].GetClipCount();
			// The exit clip is the last one, named "00" plus the count minus one; three clips give
			// "002".
			string res = string.Format("00{0}", (max-1));
			this.menu_object[i].SetAnimClip(res);
			this.menu_object[i].SetTouchEnabled(false);
		}
	}

	/// <summary>
	/// 左矢印の可視指定.
	/// </summary>
	public void set_enable_left_arrow(bool is_left)
	{
		this.is_left_flick = is_left;

		// Before create only the flag is stored.
		if(this.menu_prefab != null)
		{
			this.menu_object[(int)eOBJECT_ID.LEFT].SetVisible(this.is_left_flick);
		}
	}

	/// <summary>
	/// 右矢印の可視指定.
	/// </summary>
	public void set_enable_right_arrow(bool is_right)
	{
		this.is_right_flick = is_right;

		if(this.menu_prefab != null)
		{
			this.menu_object[(int)eOBJECT_ID.RIGHT].SetVisible(this.is_right_flick);
		}
	}
	
	/// <summary>
	/// 矢印の可視指定.
	/// </summary>
	public void set_visible_arrow(bool is_left, bool is_right)
	{
		// Does not update the flags, and needs the prefab to exist.
		this.menu_object[(int)eOBJECT_ID.LEFT].SetVisible(is_left);
		this.menu_object[(int)eOBJECT_ID.RIGHT].SetVisible(is_right);
	}

	/// <summary>
	/// ポスター位置（おそらく）.
	/// </summary>
	public Vector3 get_info_poster_pos()
	{
		return this.menu_object[(int)eOBJECT_ID.POS].GetPos();
	}
}
