/*
 * Runs the wanted quest select screen as a step machine on m_step, driven by update each frame and
 * watched by its owner through is_end and is_return. initialize makes one poster per daily,
 * weekly, monthly or legend quest and records its UserWork.MapQuests index in m_qids, so
 * m_current_view indexes both arrays together. From the top step the user browses posters by
 * buttons, flicks or sliding, or confirms the fuel cost in a dialog. SELECT moves the selected
 * poster to the header's drop point and opens a detail list. Confirmation runs api_map_start_rec
 * as a coroutine, which retries after a refuel and ends in RELEASE on success or returns to the
 * saved step.
 */
using System.Collections.Generic;
using UnityEngine;

//*****************************************************************************
//指名手配セレクト.
//*****************************************************************************
public class CUiGarageWantedSelect
{
	// トップのポスター画面のボタン
	enum eTOP_PICKUP_BUTTON
	{
		/// <summary>
		/// Button ids from InputManager.GetTouchBtnId, mapped to top screen actions.
		/// </summary>
		RETURN		= (int)BTN_ID.ALL01,			// 戻る
		LEFT		= (int)BTN_ID.KURUMA01,
		RIGHT		= (int)BTN_ID.KURUMA02,
		SELECT		= (int)BTN_ID.WANTED01,
		INFO_POSTER	= (int)BTN_ID.WANTED02,
	}

	/// <summary>
	/// WAIT_API, RELEASE and RETURN have no case in update: WAIT_API idles while the coroutine
	/// runs, and the last two are end states read by is_end and is_return.
	/// </summary>
	enum eMODE
	{
		TOP,
		OUT_POSTER_01,
		OUT_POSTER_02,
		INFO,
		INFO_OUT,
		DIALOG_01,
		DIALOG_02,
		WAIT_API,
		RELEASE,
		RETURN,
	}

	//! トップ情報.
	CUiGarageWantedSelectTop m_ui_top;

	//! 指名手配ポスター.
	CUiGarageWantedPoster[] m_poster;

	//! 詳細情報.
	CUiGarageWantedInfoList m_info;

	//! クルマ情報.
	CUiGarageKurumaEquipInfo m_kuruma_info;

	//! 修飾ガソ.
	CUiGarageShopFuel m_fuel;

	//! 修飾ガソの仕様に必要.
	System.Collections.IEnumerator m_coroutine;

	//! ダイアログ.
	CUiMessageWindow m_dialog;

	//! クエスト数値格納管理.
	int[] m_qids;

	//! 詳細情報モード.
	bool m_is_info_mode;
	
	//! 現在の表示.
	int m_current_view;

	//! 最大.
	int m_max;

	//! 詳細情報の情報の有無チェック.
	int m_info_checker;

	//! ドロップ反映用.
	float m_poster_drop_target;

	//! 現在地.
	float m_cuesor_current;

	//! 詳細情報に対して呼びだすダイアログ一時保管.
	int m_dialog_temp;

	//!動作ステップ.
	int m_step;

	//暫定.
	int ms_MAX					= 5;

	/// <summary>
	/// Extra money shown per wanted level, e.g. get_gold 1000 with wanted_lv 3 shows 1000 + 3 * 200
	/// = 1600.
	/// </summary>
	int m_guerrilla_gold		= 200;

	//*************************************************************************
	//初期化関連.
	//*************************************************************************
	public void initialize()
	{
		//指名手配看板表示.
		this.m_ui_top = new CUiGarageWantedSelectTop();
		this.m_ui_top.initialize();

		int daily = UserWork.GetMapQuestNum(QUEST_CATEGO.DAILY);
		int weekly = UserWork.GetMapQuestNum(QUEST_CATEGO.WEEKLY);
		int monthly = UserWork.GetMapQuestNum(QUEST_CATEGO.MONTHLY);
		int legend = UserWork.GetMapQuestNum(QUEST_CATEGO.LEGEND);
		int count = daily + weekly + monthly + legend ;
		// The arrays are sized by these counts, while the loop below fills one slot per quest that
		// passes its category test, so both have to count the same quests.
		this.ms_MAX = count;

		this.m_poster = new CUiGarageWantedPoster[ this.ms_MAX ];
		this.m_qids = new int[ this.ms_MAX ];

		int cnt = 0;
		for(int i = 0, m = UserWork.MapQuests.Length; i < m; ++i)
		{
			QUEST_DATA data = DATA.QUEST_DATA[UserWork.MapQuests[ i ].id];
			
			if(data.category == (int)(QUEST_CATEGO.DAILY) ||
				data.category == (int)(QUEST_CATEGO.WEEKLY) ||
				data.category == (int)(QUEST_CATEGO.MONTHLY) ||
				data.category == (int)(QUEST_CATEGO.LEGEND))
			{
				int add_lv = UserWork.MapQuests[ i ].wanted_lv;

				this.m_poster[cnt] = new CUiGarageWantedPoster();
				this.m_poster[cnt].initialize(data.wanted_texture);
				this.m_poster[cnt].set_wanted_name(data.wanted_name);

				//総合レベル.
				this.m_poster[cnt].set_level(data.boss_lv + add_lv);
				this.m_poster[cnt].set_money(data.get_gold + add_lv * m_guerrilla_gold);
				this.m_poster[cnt].set_type(data.category);

				this.m_poster[cnt].set_qid(UserWork.MapQuests[ i ].id);

				// Stores the index i into UserWork.MapQuests, not the quest id; the info list and
				// the API coroutine look the quest up through it.
				this.m_qids[cnt] = i;

				++cnt;
			}
		}

		//クルマ装備情報.
		this.m_kuruma_info = new CUiGarageKurumaEquipInfo();
		this.m_kuruma_info.initialize_wanted( LAYER.USER_2 );

		this.m_is_info_mode = false;

		//並び順.
		this.set_necessity_arrow();

		//レンダーキュー.
		this.set_necessity_render_queue();

		this.m_current_view = 0;

		//初期位置.
		this.m_cuesor_current = 1000.0f;
		// Starting 1000 to the right, mode_top eases the posters in toward view 0 at x 0.
		this.set_pos_all(this.m_cuesor_current);

		this.m_info_checker = -1;
		this.m_step = (int)eMODE.TOP;
	}

	/// <summary>
	/// 解放.
	/// </summary>
	public void release()
	{
		// Every poster slot is released, so all ms_MAX entries have to exist. The fuel coroutine
		// is only stopped while a fuel UI exists.
		this.m_ui_top.release();

		for(int i = 0; i < ms_MAX; ++i)
		{
			this.m_poster[i].release();
		}

		if(this.m_info != null)
		{
			this.m_info.release();
			this.m_info = null;
		}

		if(this.m_kuruma_info != null)
		{
			this.m_kuruma_info.release();
			this.m_kuruma_info = null;
		}

		if(this.m_fuel != null)
		{
			if(this.m_coroutine != null)
			{
				GL.StopCoroutine(this.m_coroutine);
			}

			this.m_fuel.release();
			this.m_fuel = null;
		}

		if(this.m_dialog != null)
		{
			this.m_dialog.release();
			this.m_dialog = null;
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	public void update()
	{
		// Steps without a case do nothing per frame.
		switch((eMODE)(this.m_step))
		{
		case eMODE.TOP: this.mode_top();	break;
		case eMODE.OUT_POSTER_01: this.mode_outposter_01();	break;
		case eMODE.OUT_POSTER_02: this.mode_outposter_02();	break;
		case eMODE.INFO: this.mode_info();	break;
		case eMODE.INFO_OUT: this.mode_infoout();	break;
		case eMODE.DIALOG_01: this.mode_dialog_01();	break;
		case eMODE.DIALOG_02: this.mode_dialog_02();	break;
		}
	}

	//*************************************************************************
	//モード関連.
	//*************************************************************************
	/// <summary>
	/// モード：トップ.
	/// </summary>
	private void mode_top()
	{
		// Nothing runs until the header prefab exists.
		if(!this.m_ui_top.is_create())
		{
			return;
		}

		//縮小拡大.
		for(int i = 0; i < this.ms_MAX; ++i)
		{
			if(this.m_current_view == i)
			{
				this.m_poster[i].add_scale(0.05f);
			}
			else
			{
				this.m_poster[i].add_scale(-0.05f);
			}
		}

		//タッチスライド.
		if(InputManager.IsSlide())
		{
			// While sliding, posters are drawn at the cursor plus the slide offset. On release the
			// offset is added into m_cuesor_current; sliding never changes m_current_view.
			this.set_pos_all(this.m_cuesor_current + InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x);

			if (InputManager.IsRelease())
			{
				this.m_cuesor_current += InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x;
			}
		}
		else
		{
			//ドロップ時の補正＆バウンド.
			float move_target = this.m_current_view * -400.0f;

			if(this.m_cuesor_current != move_target)
			{
				float v1 = move_target - this.m_cuesor_current;

				// Closes 20% of the gap each frame, so from 1000 toward 0 it passes 800, 640, 512
				// and so on, snapping once the gap before the step is under 0.1.
				this.m_cuesor_current += v1 * 0.2f;

				if(System.Math.Abs(v1) < 0.1f)
				{
					this.m_cuesor_current = move_target;
				}

				this.set_pos_all(this.m_cuesor_current);
			}
		}
		
		//ボタン.
		switch(InputManager.GetTouchBtnId(false))
		{
		case (int)eTOP_PICKUP_BUTTON.RETURN:
			break;

		// RIGHT steps to the previous poster and LEFT to the next, both stopping at the ends.
		case (int)eTOP_PICKUP_BUTTON.RIGHT:
			if(InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);

				if(this.m_current_view > 0)
				{
					--this.m_current_view;
				}

				this.set_necessity_arrow();
				this.set_next_poster_pv(false);
				this.set_necessity_render_queue();
			}
			break;

		case (int)eTOP_PICKUP_BUTTON.LEFT:
			if(InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);

				if(this.m_current_view < (this.ms_MAX - 1))
				{
					++this.m_current_view;
				}

				this.set_necessity_arrow();
				this.set_next_poster_pv(false);
				this.set_necessity_render_queue();
			}
			break;

		case (int)eTOP_PICKUP_BUTTON.SELECT:
			if(InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				// The header plays its exit clip and slides to -1200 while OUT_POSTER_01 parks the
				// other posters.
				this.m_ui_top.end_out();
				this.m_ui_top.scroll_target_pos = -1200.0f;

				this.m_step = (int)eMODE.OUT_POSTER_01;
			}
			break;

		case (int)eTOP_PICKUP_BUTTON.INFO_POSTER:

			if(InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				AGMapQuest qq = UserWork.MapQuests[ this.m_qids[ this.m_current_view ] ];

				int val = DATA.GetWantedLvFuel(qq.id);
					
				this.m_dialog = new CUiMessageWindow();
				this.m_dialog.initialize(0, 1, LAYER.DIALOG);
				this.m_dialog.set_text("消費燃料は『" + val + "』です。\r\nこのマップに挑戦しますか？");

				// Saving TOP here lets a cancel in mode_dialog_01 return to browsing.
				this.m_dialog_temp = this.m_step;

				this.m_step = (int)eMODE.DIALOG_01;
			}
			break;
		}

		//フリック処理.
		InputManager.FLICK_INPUT flick = InputManager.GetFlick();

		//フリック左はポスター入れ替え（おそらく）.
		if(flick == InputManager.FLICK_INPUT.RIGHT)
		{
			// Flicks change the index without a bound. set_next_poster_pv clamps it, and it runs
			// before set_necessity_arrow so the arrows see the clamped value.
			SoundManager.RawPlaySE(SPKG_L.SE_IE_VOICE_001);
			--this.m_current_view;
			this.set_next_poster_pv(false);
			this.set_necessity_arrow();

			this.set_necessity_render_queue();
		}

		if(flick == InputManager.FLICK_INPUT.LEFT)
		{
			SoundManager.RawPlaySE(SPKG_L.SE_IE_VOICE_001);
			++this.m_current_view;
			this.set_next_poster_pv(false);
			this.set_necessity_arrow();

			this.set_necessity_render_queue();
		}

		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// The owner sees this through is_return.
			this.m_step = (int)eMODE.RETURN;
		}
	}

	/// <summary>
	/// モード：ポスター退場.
	/// </summary>
	private void mode_outposter_01()
	{
		if(this.is_drop()==true)
		{
			// The drop target X is the header's POS dummy position, read once after the other
			// posters are parked.
			this.m_poster_drop_target = this.m_ui_top.get_info_poster_pos().x;
			this.m_step = (int)eMODE.OUT_POSTER_02;
		}
	}

	/// <summary>
	/// モード：ポスター退場.
	/// </summary>
	private void mode_outposter_02()
	{
		bool is_end = false;

		//移動計算.
		float move_target = this.m_poster[this.m_current_view].get_pos_x();

		// The selected poster moves 20 units per frame toward the target and snaps once within 20;
		// e.g. from 0 toward 130 it goes 20, 40 … 120, then 130.
		float move_speed = 20.0f;
		float move_target_axis = this.m_poster_drop_target - move_target;

		if(System.Math.Abs(move_target_axis) < 20.0f)
		{
			is_end = true;
			move_target = this.m_poster_drop_target;
		}
		else if(move_target_axis>0)
		{
			move_target += move_speed;
		}
		else
		{
			move_target -= move_speed;
		}

		this.m_poster[this.m_current_view].set_pos(move_target, 0.0f);

		if(is_end)
		{
			//インフォレスト発生.
			this.m_info = new CUiGarageWantedInfoList();

			this.m_info.initialize();

			int idx = this.m_qids[ this.m_current_view ] ;
			// set_quest_number follows initialize; the list reads the index only when it builds a
			// page.
			this.m_info.set_quest_number(idx);

			this.m_step = (int)eMODE.INFO;
		}
	}

	/// <summary>
	/// モード：詳細情報.
	/// </summary>
	private void mode_info()
	{
		// get_select_id is -1 outside the drop list, and m_info_checker holds the last handled
		// row, so the lookups below run once per cursor change.
		int temp = this.m_info.get_select_id();

		if(temp >= 0)
		{
			if(temp != this.m_info_checker)
			{
				this.m_info_checker = temp;
				int id = this.m_info.get_select_item_id(temp);
			
				if(id >= 0)
				{
					GDCItemData item_data = new GDCItemData(id);
					// Equipment info is shown only for items that are neither SM_DOUGU nor CHARA;
					// it is hidden for those and for rows without an id.
					if(item_data.IsSM_DOUGU() || item_data.IsCHARA())
					{
						this.m_is_info_mode = false;
						this.m_kuruma_info.info_visible(false);
					}
					else
					{
						this.m_kuruma_info.set_parts_info_item_id(id);
						this.m_is_info_mode = true;
						this.m_kuruma_info.info_visible(true);
					}
				}
				else
				{
					this.m_is_info_mode = false;
					this.m_kuruma_info.info_visible(false);
				}
			}
		}

		//ドロップ以外でクルマ装備情報をオンのままだった場合はオフに（強制）.
		if(!this.m_info.is_open_drop_list())
		{
			// After a switch to the summary tab, equipment info is hidden and m_info_checker
			// reset, so the same row is handled again on return to the drop list.
			if(this.m_is_info_mode)
			{
				this.m_kuruma_info.info_visible(false);
				this.m_is_info_mode = false;
				this.m_info_checker = -1;
			}
		}

		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

			// Leaving the detail list releases it, brings the header back to 0 and lets INFO_OUT
			// move the posters to their browse positions.
			this.m_info.release();
			this.m_info = null;
			
			this.m_ui_top.start_in();
			this.m_ui_top.scroll_target_pos = 0.0f;
			this.m_kuruma_info.info_visible(false);

			this.m_is_info_mode = false;
			this.m_info_checker = -1;

			this.m_step = (int)eMODE.INFO_OUT;

			return;
		}

		switch(InputManager.GetTouchBtnId(false))
		{
		case (int)eRIST_BUTTON.SLIDE_BTN:
			if(InputManager.IsRelease())
			{	
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				AGMapQuest qq = UserWork.MapQuests[ this.m_qids[ this.m_current_view ] ];

				int val = DATA.GetWantedLvFuel(qq.id);

				this.m_dialog = new CUiMessageWindow();
				this.m_dialog.initialize(0, 1, LAYER.DIALOG);
				this.m_dialog.set_text("消費燃料は『" + val + "』です。\r\nこのマップに挑戦しますか？");

				// The saved step, INFO, is where a cancel in mode_dialog_02 returns.
				this.m_dialog_temp = this.m_step;

				this.m_step = (int)eMODE.DIALOG_02;
			}
			break;

		case (int)eRIST_BUTTON.INFO:
			if(InputManager.IsRelease())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_kuruma_info.kaisetu_viible_switch();
			}

			break;
		}
	}

	/// <summary>
	/// モード：詳細情報排出.
	/// </summary>
	private void mode_infoout()
	{
		if(this.is_info_out())
		{	
			if(this.m_poster.Length > 0)
			{
				// set_pos_all places poster i at cursor + i * 400, so poster 0's X resyncs
				// m_cuesor_current before mode_top eases again.
				this.m_cuesor_current = this.m_poster[0].get_pos_x();
			}

			this.m_step = (int)eMODE.TOP;
		}
	}

	/// <summary>
	/// モード：ダイアログ01.
	/// </summary>
	private void mode_dialog_01()
	{
		if(this.m_dialog.is_end())
		{
			if(this.m_dialog.get_press_button() == (int)(BTN_ID.GENE03))
			{
				this.m_dialog.release();
				this.m_dialog = null;

				// 0 is eMODE.TOP, where a failed start returns.
				this.m_dialog_temp = 0;

				this.m_step = (int)eMODE.WAIT_API;

				//バトルマップ参加.
				this.m_coroutine = this.api_map_start_rec();
				GL.StartCoroutine(this.m_coroutine);
			}
			else if(this.m_dialog.get_press_button() == (int)(BTN_ID.GENE02))
			{
				this.m_dialog.release();
				this.m_dialog = null;

				this.m_step = this.m_dialog_temp;
			}
		}
	}

	/// <summary>
	/// モード：ダイアログ02.
	/// </summary>
	private void mode_dialog_02()
	{
		if(this.m_dialog.is_end())
		{
			if(this.m_dialog.get_press_button() == (int)(BTN_ID.GENE03))
			{
				this.m_dialog.release();
				this.m_dialog = null;

				// A failed start returns to the detail list.
				this.m_dialog_temp = (int)eMODE.INFO;

				this.m_step = (int)eMODE.WAIT_API;

				//バトルマップ参加.
				this.m_coroutine = this.api_map_start_rec();
				GL.StartCoroutine(this.m_coroutine);
			}
			else if(this.m_dialog.get_press_button() == (int)(BTN_ID.GENE02))
			{
				this.m_dialog.release();
				this.m_dialog = null;

				this.m_step = this.m_dialog_temp;
			}
		}
	}

	/// <summary>
	/// ポスターが全部揃うかどうか.
	/// ゴリゴリ位置修正しながら（超スゴイ特殊訳ありｗ）.
	/// </summary>
	private bool is_drop()
	{
		bool is_drop_end = true;

		for(int i = 0; i < this.ms_MAX; i++)
		{
			if(this.m_current_view == i)
			{
				continue;
			}

			// Non-selected posters park in a row ending at -800: with ms_MAX 4, poster 3 goes to
			// -800, poster 2 to -1200 and poster 0 to -2000. Each frame closes 20% of the gap and
			// snaps within 10; the result is true only once every poster has arrived.
			float idx_pos = -800.0f - ((this.ms_MAX - i - 1) * 400.0f);
			float cur = this.m_poster[i].get_pos_x();

			if(cur != idx_pos)
			{
				float v1 = idx_pos - cur;
				cur = cur + v1 * 0.2f;
				
				//誤差チェック.
				if(System.Math.Abs(v1) < 10.0f)
				{
					cur = idx_pos;
				}
				else
				{
					is_drop_end=false;
				}

				this.m_poster[i].set_pos(cur, 0.0f);
			}
		}

		return is_drop_end;
	}

	/// <summary>
	/// ポスターが元に戻るかどうか.
	/// </summary>
	private bool is_info_out()
	{
		bool is_end = true;

		for(int i = 0; i < this.ms_MAX; ++i)
		{
			// Poster i returns to its browse position, current view * -400 + i * 400, easing 20%
			// per frame and snapping within 1 unit.
			float idx_pos = this.m_current_view * -400.0f + i * 400.0f;
			float cur = this.m_poster[i].get_pos_x();

			if(cur != idx_pos)
			{
				float v1 = idx_pos - cur;
				cur = cur + v1 * 0.2f;
				
				if(System.Math.Abs(v1) < 1.0f)
				{
					cur = idx_pos;
				}
				else
				{
					is_end = false;
				}
				
				this.m_poster[i].set_pos(cur, 0.0f);
			}
		}

		return is_end;
	}

	//*************************************************************************
	//他.
	//*************************************************************************
	private void set_next_poster_pv(bool is_no_move = false)
	{
		// Clamps the index for buttons and flicks, then gives every poster the same offset and a
		// target of 0. On-screen positions come from set_pos_all and the easing in mode_top.
		this.m_current_view = Mathf.Clamp(this.m_current_view, 0, (this.ms_MAX - 1));

		for(int i = 0; i < this.ms_MAX; i++)
		{
			this.m_poster[i].set_cursor_pos_scroll(this.m_current_view * -400.0f);
			this.m_poster[i].set_prefab_pos(0, is_no_move);
		}
	}

	private void set_necessity_render_queue()
	{
		for(int i = 0; i < this.ms_MAX; i++)
		{
			if(this.m_current_view == i)
			{
				// The selected poster gets z -200 and the rest -25, separating it from the others
				// in draw order.
				this.m_poster[i].set_pos_z(-200.0f);
			}
			else
			{
				this.m_poster[i].set_pos_z(-25.0f);
			}
		}
	}

	private void set_necessity_arrow()
	{
		// The left arrow is hidden at the first poster and the right arrow at the last; with a
		// single poster both are hidden.
		if(this.m_current_view == 0)
		{
			this.m_ui_top.set_enable_left_arrow(false);
		}
		else
		{
			this.m_ui_top.set_enable_left_arrow(true);
		}

		if((this.ms_MAX - 1) == this.m_current_view)
		{
			this.m_ui_top.set_enable_right_arrow(false);
		}
		else
		{
			this.m_ui_top.set_enable_right_arrow(true);
		}
	}

	/// <summary>
	/// API.
	/// </summary>
	private System.Collections.IEnumerator api_map_start_rec()
	{
		AGMapQuest qq = UserWork.MapQuests[this.m_qids[this.m_current_view]];

		// The quest id goes to GL.m_map before the call, and every retry sends the same id.
		GL.m_map.m_quest_id = qq.id;
			
		while(true)
		{
			AGAPI.Context<AGMapStart> ctx = AGAPI.Map.Start( GL.m_map.m_quest_id, UserWork.CurrentTeamId );

			yield return GL.StartCoroutine(  ctx.WaitForAPI() );
			// Stops without touching m_step once the screen has reached RELEASE.
			if( this.is_end() )
			{
				yield break;
			}

			if( ctx.result != 0 )
			{
				//６０１７：燃料不足につき回復から移動.
				if(ctx.code == 6017)
				{
					yield return GL.StartCoroutine( CUiMessageWindow.ShowDialog( ctx.GetErrorMessage(), BTN.OK_CANCEL ));

					if(CUiMessageWindow.last_press_button == BTN_ID.GENE03)
					{
						//燃料補充中は非表示にしておく.
						this.m_ui_top.set_visible(false);
						if(this.m_info != null)
						{
							this.m_info.set_visible(false);
						}
						this.m_kuruma_info.info_visible(false);
						this.m_info_checker = -1;

						foreach(CUiGarageWantedPoster cuiArea in this.m_poster)
						{
							cuiArea.set_visible(false);
						}

						this.m_fuel = new CUiGarageShopFuel();
						this.m_fuel.initialize_short(LAYER.UI);

						// The fuel UI is updated after each yielded frame until it ends or the
						// screen does.
						while(!this.is_end() && !this.m_fuel.is_end())
						{
							yield return null;
							this.m_fuel.update();
						}

						bool is_refueled = this.m_fuel.is_refueled();

						this.m_fuel.release();
						this.m_fuel = null;

						if(this.is_end())
						{
							yield break;
						}
						else
						{
							this.m_ui_top.set_visible(true);
							if(this.m_info != null)
							{
								this.m_info.set_visible(true);
							}
							foreach(CUiGarageWantedPoster cuiArea in this.m_poster)
							{
								cuiArea.set_visible(true);
							}

							// Waits one frame after showing the screen again. It then retries the
							// call if fuel was added, or returns to the saved step if not.
							yield return null;

							if(is_refueled)
							{
								continue;
							}
							else
							{
								this.m_step = this.m_dialog_temp;
								yield break;
							}
						}
					}
					else
					{
						this.m_step = this.m_dialog_temp;
						yield break;
					}
				}
				//指名手配は同時参加できない.
				else if(ctx.code == 4046)
				{
					// Returns to the saved step without a message.
					this.m_step = this.m_dialog_temp;
					yield break;
				}
				else
				{
					Debug.LogError("マップ探索開始エラー");
			
					// Any other error switches to the Menu scene and keeps the coroutine waiting
					// forever.
					UT.ChangeScene("Menu");

					while(true)
					{
						yield return 0;
					}
				}
			}
			else
			{
				break;
			}
		}

		// Reached only after a successful call; is_end now returns true.
		this.m_step = (int)eMODE.RELEASE;
	}

	/// <summary>
	/// 表示位置反映.
	/// </summary>
	private void set_pos_all(float pos_x)
	{
		// Called from initialize after the header exists; null poster slots are skipped.
		if(this.m_ui_top == null)
		{
			return;
		}
		
		for(int i = 0; i < this.m_poster.Length; ++i)
		{
			if(this.m_poster[i] == null)
			{
				continue;
			}

			// Neighbouring posters sit 400 units apart.
			this.m_poster[i].set_pos(pos_x + i * 400.0f, 0.0f);
		}
	}

	//処理終了.
	public bool is_end()
	{
		if(this.m_step == (int)eMODE.RELEASE)
		{
			return true;
		}

		return false;
	}

	//外部からの処理終了要求.
	public bool is_return()
	{
		if(this.m_step==(int)eMODE.RETURN)
		{
			return true;
		}

		return false;
	}
}
