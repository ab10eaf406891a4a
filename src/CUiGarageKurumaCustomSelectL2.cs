/*
 * Shows the left panel for choosing a whole vehicle: its 3D model, its name, its 1-based number
 * and a full-view popup opened by tapping the model. set_tank switches vehicles either at once or
 * with a slide. In a slide, the current model moves off one side, update waits for that move to
 * finish, then builds the next vehicle on the other side and slides it to the centre. While no
 * slide is pending, swipes that start inside TANK_VIEW_RECT turn the camera. The camera eases back
 * when the swipe ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using valnetor;

class CUiGarageKurumaCustomSelectL2 : CUiPrefab
{
	/// <summary>
	/// Screen area of the tank view. It is also used to test where a swipe starts and to scale the
	/// swipe distance.
	/// </summary>
	public static readonly Rect TANK_VIEW_RECT = new Rect(12,174,550,263);
	
	private CUiTank m_tank;
	private const float TANK_Y = -160f;
	
	private int m_serial;
	/// <summary>
	/// Vehicle index to build once the slide-out finishes; −1 means no slide is pending. m_tank_dir
	/// keeps the effect value of that switch so update knows which side the new model enters from.
	/// </summary>
	private int m_next = -1;
	private int m_tank_dir;
	/// <summary>
	/// Gates both swiping and tapping; set_is_touch sets it.
	/// </summary>
	private bool is_touch;
	
	private CUiGarageKurumaTankFullUp full_up;

	public CUiGarageKurumaCustomSelectL2()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		
		m_serial = -1;
		
		// This load runs again in load(); release_after releases the tank files once.
		load_tank();
		
		is_touch = true;
		
		full_up = new CUiGarageKurumaTankFullUp();
		// Created in initialize rather than create, because set_tank passes it the vehicle index
		// even before the prefab exists.
		full_up.initialize(LAYER.USER_9, 7.0f);
	}
	
	private TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];
	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

	public override void load()
	{
		load_tank();
		CUiManager.load_file("kuruma_kaizou_slct_red");
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_slct_red");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		FindList.Set(menu_prefab, ref menu_object, new FindList[]
		{
			new FindList((int)eOBJECT_ID.WINDOW, "bg_kuruma_kihon_gousei_top"),
			new FindList((int)eOBJECT_ID.BTN_INFO, "btn_kuruma_kihon_partssyousaion"),
			new FindList((int)eOBJECT_ID.BTN_LEFT, "btn_kuruma_yazirusi_left"),
			new FindList((int)eOBJECT_ID.BTN_RIGHT, "btn_kuruma_yazirusi_right"),
			new FindList((int)eOBJECT_ID.BTN_RIGHT, "btn_kuruma_yazirusi_right")
		});
		
		m_num[(int)eNUM_ID.NUM_NUMBER] = TextureNum.Find(menu_prefab, "kurumaname_num");

		m_text[(int)eTEXT_ID.TEXT_KURUMA] = Text.Find(menu_prefab, "kuruma_kurumaname");
	}
	
	protected override void update_layer_after()
	{
		// Moves the background object alone onto UI_BACKGROUND after the base layer update.
		UT.SetLayer(menu_prefab.FindObject("bg_kuruma_kihon_gousei_top"), LAYER.UI_BACKGROUND);	
	}
	
	public override void start_in_after()
	{
		// Rebuilds the stored vehicle with no slide. The initial −1 makes set_tank return early.
		set_tank(m_serial, 0);
	}
	
	public override void release()
	{
		if (m_tank != null)
		{
			m_tank.release();
			m_tank = null;
		}
		
		base.release();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_slct_red");
		release_tank();

		if (menu_prefab != null)
		{
			menu_prefab.Delete();
		}
		
		if (full_up != null)
		{
			full_up.release();
			full_up = null;
		}
	}
	
	public override void update()
	{
		if (m_tank != null)
		{
			m_tank.update();
			
			if (m_next == -1)
			{
				// Camera turning runs only when no slide is pending, touch is allowed and the
				// popup is closed.
				if (is_touch && ! full_up.is_open())
				{
					// スワイプしているとき
					if (InputManager.IsSlide() && TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
					{
						float x = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x;
						// Scales the swipe by 1136/550. For example, a 275-pixel slide moves the
						// camera by 568, negated so the view turns against the finger.
						x = x * 1136f / TANK_VIEW_RECT.width ;
						
						m_tank.set_camera_pos(-x, 0, 0, 1);
					}
					else
					{
						m_tank.set_camera_pos(0, 0, 0, 0.2f);
					}
				}
			}
			else if (m_tank.is_end_auto_pos())
			{
				m_tank.release();
				m_tank = null;
				
				load_tank(m_next);
				
				if (m_tank != null)
				{
					m_tank.set_pos(0, (m_tank_dir == 1 ? 800 : -800), TANK_Y, 0);
					m_tank.set_auto_pos(0, 0, TANK_Y, 4, 0);
				}
				m_next = -1;
				m_tank_dir = 0;
			}
		}
		
		// 機体タップ対応2015/07/06
		if (is_touch_tank() && m_tank.is_end_auto_pos())
		{
			full_up.open();
		}
	}
	
	/**
	 * 簡易詳細UIにパラメタを設定
	 * @param	serial	パーツ
	 */
	internal void set_kani_setumei(int serial)
	{
		if (menu_prefab == null)
		{
			return;
		}
		CUiGarageKurumaEquipL.set_status_under(menu_prefab, serial);
	}
	
	public void set_status_type_equip(int type, int serial)
	{
		if (menu_prefab == null)
		{
			return;
		}
		if (!is_create())
		{
			return;
		}
		CUiGarageKurumaEquipL.set_status_type_equip(menu_prefab, type, serial);
	}

	private void load_tank(int target_index)
	{
		// A model is built only when the vehicle's first equip slot is non-zero. Otherwise m_tank
		// stays null and the view is empty.
		if (UserWork.GetTank(target_index).soubi[0] != 0)
		{
			m_tank = new CUiTank();
			m_tank.initialize(LAYER.USER_7, true, true);
			m_tank.set_camera_rect(TANK_VIEW_RECT);
			m_tank.add_tank(target_index, 0, TANK_Y, 0, 1.8f);
		}
	}
		
	/// <summary>
	/// A negative index is ignored, and before create only the index is stored. Effect 0 swaps the
	/// model at once. Effect 1 slides the current model to −800 and any other non-zero effect
	/// slides it to +800, leaving the swap to update. With no current model, the new one slides in
	/// directly.
	/// </summary>
	public void set_tank(int index, int effect)
	{
		if (index < 0)
		{
			return;
		}
				
		m_serial = index;
		
		full_up.set_tank_number(index);

		if (menu_object == null)
		{
			return;
		}
		
		// ----------
		
		if (effect == 0)
		{
			if (m_tank != null)
			{
				m_tank.release();
				m_tank = null;
			}
			load_tank(m_serial);
			
			m_tank_dir = 0;
			m_next = -1;
		}
		else if (m_tank != null)
		{
			m_tank.set_pos(0, 0, TANK_Y, 0);
			m_tank.set_auto_pos(0, effect == 1 ? -800 : 800, TANK_Y, 4, 0);
			
			m_next = m_serial;
			m_tank_dir = effect;
		}
		else
		{
			load_tank(m_serial);
			if (m_tank != null)
			{
				m_tank.set_pos(0, (effect == 1 ? 800 : -800), TANK_Y, 0);
				m_tank.set_auto_pos(0, 0, TANK_Y, 4, 0);
			}
			m_tank_dir = 0;
			m_next = -1;
		}
		m_text[(int)eTEXT_ID.TEXT_KURUMA].SetText(new GDTank(m_serial).Name);
		// The number shown is 1-based, so index 0 displays 1.
		m_num[(int)eNUM_ID.NUM_NUMBER].SetNum(m_serial + 1);
		

	}
	
	public void set_arrow_touch_enabled(bool is_enable)
	{
		menu_object[(int)eOBJECT_ID.BTN_LEFT].SetTouchEnabled(is_enable);
		menu_object[(int)eOBJECT_ID.BTN_RIGHT].SetTouchEnabled(is_enable);
	}

	public void set_enable_btn_on(bool is_enable)
	{
		if(is_enable == true)
		{
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(true);
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
		else
		{	
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_INFO].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
		}
	}
	
	enum eNUM_ID
	{
		NUM_NUMBER = 0,
		MAX,
	};
	
	enum eOBJECT_ID
	{
		WINDOW = 0,
		BTN_INFO,
		BTN_LEFT,
		BTN_RIGHT,
		MAX,
	};
	
	enum eTEXT_ID
	{
		TEXT_KURUMA = 0,
		MAX,
	};
	
	void load_tank()
	{
		IEnumerable<int> serial_list = UserWork.GetTankList();
		foreach (var serial in serial_list)
		{
            CUiManager.load_file_tank(serial);
		}
	}
	
	void release_tank()
	{
		IEnumerable<int> serial_list = UserWork.GetTankList();
		foreach (var serial in serial_list)
		{
			CUiManager.release_file_tank(serial);
		}
	}
	
	/// <summary>
	/// Returns true only when touch is allowed, a model exists, a release happened this frame and
	/// it hit a tank, meaning get_touch_tank_index is zero or above.
	/// </summary>
	public bool is_touch_tank()
	{
		if (! is_touch)
		{
			return false;
		}
		if (m_tank == null)
		{
			return false;
		}
	
		if (!InputManager.IsRelease (true)) {
			return false;
		}
		
		if (m_tank.get_touch_tank_index () < 0) 
		{
			return false;
		}
		return true;
	}
	
	/**
	 * FullUpの状態通知
	 */
	public bool is_full_tank_open()
	{
		if (full_up == null)
		{
			return false;
		}
		
		return full_up.is_open();
	}
	
	// ----------
	
	public void set_is_touch(bool _is_touch)
	{
		is_touch = _is_touch;
	}
}
