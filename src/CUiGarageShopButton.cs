/*
 * Draws one shop menu button from the "top_button" prefab. It places the button from a table of
 * layouts, puts one icon on both its normal and gray images, and sets its button id to SHOP_MENU_1
 * plus its slot. Settings are kept in fields so they can be given before the prefab exists.
 * set_type and set_visible_mark must come before create, which reads them. The touch and color
 * setters apply at once when the prefab is built and are applied again in create and create_after.
 * initialize registers the instance with CUiManager, which then drives load, create and
 * release_after.
 */
using UnityEngine;

public class CUiGarageShopButton : CUiPrefab
{
    enum eOBJECT_ID
    {
        BTN = 0,
        ICON,
        MAX,
    };

    /// <summary>
    /// Row index into m_pos_button, equal to the number of buttons in the layout, 1 to 8; row 0
    /// holds only zeros.
    /// </summary>
    int m_type;
    /// <summary>
    /// Slot of this button within the layout; it picks both the position and the button id.
    /// </summary>
    int m_cursor;
    string m_icon_path;
    /// <summary>
    /// When this is null the icon is loaded as a single texture; otherwise it is loaded from a
    /// texture pack with this suffix.
    /// </summary>
    string m_suffix_path;
    bool m_is_btn_touch;
    bool m_is_color;
    bool m_is_mark;

    //ボタンの種類と座標
    float[,,] m_pos_button = new float[,,]
    {
        {
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        },
        {
            {150.0f, -100.0f},
            {0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        },
        {
            {100.0f, -50.0f},
            {200.0f, -150.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        },
        {
            {-50.0f, -50.0f},
            {350.0f, -50.0f},
            { 150.0f, -150.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        },
        {
            {-50.0f, -50.0f},
            {350.0f, -50.0f},
            { -50.0f, -150.0f},
            { 350.0f, -150.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        }, //4つ(上2下2)
        {
            {-50.0f, 0.0f},
            {350.0f, 0.0f},
            { -50.0f, -100.0f},
            { 350.0f, -100.0f},
            { 150.0f, -200.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        },
        {
            {-50.0f, 0.0f},
            {350.0f, 0.0f},
            { -50.0f, -100.0f},
            { 350.0f, -100.0f},
            { -50.0f, -200.0f},
            { 350.0f, -200.0f},
            { 0.0f, 0.0f},
            { 0.0f, 0.0f}
        }, //6つ(2つ3段)
        {
            {-50.0f, 50.0f},
            {350.0f, 50.0f},
            { -50.0f, -50.0f},
            { 350.0f, -50.0f},
            { -50.0f, -150.0f},
            { 350.0f, -150.0f},
            { 150.0f, -250.0f},
            { 0.0f, 0.0f}
        },
        {
            {-50.0f, 50.0f},
            {350.0f, 50.0f},
            { -50.0f, -50.0f},
            { 350.0f, -50.0f},
            { -50.0f, -150.0f},
            { 350.0f, -150.0f},
            { -50.0f, -250.0f},
            { 350.0f, -250.0f}
        }, //8(2つ4段)
    };

    public CUiGarageShopButton()
    {
    }
    public override void initialize()
    {
        CUiManager.add_prefab(this);
        m_type = 8; //基本8個のボタン。システムメッセージが増えたら7個ボタンに切り替え
        m_cursor = 0; //ボタンの位置
        m_icon_path = "default";
        m_is_btn_touch = true;
        m_is_color = true;
        m_is_mark = false;
    }
    public override void load()
    {
        CUiManager.load_file("top_button", null);
    }
    public override void create()
    {
        menu_prefab = CUiManager.create_object("top_button");
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        FindList.Set(menu_prefab, ref menu_object,
        new FindList[] {
                    new FindList((int)eOBJECT_ID.BTN, "btn_withicon"),          //ボタン
                    new FindList((int)eOBJECT_ID.ICON, "icon_newmark_challe"),
        });
        // The mark's visibility is read from m_is_mark only here, so calling set_visible_mark
        // later shows nothing until create runs again.
        menu_object[(int)eOBJECT_ID.ICON].SetVisible(m_is_mark, false);

        //位置設定
        float pos_x = m_pos_button[m_type, m_cursor, 0];
        float pos_y = m_pos_button[m_type, m_cursor, 1];
        // The position comes from row m_type and column m_cursor; for example, type 3 with cursor
        // 2 gives (150, -150). The z of -100 is the same for every button.
        menu_object[(int)eOBJECT_ID.BTN].SetPos(pos_x, pos_y, -100.0f);
        GameObject2 mark_normal = new GameObject2(menu_prefab.FindObject("btn_withicon00")); //マーク
        GameObject2 mark_gray = new GameObject2(menu_prefab.FindObject("btn_withicon_g"));

        //アイコンを張り込み
        Texture2D icon_texture = null;
        // Both branches give the same texture to the normal and the gray image, so the icon is the
        // same whichever of the two is shown.
        if (m_suffix_path == null)
        {
            icon_texture = CUiManager.create_texture(m_icon_path);
            mark_normal.SetTexture(icon_texture);
            mark_gray.SetTexture(icon_texture);
        }
        else
        {
            icon_texture = CUiManager.create_texture_pack(m_icon_path, m_suffix_path);
            mark_normal.SetTexture(icon_texture);
            mark_gray.SetTexture(icon_texture);
        }

        //ボタンID設定
        menu_object[(int)eOBJECT_ID.BTN].GetComponent<ControlButton>().m_id = (int)EBTN.SHOP_MENU_1 + m_cursor;

        //ボタンのtouch有効化、無効化
        set_enable_btn_touch(m_is_btn_touch);
        //ボタンの画が外グレード、そうでないか設定
        set_enable_btn_color(m_is_color);
    }
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("top_button");
        menu_prefab.Delete();
    }
    public override void create_after()
    {
        // Applies the cached touch and color state again once creation is finished, then sets the
        // base mode to NORMAL.
        set_enable_btn_touch(m_is_btn_touch);
        set_enable_btn_color(m_is_color);
        mode = (int)MODE.NORMAL;
    }
    public override void end_out_before()
    {
        // Stops the button and mark animations before the exit begins.
        menu_object[(int)eOBJECT_ID.BTN].StopAnim(false);
        menu_object[(int)eOBJECT_ID.ICON].StopAnim(false);
    }
    public override void update()
    {
    }

    //ボタンの設定
    public void set_type(int type, int cursor, string icon, string suffix)
    {
        m_type = type;
        m_cursor = cursor;
        m_icon_path = icon;
        m_suffix_path = suffix;
    }
    //ボタンのtouch有効化、無効化
    public void set_enable_btn_touch(bool is_enable)
    {
        m_is_btn_touch = is_enable;
        if (menu_prefab != null)
        {
            menu_prefab.SetTouchEnabled(m_is_btn_touch);
        }
    }
    //ボタンの絵が外グレード、そうでないか設定
    public void set_enable_btn_color(bool is_color)
    {
        m_is_color = is_color;
        if (menu_prefab != null)
        {
            // White leaves the art unchanged, while 0.5 gray halves each channel, so a white pixel
            // shows as mid gray. Alpha stays at 1 in both cases.
            if (m_is_color == true)
            {
                menu_prefab.SetColorRGB(new Color(1.0f,1.0f,1.0f,1.0f));
            }
            if (m_is_color == false)
            {
                menu_prefab.SetColorRGB(new Color(0.5f,0.5f,0.5f,1.0f));
            }
        }
    }
    //システムメッセージマークを付ける
    public void set_visible_mark(bool is_mark)
    {
        // Only stores the flag; create is the only place that applies it.
        m_is_mark = is_mark;
    }
    //ティーチング
    public bool update_tutorial()
    {
        // Points the tutorial at this button and records its position. Returns false while the
        // prefab has not been created, so the caller can try again on a later frame.
        GameObject2 ctrl_btn = menu_object[(int)eOBJECT_ID.BTN];
        if (menu_prefab != null &&
            ctrl_btn != null)
        {
            Menu.SetTutorialButton(ctrl_btn.m_obj, null);
            Menu.m_tutorial_pos = ctrl_btn.GetPos();
            return true;
        }
        return false;
    }
}
