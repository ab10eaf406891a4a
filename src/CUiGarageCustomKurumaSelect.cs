/*
 * Coordinates the tank-selection screen for conversions. It builds the L panel (tank model and
 * stats), the R panel (parts list and OK button), a CUiGarageKurumaEquipD and a
 * CUiGarageKurumaEquipInfo, then runs them through a small mode machine in update. Mode 0 waits
 * until L, R and the info panel report created, then sets the conversion state and the OK button.
 * Mode 1 reacts to list changes, buttons and flicks. Mode 2 is reached on return and makes is_end
 * true. The selected tank is a position in UserWork.GetTankList order, moved by
 * get_next_tank_number and get_prev_tank_number, which skip tanks without a first part.
 */
using System.Linq;
using valnetor;

public class CUiGarageCustomKurumaSelect
{
    // タッチID
    public enum eKURUMA_BTN
    {
        SET_KURUMA = 68,    // 決定
    }

    /// <summary>
    /// These values are what m_mode holds. update, mode_normal and is_end compare against raw 0, 1
    /// and 2, so the order must not change.
    /// </summary>
    enum eMODE
    {
        INIT = 0,
        NORMAL,
        RELEASE,
    }

    private CUiGarageCustomKurumaSelectL m_left;
    private CUiGarageCustomKurumaSelectR m_right;
    private CUiGarageKurumaEquipD m_equip_base;
    private CUiGarageKurumaEquipInfo m_equip_parts_info;

    /// <summary>
    /// Position in UserWork.GetTankList order, or -1 when no listed tank has a first part.
    /// </summary>
    private int m_select_tank_number;

    /// <summary>
    /// Holds an eKAIZOU_TYPE as int. Only DOUBLE_ENGINE and DOUBLE_UNIT produce a state label and
    /// an OK-button decision.
    /// </summary>
    private int m_type;

    private int m_mode;

    enum eKAIZOU_TYPE
    {
        DOUBLE_ENGINE = 0,
        DOUBLE_UNIT,
        CHANGE_NAME,
    }

    public CUiGarageCustomKurumaSelect()
	{
	}

    public int select_tank_no { get { return m_select_tank_number; } } 

    public void initialize(bool kaizou_state_visible = false)
    {
        // On a fresh object the field is 0, so this picks the first tank from the start of the
        // list that has a first part. On reuse the search starts from the previous position.
        m_select_tank_number = get_next_tank_number(m_select_tank_number);
        m_type = (int) eKAIZOU_TYPE.CHANGE_NAME;

        m_left = new CUiGarageCustomKurumaSelectL();
        m_left.initialize( kaizou_state_visible );
        // Overrides the flag that L's own initialize set to true. set_type_double_engine and
        // set_type_double_unit turn it back on, and all set_type_* calls must follow initialize
        // because they use m_left.
        m_left.set_init_kaizou_state_visible(false);
        m_left.set_kuruma( m_select_tank_number, 0 );

        m_right = new CUiGarageCustomKurumaSelectR();
        m_right.initialize();
        m_right.set_tank( m_select_tank_number );
        // Scroll buttons are switched off before any list is built; R applies this setting each
        // time change_scroll rebuilds the list.
        m_right.set_enable_scroll_button(false);

		m_equip_base = new CUiGarageKurumaEquipD();
		m_equip_base.initialize();
		m_equip_base.set_kuruma_status( m_select_tank_number );

		m_equip_parts_info = new CUiGarageKurumaEquipInfo();
		m_equip_parts_info.initialize( LAYER.USER_2 );

        // Starts in mode 0 so that the first updates wait for creation.
        m_mode = 0;
    }

	public void release()
	{
        if( m_left != null )
        {
            m_left.release();
            m_left = null;
        }
        if (m_right != null)
        {
            m_right.release();
            m_right = null;
        }
		if (m_equip_base != null)
		{
			m_equip_base.release();
			m_equip_base = null;
		}
		if (m_equip_parts_info != null)
		{
			m_equip_parts_info.release();
			m_equip_parts_info = null;
		}
	}

	public void update()
	{
        switch( m_mode )
        {
        case 0:
            mode_init();
            break;
        case 1:
            mode_normal();
            break;
        }
	}

    private void mode_init()
    {
        // m_equip_base is not part of this wait. Until these three are created, the mode stays 0
        // and nothing else in update runs.
        if( m_left.is_create() && m_right.is_create()  && m_equip_parts_info.is_create()  )
        {
            GDTank tank = new GDTank( m_select_tank_number );
            _ST_ITEM uitem = tank.soubi_parts[0];
            GDCItemData citem = new GDCItemData( (int)uitem.no );

            // There are three outcomes for each double type. A flag of 1 on the first part means
            // the conversion is already done (OK off). Otherwise a non-zero D_engine_f or
            // D_cunit_f on the chassis data means it is possible (OK on). Otherwise it is
            // impossible (OK off). The same block is repeated after a slide in mode_normal, and
            // the two copies must stay in step.
            if (m_type == (int)eKAIZOU_TYPE.DOUBLE_ENGINE)
            {
                if (uitem.EngineFlag == 1)
                {
                    m_left.kaizou_state_double_engine_end();
                    m_right.set_enable_btn_ok(false);
                }
                else if (citem.GetST_SYASI().D_engine_f != 0)
                {
                    m_left.kaizou_state_double_engine_ok();
                    m_right.set_enable_btn_ok(true);
                }
                else
                {
                    m_left.kaizou_state_double_engine_ng();
                    m_right.set_enable_btn_ok(false);
                }
            }
            else if (m_type == (int)eKAIZOU_TYPE.DOUBLE_UNIT)
            {
                if (uitem.CUnitFlag == 1)
                {
                    m_left.kaizou_state_double_unit_end();
                    m_right.set_enable_btn_ok(false);
                }
                else if( citem.GetST_SYASI().D_cunit_f != 0 )
                {
                    m_left.kaizou_state_double_unit_ok();
                    m_right.set_enable_btn_ok(true);
                }
                else
                {
                    m_left.kaizou_state_double_unit_ng();
                    m_right.set_enable_btn_ok( false );
                }
            }
            else
            {
                // Change-name mode clears the stored flag for L instead of hiding the label
                // immediately.
                m_left.set_init_kaizou_state_visible( false );
            }

            m_mode = 1;
        }
    }

    private void mode_normal()
    {
        bool slide = false;
        // is_scroll_update clears R's flag as it returns, so this branch runs once per list
        // change. The early return skips button, flick and return handling for that frame.
        if( m_right.is_scroll_update() )
        {
            int sub_id = get_select_parts_serial();
            int parts = m_right.get_select_parts();


			// sub_id is the serial in the tank's chosen slot; parts is the slot number taken from
			// the list button.
			m_equip_parts_info.set_parts_info_serial( sub_id );

			// 詳細表示中は戻るを無効
			m_left.set_enable_touch( !m_equip_parts_info.is_info_visible() );

			m_left.set_kani_setumei( sub_id );
			m_left.set_status_type_equip( parts, get_select_syasi_serial() );
			return;
        }
        else
        {
            if( InputManager.IsRelease(true) )
            {
                BTN_ID id = (BTN_ID)InputManager.GetTouchBtnId(false);
                switch( id )
                {
                case BTN_ID.KURUMA01:   // 次
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
                    // Pre-increments, then searches forward with wrap-around. E.g. with three
                    // tanks at position 2, the search starts at 3, wraps to 0 and returns the
                    // first position that holds a first part.
                    m_select_tank_number = get_next_tank_number( ++m_select_tank_number );

                    // Direction 1 makes L move the old model toward -800 and bring the new one in
                    // from +800; direction 2 is the mirror.
                    m_left.set_kuruma( m_select_tank_number, 1 );
                    m_right.change_scroll( m_select_tank_number );
					m_equip_base.set_kuruma_status( m_select_tank_number );

                    slide = true;
                    break;
                case BTN_ID.KURUMA02:   // 前
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
                    // Pre-decrements, then searches backward, wrapping -1 to the last position.
                    m_select_tank_number = get_prev_tank_number( --m_select_tank_number );

                    m_left.set_kuruma( m_select_tank_number, 2 );
                    m_right.change_scroll( m_select_tank_number );
					m_equip_base.set_kuruma_status( m_select_tank_number );

                    slide = true;
                    break;
				case BTN_ID.KURUMA03:   // 押したら詳細開く
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

					// Opening the detail also blocks L's touch, which stops drags on the model.
					// The flick check below also requires the detail to be closed.
					m_equip_parts_info.info_visible( true );
					m_equip_parts_info.set_parts_info_serial( get_select_parts_serial() );

					// 詳細表示中は戻るを無効
					m_left.set_enable_touch( !m_equip_parts_info.is_info_visible() );
					break;

				case BTN_ID.KURUMA29:   // 詳細閉じる
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					m_equip_parts_info.info_visible( false );

					// 詳細表示中は戻るを無効
					m_left.set_enable_touch( true );
					break;
				case BTN_ID.KURUMA28:	// 解説切り替え
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					m_equip_parts_info.kaisetu_viible_switch();
					break;
				}
            }

            InputManager.FLICK_INPUT flick = InputManager.FLICK_INPUT.NONE;
            // A flick counts only while the full tank view and the detail are both closed and the
            // slide began inside L's tank rectangle; otherwise flick stays NONE.
            if (
                !m_left.is_full_tank_open() &&
                !m_equip_parts_info.is_info_visible()
                )
            {
                if (CUiGarageCustomKurumaSelectL.TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
                {
                    flick = InputManager.GetFlick();
                }
            }


            // A right flick moves to the previous tank and a left flick to the next, using slide
            // directions 2 and 1 respectively.
            if( flick == InputManager.FLICK_INPUT.RIGHT )
            {
                SoundManager.RawPlaySE((SPKG_L)224);
                m_select_tank_number = get_prev_tank_number( --m_select_tank_number );

                m_left.set_kuruma( m_select_tank_number, 2 );
                m_right.change_scroll( m_select_tank_number );
				m_equip_base.set_kuruma_status( m_select_tank_number );
                slide = true;
            }

            if( flick == InputManager.FLICK_INPUT.LEFT )
            {
                SoundManager.RawPlaySE((SPKG_L)224);
                m_select_tank_number = get_next_tank_number( ++m_select_tank_number );

                m_left.set_kuruma( m_select_tank_number, 1 );
                m_right.change_scroll( m_select_tank_number );
				m_equip_base.set_kuruma_status( m_select_tank_number );
                slide = true;
            }
        }

        // After any tank change the conversion state is worked out again for the new tank.
        if( slide )
        {
            GDTank tank = new GDTank( m_select_tank_number );
            _ST_ITEM uitem = tank.soubi_parts[0];
            GDCItemData citem = new GDCItemData( (int)uitem.no );

            if (m_type == (int)eKAIZOU_TYPE.DOUBLE_ENGINE)
            {
                if (uitem.EngineFlag == 1)
                {
                    m_left.kaizou_state_double_engine_end();
                    m_right.set_enable_btn_ok(false);
                }
                else if (citem.GetST_SYASI().D_engine_f != 0)
                {
                    m_left.kaizou_state_double_engine_ok();
                    m_right.set_enable_btn_ok(true);
                }
                else
                {
                    m_left.kaizou_state_double_engine_ng();
                    m_right.set_enable_btn_ok(false);
                }
            }
            else if (m_type == (int)eKAIZOU_TYPE.DOUBLE_UNIT)
            {
                if (uitem.CUnitFlag == 1)
                {
                    m_left.kaizou_state_double_unit_end();
                    m_right.set_enable_btn_ok(false);
                }
                else if (citem.GetST_SYASI().D_cunit_f != 0)
                {
                    m_left.kaizou_state_double_unit_ok();
                    m_right.set_enable_btn_ok(true);
                }
                else
                {
                    m_left.kaizou_state_double_unit_ng();
                    m_right.set_enable_btn_ok(false);
                }
            }
        }

        // Return leads straight to mode 2, after which is_end reports true.
        if (CUiGarage.is_press_return() )
        {
            m_mode = 2;
        }
    }

    public bool is_end()
    {
        if( m_mode == 2 )
        {
            return true;
        }
        return false;
    }
 
    public void set_type_double_engine()
    {
        m_type = (int) eKAIZOU_TYPE.DOUBLE_ENGINE;
        m_left.set_init_kaizou_state_visible( true );
    }
    public void set_type_double_unit()
    {
        m_type = (int) eKAIZOU_TYPE.DOUBLE_UNIT;
        m_left.set_init_kaizou_state_visible( true );
    }
    public void set_type_change_name()
    {
        m_type = (int)eKAIZOU_TYPE.CHANGE_NAME;
        m_left.set_init_kaizou_state_visible(false);
    }

    public void set_kuruma( int item_no )
    {
        m_select_tank_number = item_no;
        // Outside mode 1 only the number is stored. L and R are not told, and mode_init does not
        // pass it to them either.
        if (m_mode == 1)
        {
            m_left.set_kuruma(item_no, 0);
            m_right.change_scroll(item_no);
        }
    }

    /// <summary>
    /// Walks at most ids.Length positions forward from select_tank_num, wrapping past the end to 0.
    /// It returns the first position whose tank has a non-zero first part, or -1 when none does or
    /// the list is empty. Example: with four tanks, start 3 and tank 3 empty, tmp_id becomes 4,
    /// wraps to 0, and 0 is returned if that tank has a part.
    /// </summary>
    public static int get_next_tank_number( int select_tank_num )
    {
        int[] ids = UserWork.GetTankList().ToArray();

        int tmp_id = select_tank_num;

        int roop_count = 0;
        int tank_index = -1;
        while( roop_count < ids.Length )
        {
            if( tmp_id >= ids.Length )
            {
                tmp_id = 0;
            }
            GDTank tank = new GDTank( ids[tmp_id] );
            if (tank.soubi_parts[0].no != 0)
            {
                tank_index = tmp_id;
                break;
            }
            tmp_id++;
            roop_count++;
        }

        return tank_index;
    }

    /// <summary>
    /// Mirror of get_next_tank_number: it steps backward, wrapping below 0 to ids.Length - 1, and
    /// returns -1 when no tank qualifies.
    /// </summary>
    public static int get_prev_tank_number( int select_tank_num )
    {
        int[] ids = UserWork.GetTankList().ToArray();
		int tmp_id = select_tank_num;

        int roop_count = 0;
        int tank_index = -1;
        while (roop_count < ids.Length)
        {
            if( tmp_id < 0 )
            {
                tmp_id = ids.Length - 1;
            }
            GDTank tank = new GDTank( ids[tmp_id] );
            if (tank.soubi_parts[0].no != 0)
            {
                tank_index = tmp_id;
                break;
            }
            tmp_id--;
            roop_count++;
        }

        return tank_index;
    }

    public int get_select_tank_number()
    {
        return m_select_tank_number;
    }

    /// <summary>
    /// Serial in the tank's first equipment slot; mode_normal passes it to L together with the slot
    /// number for the status display.
    /// </summary>
    public int get_select_syasi_serial()
    {
        GDTank tank = new GDTank( m_select_tank_number );
        return tank.gd_tank.soubi[0];
    }

    /// <summary>
    /// Returns 0 when no tank is selected or UserWork has no tank at that number. Otherwise it
    /// returns the serial in the slot chosen in R, which falls back to slot 0 when R has no
    /// selection.
    /// </summary>
    public int get_select_parts_serial()
    {
        if( m_select_tank_number < 0 )
        {
            return 0;
        }
        _STANK utank = UserWork.GetTank( m_select_tank_number );
        if (utank == null)
        {
            return 0;
        }

        return utank.soubi[m_right.get_select_parts()];
    }

    public void set_enable_btn_ok( bool f )
    {
        m_right.set_enable_btn_ok( f );
    }

    /// <summary>
    /// Ignored until L is created; a recorded model stays loaded when L releases its files.
    /// </summary>
    public void set_tank_not_rerease_model( int id )
    {
        if (!m_left.is_create())
        {
            return;
        }
        m_left.set_tank_not_rerease_model( id );
    }
}
