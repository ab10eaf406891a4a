/*
 * Drives the left panel of the sale screen, showing either a part view or a character view for the
 * focused item, plus an info panel and a character skill-detail view. initialize() builds both
 * views and picks which one the first item uses. update() then sets up and hides the unused view
 * once it has been created, and closes the skill detail on a touch. set_status() switches views as
 * the focus moves, while the sale screen drives the info panel and touch state through the other
 * public methods.
 */
using UnityEngine;

/// <summary>
/// ガレージガチャ売却画面　売却するパーツ、キャラクター情報
/// </summary>
public class CUiGarageGachaSellL
{
	// クラスへの参照------
	private CUiGarageWareHousePartsListL		p_garage_parts_l	= null;	// パーツ
	private CUiGarageCharaTopL					p_garage_chara_l	= null;	// キャラ
	private CUiGarageKurumaEquipInfo			p_car_info			= null;	// 車情報
	private CUiGarageCharaTopSkill				p_skill_detail		= null;	// キャラクタースキル

	// フラグ
	private bool								m_is_chara			= false;// スロット１の状態。true:キャラ false:パーツ
	
	/// <summary>
	/// Set once the idle view has been set up in update; until then update keeps polling is_create.
	/// </summary>
	private bool								m_anim_flag			= false;

	/// <summary>
	/// Remembered so that set_status shows the info panel for parts and hides it for characters
	/// while it is open.
	/// </summary>
	private bool								m_info_mode			= false;// 情報表示モード

	/// <summary>
	/// Set by the touch that closes the skill detail; the release that follows finishes the close.
	/// </summary>
	private bool								m_ui_tap_pressed	= false;// 判定一回
	
	// 遷移
	private int									skill_detail_call	= -1;	// キャラクタースキル詳細リクエスト

	// 初期化
	public void initialize( int gacha_parts_id )
	{
		// 売却できないキャラクタとパーツが返ってくるので、要注意！
		_ST_ITEM item = UserWork.GetParts( gacha_parts_id );
		GDCItemData item_data = new GDCItemData(item.no);

		p_garage_parts_l = new CUiGarageWareHousePartsListL();
		p_garage_chara_l = new CUiGarageCharaTopL();
		// Only the view matching the first item gets its id; the other is initialized with -1.
		if(item_data.IsCHARA())
		{
			p_garage_parts_l.initialize(-1);
			p_garage_chara_l.initialize(gacha_parts_id,true);
			m_is_chara = true;
		}
		else
		{
			m_is_chara = false;
			p_garage_parts_l.initialize(gacha_parts_id);
			p_garage_chara_l.initialize(-1,true);
		}

		// レイヤー設定
		// キャラクター
		p_garage_chara_l.set_layer_and_depth_chara_full(LAYER.USER_7,11);
		// パーツ
		p_garage_parts_l.set_parts_camera_layer_depth(LAYER.USER_4,5);	// レイヤーとデプスをここで設定

		// スキル詳細
		p_skill_detail = new CUiGarageCharaTopSkill();
		p_skill_detail.initialize();
		p_skill_detail.set_visible(false);

		// パーツ情報
		p_car_info = new CUiGarageKurumaEquipInfo();
		p_car_info.initialize_warehouse(LAYER.USER_6);

		m_anim_flag = false;
		
		m_info_mode			= false;// 情報表示モード
	}

	// 解放
	public void release()
	{
		if( p_garage_chara_l != null )
		{
			p_garage_chara_l.release();
			p_garage_chara_l = null;
		}
		if( p_garage_parts_l != null )
		{
			p_garage_parts_l.release();
			p_garage_parts_l = null;
		}
		if( p_skill_detail != null )
		{
			p_skill_detail.release();
			p_skill_detail = null;
		}
		if( p_car_info != null )
		{
			p_car_info.release();
			p_car_info = null;
		}

	}

	// 更新
	public void update()
	{
		// 売却する画像のアニメーション
		if( m_anim_flag == false )
		{
			// For a character the part view is idle, and for a part the character view is idle;
			// that view is set up and hidden so set_status can switch to it later.
			if( m_is_chara )
			{
				if( p_garage_parts_l.is_create() )
				{
					p_garage_parts_l.set_anim_clip("002");
					p_garage_parts_l.set_mode(6);
					p_garage_parts_l.set_visible_text_all(true);
					p_garage_parts_l.set_visible(false);
					p_garage_parts_l.set_enable_touch(false);
					m_anim_flag = true;
				}
			}
			else
			{
				if( p_garage_chara_l.is_create() )
				{
					p_garage_chara_l.set_anim_clip("002");
					p_garage_chara_l.set_mode(6);
					p_garage_chara_l.set_visible_text_all(true);
					p_garage_chara_l.set_visible(false);
					p_garage_chara_l.set_enable_touch(false);
					m_anim_flag = true;
				}
			}
		}
		
		// A value above 0 means the skill detail is open. A touch hides it and shows the character
		// view. Once the touch is released, touch is turned back on and the request is reset to
		// -1.
		if(skill_detail_call > 0)
		{
			if(InputManager.IsTouch())
			{
				p_skill_detail.set_visible(false);
				p_garage_chara_l.set_visible(true);
				p_garage_chara_l.set_chara_skill( skill_detail_call );
				p_garage_chara_l.set_enable_touch(false);
				m_ui_tap_pressed = true;
			}
            if (InputManager.IsKeep() == false && m_ui_tap_pressed)
            {
				p_garage_chara_l.set_enable_touch(true);
				p_garage_chara_l.set_chara_skill( skill_detail_call );
				skill_detail_call = -1;
				m_ui_tap_pressed = false;
			}
		}
	}
	
	/// <summary>
	/// index is an item id, not a list position. For a character, the part view is hidden and its
	/// part released; for a part, the info panel is filled from the same id.
	/// </summary>
	public void set_status(int index)
	{
		GDCItemData item_data = new GDCItemData(UserWork.GetParts(index).no);
		
		if( item_data.IsCHARA() )
		{
			p_garage_parts_l.set_visible(false);	p_garage_parts_l.set_enable_touch(false);	p_garage_parts_l.release_parts();
			p_garage_chara_l.set_visible(true);		p_garage_chara_l.set_enable_touch(true);	p_garage_chara_l.set_chara_status(index,false);
			if( m_info_mode ) p_car_info.info_visible(false);
		}
		else
		{
			p_garage_parts_l.set_visible(true);		p_garage_parts_l.set_enable_touch(true);
			p_garage_chara_l.set_visible(false);	p_garage_chara_l.set_enable_touch(false);
			p_garage_parts_l.set_parts_data(index);
			p_car_info.set_parts_info_serial(index);
			if( m_info_mode ) p_car_info.info_visible(true);
		}
	}

	// レイヤー変更(画面の背景で生成しているので)
	public void set_layer( LAYER layer )
	{
		if(p_garage_chara_l != null)	p_garage_chara_l.set_layer(layer);
		if(p_garage_parts_l != null)	p_garage_parts_l.set_layer(layer);
		if(p_skill_detail != null)		p_skill_detail.set_layer(layer);
	}

	// タッチ状態
	public void set_enable_touch(bool en)
	{
		// Only visible views change, so the hidden view stays untouchable.
		if(p_garage_chara_l != null && p_garage_chara_l.get_visible())	p_garage_chara_l.set_enable_touch(en);
		if(p_garage_parts_l != null && p_garage_parts_l.get_visible())	p_garage_parts_l.set_enable_touch(en);
	}
	
	// 情報パネル表示
	public void info_open()
	{
		m_info_mode = true;
		p_car_info.info_visible(true);
		p_garage_parts_l.set_enable_touch(false);
	}
	// 情報パネル解除
	public void info_close()
	{
		m_info_mode = false;
		p_car_info.info_visible(false);
		p_garage_parts_l.set_enable_touch(true);
	}
	// 説明領域表示切り替え
	public void info_kaisetu_viible_switch()
	{
		p_car_info.kaisetu_viible_switch();	
	}

	// キャラクタースキル詳細要求
	public void set_skill_detail_chara( int chara_id )
	{
		// Ids of 0 or below are stored but open nothing.
		skill_detail_call = chara_id;
		if(skill_detail_call > 0)
		{
			p_skill_detail.set_visible(true);
			p_skill_detail.set_chara_skill(skill_detail_call, false);
			p_skill_detail.set_visible_text(true);
			p_garage_chara_l.set_visible(false);
			p_garage_chara_l.set_enable_touch(false);
		}
	}

}
