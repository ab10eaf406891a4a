/*
 * Shows the item cost and the explanatory text for a double-engine or double C-unit conversion.
 * initialize registers the panel and stores the type, set_select_parts can load a part icon
 * texture, and create then fills the required count, the owned METAMITE count, the parts button
 * and the explanation. start_in_after then decides which parts button is visible and touchable.
 * update keeps the guerrilla cost icon matching the stored type. release_after frees the prefab
 * file and, if one was loaded, the part texture.
 */
using UnityEngine;

public class CUiGarageCustomDoubleR1 : CUiPrefab
{
    // タッチID
    public enum eBTN_ID
    {
        TOUCH_CHOICE = 474,    // シャシーの選択
    }

    private enum eOBJECT_ID
    {
        WINDOW = 0,
		BTN_PARTS_BF,
        BTN_PARTS_AF,
		GUERRILLA,
        MAX,
    }

    private enum eTEXT_ID
    {
        TEXT_HITUYOU_NUM = 0,
        TEXT_SHOZI_NUM,
        TEXT_KAISETU_01,
        TEXT_KAISETU_02,
        MAX,
    }

    /// <summary>
    /// One entry per eTEXT_ID value. They are filled in create, so SetText calls made before create
    /// would hit null entries.
    /// </summary>
    private Text[] m_text = new Text[ (int)eTEXT_ID.MAX ];

    /// <summary>
    /// -1 means no part is chosen; create and start_in_after then show BTN_PARTS_BF instead of
    /// BTN_PARTS_AF.
    /// </summary>
    private int m_select_parts_index = -1;
    /// <summary>
    /// 0 selects the engine cost icon and 1 the C-unit one. set_guerrilla_icon does nothing for any
    /// other value, while create falls back to the engine texts for every value except 1.
    /// </summary>
    private int m_type = 0;

    /// <summary>
    /// Texture path for the chosen part's icon. It is set at most once by set_select_parts and
    /// released in release_after only when non-null.
    /// </summary>
    private string m_parts_path = null;

	public CUiGarageCustomDoubleR1()
	{
	}

	public void initialize( int type )
	{
        // The index goes back to -1 on every initialize, so a reused object shows BTN_PARTS_BF
        // until set_select_parts is called again.
        CUiManager.add_prefab(this);

        m_select_parts_index = -1;
        m_type = type;
	}

	public override void load()
	{
        CUiManager.load_file("kuruma_kaizou_double_run_R", null);
	}

	public override void create()
	{
        menu_prefab = CUiManager.create_object("kuruma_kaizou_double_run_R");

        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("win_engine_R"));
		menu_object[(int)eOBJECT_ID.BTN_PARTS_BF] = new GameObject2(menu_prefab.FindObject("jyodan_slct_mae"));
		menu_object[(int)eOBJECT_ID.BTN_PARTS_AF] = new GameObject2(menu_prefab.FindObject("jyodan_slct_ato"));
		menu_object[(int)eOBJECT_ID.GUERRILLA] = new GameObject2(menu_prefab.FindObject("guerrilla") );
		menu_object[(int)eOBJECT_ID.GUERRILLA].SetVisible(false,false);

        // 初期設定
        m_text[(int)eTEXT_ID.TEXT_HITUYOU_NUM] = Text.Find(menu_prefab, "kuruma_hituyou_num");
        m_text[(int)eTEXT_ID.TEXT_SHOZI_NUM] = Text.Find(menu_prefab, "kuruma_syozi_num");
        m_text[(int)eTEXT_ID.TEXT_KAISETU_01] = Text.Find(menu_prefab, "text_R_top_red");
        m_text[(int)eTEXT_ID.TEXT_KAISETU_02] = Text.Find(menu_prefab, "text_R_first01");

        // The required count is fixed at 5, and the same 5 is the threshold below, so changing one
        // means changing the other.
        m_text[(int) eTEXT_ID.TEXT_HITUYOU_NUM].SetText("5");

        int num = UserWork.GetItemNum( (int) ITEM_ID.METAMITE );
        // When fewer are owned than required, the count is wrapped in red colour tags; e.g. 3
        // becomes <color="red">3</color>. A count of 5 or more is shown plain.
        if( num < 5 )
        {
            m_text[(int) eTEXT_ID.TEXT_SHOZI_NUM].SetText( "<color=\"red\">" + num + "</color>" );
        }
        else
        {
            m_text[(int)eTEXT_ID.TEXT_SHOZI_NUM].SetText(num);        
        }

        // 現在装備中
        if (m_select_parts_index < 0)
        {
            menu_object[(int)eOBJECT_ID.BTN_PARTS_BF].SetVisible(true, false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetVisible(false, false);
        }
        // 以前装備していた
        if (0 <= m_select_parts_index)
        {
            menu_object[(int)eOBJECT_ID.BTN_PARTS_BF].SetVisible(false, false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetVisible(false, false);

            _ST_ITEM uparts = UserWork.GetParts( m_select_parts_index );
            GDCItemData uitem = new GDCItemData( (int)uparts.no );

            GameObject parts_icon = menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].FindObject( "icon_list03_parts00" );
            UT.SetTexture( parts_icon, CUiManager.create_texture( m_parts_path ) );

            Text parts_name = Text.Find( menu_object[(int)eOBJECT_ID.BTN_PARTS_AF], "list03_soubihenkouparts" );
            parts_name.SetText( uitem.Name() );

            GameObject main_btn = menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].FindObject( "btn_list_main" );
            GameObject2 bg = new GameObject2( main_btn );
            // The background's V coordinate comes from the item's RareLevel, so the cell shown
            // depends on the part's rarity.
            bg.SetUV( 0.0f, uitem.RareLevel );
        }

        // Type 1 uses the C-unit wording; every other type uses the engine wording.
        if( m_type == 1 )
        {
            m_text[(int) eTEXT_ID.TEXT_KAISETU_01].SetText( "ダブルＣユニット化には、『メタマイト』が必要となります。\r\nメタマイトは、『デンジャラスゾーン』で取得できます。" );
            m_text[(int) eTEXT_ID.TEXT_KAISETU_02].SetText( "ダブルＣユニット化を行うことで\r\nＣユニットを二つ装備できるようになります。" );
        }
        else
        {
            m_text[(int) eTEXT_ID.TEXT_KAISETU_01].SetText( "ダブルエンジン化には、『メタマイト』が必要となります。\r\nメタマイトは、『デンジャラスゾーン』で取得できます。" );
            m_text[(int) eTEXT_ID.TEXT_KAISETU_02].SetText( "ダブルエンジン化を行うことで\r\nエンジンを二つ装備できるようになります。" );
        }

    }

    public override void release()
    {
        // BTN_PARTS_AF is hidden before the base release runs.
        menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetVisible(false, false);

        base.release();
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("kuruma_kaizou_double_run_R");

        // Only a path loaded by set_select_parts is released, which keeps load_file_tex and
        // release_file_tex paired.
        if( m_parts_path != null )
        {
            CUiManager.release_file_tex( m_parts_path );
        }

        menu_prefab.Delete();
    }

    public override void start_in_before()
    {
        // Stops the animation on the after-button's background before the panel comes in.
        GameObject main_btn = menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].FindObject("btn_list_main");
        GameObject2 bg = new GameObject2(main_btn);
        bg.StopAnim( false );
    }

    public override void start_in_after()
    {
        // Visibility and touch are set together, so the hidden button takes no touches and exactly
        // one of the two buttons ends up active.
        if (m_select_parts_index < 0)
        {
            menu_object[(int)eOBJECT_ID.BTN_PARTS_BF].SetVisible(true, false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_BF].SetTouchEnabled(true);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetVisible(false, false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetTouchEnabled(false);
        }
        if (0 <= m_select_parts_index)
        {
            menu_object[(int)eOBJECT_ID.BTN_PARTS_BF].SetVisible(false, false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_BF].SetTouchEnabled(false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetVisible(true, false);
            menu_object[(int)eOBJECT_ID.BTN_PARTS_AF].SetTouchEnabled(true);
        }
		set_guerrilla_icon();
    }

	public override void update()
	{
		// Reapplied on every update rather than once.
		set_guerrilla_icon();
	}

    public void set_select_parts( int index )
    {
        // The path is loaded only for the first non-negative index. A negative index only changes
        // the selection, and later calls keep the path that is already loaded.
        m_select_parts_index = index;

        if( m_parts_path == null && m_select_parts_index >= 0 )
        {
            _ST_ITEM uparts = UserWork.GetParts( m_select_parts_index );
            m_parts_path = UT.GetSyasiPath( uparts.no );
            CUiManager.load_file_tex( m_parts_path );
        }
    }


	public void set_guerrilla_icon()
	{
		GameObject2 go = menu_object[(int)eOBJECT_ID.GUERRILLA];
		// Types 0 and 1 each pass a one-element list holding their cost type, with the same first
		// argument 0.
		if( m_type == 0 )
		{
			GUERRILLA_TYPE[] tp2 = { GUERRILLA_TYPE.DOUBLE_ENGINE_COST };
			CUiGuerrillaManager.set_texture( 0, go, tp2 );
		}
		if (m_type == 1)
		{
			GUERRILLA_TYPE[] tp2 = { GUERRILLA_TYPE.DOUBLE_CUNIT_COST };
			CUiGuerrillaManager.set_texture( 0, go, tp2 );
		}
	}

}
