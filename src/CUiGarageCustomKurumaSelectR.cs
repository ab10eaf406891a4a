/*
 * Keeps the parts list for the chosen tank and the OK button. The list is a CUiScroll built in
 * create and rebuilt by change_scroll for each tank. update watches its selection and raises a
 * one-shot flag that is_scroll_update hands to the caller and clears. The OK state is stored in
 * m_enable_ok and reapplied on create and start_in_after, so it can be set before the prefab
 * exists.
 */
using UnityEngine;

public class CUiGarageCustomKurumaSelectR : CUiPrefab
{
    enum eOBJECT_ID
    {
        WINDOW = 0,
        BTN_OK,
        MAX,
    }

    private bool m_enable_ok;

    private int m_select_kuruma;
    private int m_select_parts_id;

    /// <summary>
    /// Set when the list is built and on each selection change; cleared only by is_scroll_update.
    /// </summary>
    private bool m_scroll_update;


	public CUiGarageCustomKurumaSelectR()
	{
	}

	public override void initialize()
	{
        m_select_kuruma = 0;
        m_enable_ok = true;
        m_select_parts_id = -1;
        m_scroll_update = false;

        CUiManager.add_prefab(this);
    }

	public override void load()
	{
        CUiManager.load_file("list_kaizonamahen_area", null);
        CUiManager.load_file("list_cursor01", null );

        CUiManager.load_file("list_kuruma01_list", "textmesh");
    }

	public override void create()
	{
        menu_prefab = CUiManager.create_object("list_kaizonamahen_area");

        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2( menu_prefab.FindObject("btn_1C_ok" ));

        scroll = new CUiScroll();

        scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO_MENU02, menu_prefab, 0, 100, m_select_kuruma);
        m_select_parts_id = 0;
        // Raising the flag here makes the first is_scroll_update after creation return true, so
        // the owner fills its detail once for the initial list.
        m_scroll_update = true;

		// change_scroll passes the same four values; keep the two calls in step.
		scroll.set_scroll_rest( 578, 174, 1122, 581);

        set_enable_btn_ok( m_enable_ok );
	}

	public override void release_after()
	{
        CUiManager.remove_prefab(this);
        CUiManager.release_file("list_kaizonamahen_area");
        CUiManager.release_file("list_cursor01");
        
        CUiManager.release_file("list_kuruma01_list");

        menu_prefab.Delete();

        scroll.release();
	}

	public override void start_in_before(){
        
	}

    public override void start_in_after()
    {
        set_enable_btn_ok( m_enable_ok );
    }

    public override void update()
    {
        if( is_create() )
        {
            int id = scroll.get_select_id();
            // A negative id leaves the previous selection in place.
            if( id >= 0 && m_select_parts_id != id )
            {
                m_select_parts_id = id;
                m_scroll_update = true;
            }
        }
    }

    public void set_tank( int number )
    {
        m_select_kuruma = number;
        // Before create only the number is kept, and create builds the list with it.
        if( menu_prefab != null )
        {
            change_scroll( m_select_kuruma );
        }
    }

    public void change_scroll( int serial )
    {
		m_select_kuruma = serial;
		if (scroll != null)
		{
			// The old scroll is released before a new one is built over the same prefab; the
			// selection resets to 0 and the flag is raised.
			scroll.release();
		}
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO_MENU02, menu_prefab, 0, 100, m_select_kuruma);
        // The scroll-button setting held by the base class is applied to each rebuilt list.
        scroll.set_list_touch_enable( get_enable_scroll_button() );

		m_select_parts_id = 0;
		m_scroll_update = true;

		scroll.set_scroll_rest(578, 174, 1122, 581);
    }


    public int get_select_parts( int i )
    {
        GameObject2 go = get_scroll().get_list_object( i );
        // The entry button's m_sub_id is the equipment slot number that the owner uses to index
        // soubi.
        int select = go.FindObject( "btn_list_main" ).GetComponent<ControlButton>().m_sub_id;

        return select;
    }

    public int get_select_parts()
    {
        int id = get_select_id();
        if( id == -1 )
        {
            // With no selection this falls back to slot 0.
            return 0;
        }

        return get_select_parts( id );
    }

    public int get_select_id()
    {
        return m_select_parts_id;
    }

    public void set_enable_btn_ok( bool f )
    {
        m_enable_ok = f;

        if( menu_prefab == null )
        {
            return;
        }

        if (m_enable_ok)
        {
            menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(true);
            menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        }
        else
        {
            menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(false);
            // A disabled button is greyed to half intensity and takes no touches.
            menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
        }
    }

    public bool is_scroll_update()
    {
        bool r = m_scroll_update;
        m_scroll_update = false;
        return r;
    }
}
