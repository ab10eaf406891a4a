/*
 * Presents the chosen tank: its 3D model in a camera rectangle, its name, its number, its weight
 * and the first part's para3[0], plus an optional double-conversion state label. set_kuruma
 * updates the texts and either rebuilds the model at once or starts a slide-out. update then
 * finishes the slide by building the new model and sliding it in; when idle, it lets a drag inside
 * TANK_VIEW_RECT pan the camera and a tap open the full tank view. load brings in the model of
 * every listed tank, and release_after frees them again, except models recorded by
 * set_tank_not_rerease_model.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using valnetor;

public class CUiGarageCustomKurumaSelectL : CUiPrefab
{
    enum eNUM_ID
    {
        NUM_NUMBER = 0,
        MAX,
    }

    enum eOBJECT_ID
    {
        WINDOW = 0,
        DOUBLE,
        MAX,
    }

    enum eTEXT_ID
    {
        TEXT_KURUMA = 0,
        TEXT_KIHON_SP,
        TEXT_ANA_NO_KAZU,
        TEXT_WEIGHT,
        TEXT_DOUBLE_TYPE,
        TEXT_KAIZOU_STATE,
        MAX,
    }

    private TextureNum[] m_num = new TextureNum[ (int)eNUM_ID.MAX ];
    private Text[] m_text = new Text[ (int) eTEXT_ID.MAX ];

    private CUiGarageKurumaStateIcon m_status_icon;
    private CUiGarageKurumaTankFullUp m_tank_full_up;

    // タンク
    private const float TANK_POS_Y = -160.0f;
    /// <summary>
    /// Shared with CUiGarageCustomKurumaSelect. It is both the model's camera rectangle and the
    /// area where a slide must start to pan or flick.
    /// </summary>
    public static readonly Rect TANK_VIEW_RECT = new Rect( 12, 174, 550, 263 );

    private CUiTank m_tank;
    /// <summary>
    /// 0 means none, 1 next (the old model leaves toward -800) and 2 previous (it leaves toward
    /// +800). It only matters while m_effect_tank_index is set.
    /// </summary>
    int m_touch_tank_direction;
    /// <summary>
    /// Position into m_ids.
    /// </summary>
    private int m_select_kuruma;
    /// <summary>
    /// Snapshot of the tank list taken in create; later list changes are not seen until create runs
    /// again.
    /// </summary>
    private List<int> m_ids;

    /// <summary>
    /// -1 when idle; otherwise the position whose model is built once the current slide-out ends.
    /// </summary>
    private int m_effect_tank_index = -1;

    private bool m_enable_touch;

    /// <summary>
    /// Applied in start_in_after; start_in_before always hides the label first.
    /// </summary>
    private bool m_kaizou_state_visible;

    /// <summary>
    /// Chassis model numbers that release_model_uid must leave loaded. Duplicates do no harm
    /// because only membership is checked.
    /// </summary>
    private List<int> m_tank_not_release_model = new List<int>();


	public CUiGarageCustomKurumaSelectL()
	{
	}

	public void initialize( bool kaizou_state_visible = false )
	{
        // Set to true whatever is passed. The parameter only decides whether a status icon is
        // created, and callers change the flag with set_init_kaizou_state_visible.
        m_kaizou_state_visible = true;
        CUiManager.add_prefab(this);

        if (kaizou_state_visible)
        {
            m_status_icon = new CUiGarageKurumaStateIcon();
            m_status_icon.initialize();
        }

        m_tank_full_up = new CUiGarageKurumaTankFullUp();
        m_tank_full_up.initialize(LAYER.USER_9, 7.0f );

        m_enable_touch = true;

        // Position 0 until set_kuruma changes it; create uses this value to build the first model.
        m_select_kuruma = 0;
	}

	public override void load(){
        CUiManager.load_file("kuruma_kaizou_slct", "textmesh");
        // Loads the model of every listed tank here rather than per slide; release_model_uid
        // undoes this.
        load_model_uid();
	}

	public override void create(){
        menu_prefab = CUiManager.create_object("kuruma_kaizou_slct");

        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_kuruma_kihon_top"));
        menu_object[(int)eOBJECT_ID.DOUBLE] = new GameObject2(menu_prefab.FindObject("double"));

        //-----------------
        m_num[(int)eNUM_ID.NUM_NUMBER] = TextureNum.Find(menu_prefab, "kurumaname_num");
        m_num[(int)eNUM_ID.NUM_NUMBER].SetNum( 4, null );

        //-----------------
        FindList.Text(menu_prefab, ref m_text, new FindList[ (int)eTEXT_ID.MAX ] {
            new FindList((int)eTEXT_ID.TEXT_KURUMA,         "kuruma_kurumaname"),
            new FindList((int)eTEXT_ID.TEXT_KIHON_SP,       "kuruma_parts_st01_num"),
            new FindList((int)eTEXT_ID.TEXT_ANA_NO_KAZU,    "kuruma_parts_st02_num"),
            new FindList((int)eTEXT_ID.TEXT_WEIGHT,         "kuruma_parts_st03_num"),
            new FindList((int)eTEXT_ID.TEXT_DOUBLE_TYPE,    "kuruma_double"),
            new FindList((int)eTEXT_ID.TEXT_KAIZOU_STATE,   "kuruma_double_yes"),
        });

        // Placeholders, replaced by set_kuruma below.
        m_text[(int) eTEXT_ID.TEXT_KURUMA].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_KIHON_SP].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_ANA_NO_KAZU].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_WEIGHT].SetText("---");

        // m_ids must be filled before set_kuruma, which indexes it with m_select_kuruma.
        m_ids = new List<int>(UserWork.GetTankList());

        set_kaizou_state_visible( false );

        // Direction 0 builds the model immediately, using any position set before create.
        set_kuruma( m_select_kuruma, 0 );
	}

    protected override void update_layer_after()
    {
        if( menu_prefab != null )
        {
            // Keeps the background frame on the UI_BACKGROUND layer after the layer update.
            UT.SetLayer( menu_prefab.FindObject( "bg_kuruma_kihon_top" ), LAYER.UI_BACKGROUND );
        }
    }

    private void create_tank( int id )
    {
        _STANK stank = UserWork.GetTank( id );

        // No model is made when the tank's first slot is empty, which leaves m_tank null; every
        // use in this class checks for that.
        if (stank.soubi[0] != 0)
        {
            m_tank = new CUiTank();
            m_tank.initialize(LAYER.USER_7, true, true, 0.0f);
            m_tank.set_camera_rect(TANK_VIEW_RECT);
            m_tank.add_tank( id, 0.0f, TANK_POS_Y, 0.0f, 1.8f );

            // Built hidden when is_normal is false; start_in_after shows it.
            if (!is_normal())
            {
                m_tank.set_visible(false);
            }
        }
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
        CUiManager.release_file("kuruma_kaizou_slct");
        menu_prefab.Delete();

        // Drops the models loaded in load, skipping the recorded ones.
        release_model_uid();

		if (m_status_icon != null)
		{
			m_status_icon.release();
			m_status_icon = null;
		}

		if (m_tank_full_up != null)
		{
			m_tank_full_up.release();
			m_tank_full_up = null;
		}
	}

	public override void start_in_before()
	{
		set_kaizou_state_visible( false );
    }

	public override void start_in_after()
	{
        // start_in_before hid the label; this restores the stored choice.
        set_kaizou_state_visible( m_kaizou_state_visible );

        if (m_tank != null)
        {
            m_tank.set_visible(true);
        }

        if (m_status_icon != null)
        {
            m_status_icon.set_icon(m_select_kuruma);
        }
	}

    public override void update()
	{
        if (m_tank != null)
        {
            m_tank.update();

            // When idle, drags are handled. Otherwise a slide-out is running and the next model is
            // still pending.
            if (m_effect_tank_index == -1)
            {
                if (m_enable_touch && !is_full_tank_open() )
                {
                    bool sliding = false;
                    if (InputManager.IsSlide())
                    {
                        if (TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos(InputManager.POS_MODE.LU_TO_RD)))
                        {
                            float r = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD).x;
                            // The horizontal drag is scaled from the rectangle's 550 px width to
                            // 1136. E.g. a 55 px drag gives r = 55 * 1136 / 550 = 113.6, so the
                            // camera goes to -113.6 with last argument 1. Once the drag ends, the
                            // camera returns to 0 with 0.2.
                            r = r * 1136 / TANK_VIEW_RECT.width;

                            m_tank.set_camera_pos(-r, 0, 0, 1f);
                            sliding = true;
                        }
                    }

                    if (!sliding)
                    {
                        m_tank.set_camera_pos(0, 0, 0, 0.2f);
                    }
                }
            }
            else
            {
                // When the old model has finished leaving, it is replaced by the pending one. The
                // new model is placed on the opposite side (+800 for direction 1, -800 for 2) and
                // moved back to 0.
                if (m_tank.is_end_auto_pos())
                {
                    // 今のタンクを削除し、新しいタンクを作成する
                    m_tank.release();
                    m_tank = null;
                    create_tank( m_effect_tank_index );

                    if (m_tank != null)
                    {
                        m_tank.set_pos(0, (m_touch_tank_direction == 1 ? 800 : -800), TANK_POS_Y, 0);
                        m_tank.set_auto_pos(0, 0, TANK_POS_Y, 4.0f, 0);
                    }

                    // Clearing these sends update back to the idle drag branch.
                    m_effect_tank_index = -1;
                    m_touch_tank_direction = 0;
                }
            }
        }

        if( is_touch_tank() )
        {
			// A tap opens the full view only once the model has stopped moving; is_touch_tank has
			// already ensured that m_tank is not null.
			if (m_tank.is_end_auto_pos())
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_tank_full_up.open();
			}
        }
	}

    /// <summary>
    /// Stores the position and tells the full view first, so a call before create still takes
    /// effect; it returns -1 until the prefab exists, else the position. Direction 0 rebuilds at
    /// once. Direction 1 or 2 with a model starts a slide-out, and a call during a slide restarts
    /// it from the centre and replaces the pending position. Direction 1 or 2 with no model creates
    /// one and slides it straight in.
    /// </summary>
    public int set_kuruma( int tank_index, int touch_tank_direction  )
    {
        m_select_kuruma = tank_index;

        m_tank_full_up.set_tank_number( tank_index );

        if( menu_prefab == null )
        {
            return -1;
        }

        GDTank tank = new GDTank( m_ids[m_select_kuruma] );
        if (tank.soubi_parts[0].no != 0)
        {
            m_text[(int)eTEXT_ID.TEXT_WEIGHT].SetText(tank.CalcWeight());
            // Weight and para3[0] of the first part are shown only when the tank has a first part;
            // otherwise both show "-".
            m_text[(int)eTEXT_ID.TEXT_ANA_NO_KAZU].SetText((int)tank.GetSoubi(0).para3[0]);
        }
        else
        {
            m_text[(int)eTEXT_ID.TEXT_WEIGHT].SetText( "-" );
            m_text[(int)eTEXT_ID.TEXT_ANA_NO_KAZU].SetText( "-" );
        }
        m_text[(int)eTEXT_ID.TEXT_KURUMA].SetText( tank.Name );
        // The displayed number is one-based, so position 0 shows 1.
        m_num[(int) eNUM_ID.NUM_NUMBER].SetNum( m_select_kuruma + 1 , null);

        if( touch_tank_direction == 0 )
        {
            if (m_tank != null)
            {
                m_tank.release();
                m_tank = null;
            }
			create_tank( m_select_kuruma );
            m_touch_tank_direction = 0;
            m_effect_tank_index = -1;
        }
        else if (m_tank != null)
        {
            m_tank.set_pos(0, 0, TANK_POS_Y, 0);
            m_tank.set_auto_pos(0, (touch_tank_direction == 1 ? -800 : 800), TANK_POS_Y, 4.0f, 0);

            m_effect_tank_index = m_select_kuruma;
            m_touch_tank_direction = touch_tank_direction;
        }
        else
        {
            create_tank( m_select_kuruma );

            if (m_tank != null)
            {
                m_tank.set_pos(0, (touch_tank_direction == 1 ? 800 : -800), TANK_POS_Y, 0);
                m_tank.set_auto_pos(0, 0, TANK_POS_Y, 4.0f, 0);
            }

            m_effect_tank_index = -1;
            m_touch_tank_direction = 0;
        }

        if (m_status_icon != null)
        {
            m_status_icon.set_icon(m_select_kuruma);
        }

        return m_select_kuruma;
    }

    /// <summary>
    /// Each of the six kaizou_state_* methods shows the DOUBLE object and sets its two texts; the
    /// _ng ones wrap both texts in red colour tags.
    /// </summary>
    public void kaizou_state_double_engine_end()
    {
        menu_object[(int) eOBJECT_ID.DOUBLE].SetVisible( true, false );
        m_text[(int) eTEXT_ID.TEXT_DOUBLE_TYPE].SetText( "ダブルエンジン化" );
        m_text[(int) eTEXT_ID.TEXT_KAIZOU_STATE].SetText( "済" );
    }

    public void kaizou_state_double_engine_ok()
    {
        menu_object[(int)eOBJECT_ID.DOUBLE].SetVisible(true, false);
        m_text[(int)eTEXT_ID.TEXT_DOUBLE_TYPE].SetText("ダブルエンジン化");
        m_text[(int)eTEXT_ID.TEXT_KAIZOU_STATE].SetText("可能");
    }

    public void kaizou_state_double_engine_ng()
    {
        menu_object[(int)eOBJECT_ID.DOUBLE].SetVisible(true, false);
        m_text[(int)eTEXT_ID.TEXT_DOUBLE_TYPE].SetText("<color=\"red\">ダブルエンジン化</color>");
        m_text[(int)eTEXT_ID.TEXT_KAIZOU_STATE].SetText("<color=\"red\">不可能</color>");
    }

    public void kaizou_state_double_unit_end()
    {
        menu_object[(int)eOBJECT_ID.DOUBLE].SetVisible(true, false);
        m_text[(int)eTEXT_ID.TEXT_DOUBLE_TYPE].SetText("ダブルCユニット化");
        m_text[(int)eTEXT_ID.TEXT_KAIZOU_STATE].SetText("済");
    }

    public void kaizou_state_double_unit_ok()
    {
        menu_object[(int)eOBJECT_ID.DOUBLE].SetVisible(true, false);
        m_text[(int)eTEXT_ID.TEXT_DOUBLE_TYPE].SetText("ダブルCユニット化");
        m_text[(int)eTEXT_ID.TEXT_KAIZOU_STATE].SetText("可能");
    }

    public void kaizou_state_double_unit_ng()
    {
        menu_object[(int)eOBJECT_ID.DOUBLE].SetVisible(true, false);
        m_text[(int)eTEXT_ID.TEXT_DOUBLE_TYPE].SetText("<color=\"red\">ダブルCユニット化</color>");
        m_text[(int)eTEXT_ID.TEXT_KAIZOU_STATE].SetText("<color=\"red\">不可能</color>");
    }

    /// <summary>
    /// Takes effect immediately, unlike set_init_kaizou_state_visible, which only stores the value
    /// for start_in_after.
    /// </summary>
    public void set_kaizou_state_visible(bool f)
    {
        menu_object[(int)eOBJECT_ID.DOUBLE].SetVisible( f, false);
    }

    public void set_init_kaizou_state_visible(bool f)
    {
        m_kaizou_state_visible = f;
    }

	/// <summary>
	/// Does nothing before creation; the shared helper writes into this panel's prefab.
	/// </summary>
	internal void set_kani_setumei( int itemserial )
	{
		if (menu_prefab == null)
		{
			return;
		}
		if (!is_create())
		{
			return;
		}
		CUiGarageKurumaEquipL.set_status_under( menu_prefab, itemserial );
	}

	public void set_status_type_equip( int equip, int itemserial )
	{
		if (menu_prefab == null)
		{
			return;
		}
		if (!is_create())
		{
			return;
		}
		CUiGarageKurumaEquipL.set_status_type_equip( menu_prefab, equip, itemserial );
	}

    public void set_tank_not_rerease_model( int id )
    {
        GDTank tank = new GDTank( id );
        GDCTSyasiData citem = new GDCItemData( (int)tank.soubi_parts[0].no ).GetST_SYASI();
        m_tank_not_release_model.Add( (int)citem.Model() );
    }

    private void load_model_uid()
    {
        IEnumerable<int> tank_list = UserWork.GetTankList();
        foreach (int no in tank_list)
        {
            CUiManager.load_file_tank(no);
        }
    }
    private void release_model_uid()
    {
        IEnumerable<int> tank_list = UserWork.GetTankList();

        foreach (int no in tank_list)
        {
            GDTank tank = new GDTank( no );
            GDCTSyasiData citem = new GDCItemData( (int)tank.soubi_parts[0].no ).GetST_SYASI();
            // Tanks without chassis data are skipped and so are not released here.
            if (citem == null)
            {
                continue;
            }

            bool f = true;
            foreach (int use_model in m_tank_not_release_model)
            {
                if (citem.Model() == use_model)
                {
                    f = false;
                    break;
                }
            }
            // Released only when no recorded model matches this tank's chassis model.
            if (f)
            {
                CUiManager.release_file_tank(no);
            }
        }
    }

    public bool is_touch_tank()
    {
        if (m_tank == null || !m_enable_touch)
        {
            return false;
        }

        // True only on the release frame of a touch that lands on the model.
        if (m_tank.get_touch_tank_index() >= 0)
        {
            if (InputManager.IsRelease(true))
            {
                return true;
            }
        }
        return false;
    }

    public bool is_full_tank_open()
    {
        // False once release_after has dropped the full view.
        if( m_tank_full_up != null )
        {
            return m_tank_full_up.is_open();
        }

        return false;
    }

    public override void set_enable_touch( bool f )
    {
        // The flag also gates drags in update and taps in is_touch_tank, not only the prefab's
        // buttons.
        m_enable_touch = f;

        if( menu_prefab != null )
        {
            menu_prefab.SetTouchEnabled( f );
        }

        if( scroll != null )
        {
            scroll.set_enable_touch_all( f );
            scroll.set_touch( f );
        }
    }
}
