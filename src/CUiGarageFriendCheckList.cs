/*
 * Shows the friend confirmation list. It registers itself with CUiManager and loads its prefab
 * files plus one icon texture for each friend whose status is 1. It then builds a friend scroll
 * and fills three labels: the scroll's item count, the friend cap and the current friend sort
 * name. The scroll owns the rows and input, and get_press_button, get_select_id and
 * sort_scroll_list forward to it. release_after undoes load: it drops the prefab registration, the
 * files, the icon textures, the prefab and the scroll.
 */
using System;

public class CUiGarageFriendCheckList : CUiPrefab
{
    //オブジェクト.
    private enum eOBJECT_ID
    {
        WINDOW = 0,  //枠.
        MAX,
    };

    //テキストボックス.
    private enum eTEXT_ID
    {
        TEXT_CURRENT_FRIEND_NUM = 0,   //現在のフレンド数.
        TEXT_MAX_FRIEND_NUM,           //最大フレンド数値.
        TEXT_SORT,                    //ソート.
        MAX,
    };
    /// <summary>
    /// One label per eTEXT_ID entry, looked up by name in create and used through the same indices
    /// afterwards.
    /// </summary>
    private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

    //コンストラクタ.
    public CUiGarageFriendCheckList()
    {
    }

    //初期化.
    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }

    //ロード.
    public override void load()
    {
        CUiManager.load_file("friend_kakunin");
        CUiManager.load_file("list_cursor02");
        CUiManager.load_file("friend_kakunin_list");
        CUiManager.load_file("dummy");

        // Icon textures are requested together with the prefab files, so they are in place before
        // create builds the list rows.
        load_friend_icon();
    }

    //生成.
    public override void create()
    {
        menu_prefab = CUiManager.create_object("friend_kakunin");
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));

        m_text[(int)eTEXT_ID.TEXT_CURRENT_FRIEND_NUM] = Text.Find(menu_prefab, "friend_user_bunshi");
        m_text[(int)eTEXT_ID.TEXT_MAX_FRIEND_NUM] = Text.Find(menu_prefab, "friend_user_bunbo");
        m_text[(int)eTEXT_ID.TEXT_SORT] = Text.Find(menu_prefab, "text_list_soto");

        scroll = new CUiScroll();
        scroll.initialize(eSCROLL_ID.SCROLL_FRIEND_KE, menu_prefab, 0, 140, -1);
        scroll.set_scroll_rest(11, 134, 1125, 579);    //スクロールエリアをセット.

        // The current count comes from the scroll after it is built, so it shows what the scroll
        // lists rather than a separate tally.
        int cur = scroll.get_max_list();
        m_text[(int)eTEXT_ID.TEXT_CURRENT_FRIEND_NUM].SetText(cur);
        m_text[(int)eTEXT_ID.TEXT_MAX_FRIEND_NUM].SetText(UserWork.GetFriendMax().ToString());
        m_text[(int)eTEXT_ID.TEXT_SORT].SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_FRIEND));
    }

    //生成後.
    public override void release_after()
    {
        CUiManager.remove_prefab(this);

        CUiManager.release_file("friend_kakunin");
        CUiManager.release_file("list_cursor02");
        CUiManager.release_file("friend_kakunin_list");
        CUiManager.release_file("dummy");

        // release_friend_icon rebuilds the texture paths from UserWork.Friends the same way
        // load_friend_icon did, pairing each load_file_tex with a release_file_tex.
        release_friend_icon();

        //プレハブ削除.
        menu_prefab.Delete();
        scroll.release();
    }

    //更新.
    public override void update()
    {
    }

    //フレンド並び替え.
    public void sort_scroll_list(int[] table, bool[] flag)
    {
        // The scroll reorders its rows first; the sort label is then reread from the sort config
        // for the friend tab.
        scroll.sort_friend(table, flag);

        m_text[(int)eTEXT_ID.TEXT_SORT].SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_FRIEND));
    }

    //============================================================.
    //get.
    //============================================================.
    //押されたボタン情報の取得.
    public int get_press_button()
    {
        return scroll.get_press_button();
    }

    //選択した項目IDの取得.
    public int get_select_id()
    {
        // Before create has run there is no scroll to ask, so -1 stands for no selection.
        if (is_create() == true) {
            return scroll.get_select_id();
        }
        return -1;
    }

    /// <summary>
    /// Replaces the scroll with a new one built with the same id, offsets and area as in create,
    /// and refreshes only the current-count label; the max and sort labels keep their values.
    /// </summary>
    public void re_create_scroll() {
        if (scroll != null) {
            scroll.release();
        }

        scroll = new CUiScroll();
        scroll.initialize(eSCROLL_ID.SCROLL_FRIEND_KE, menu_prefab, 0, 140, -1);
        scroll.set_scroll_rest(11, 134, 1125, 579);    //スクロールエリアをセット.

        int cur = scroll.get_max_list();
        m_text[(int)eTEXT_ID.TEXT_CURRENT_FRIEND_NUM].SetText(cur);
    }

    /// <summary>
    /// ユーザーアイコンをロードする。
    /// </summary>
    private void load_friend_icon()
    {
        foreach (AGFriend agf in UserWork.Friends )
        {
            // Only friends with status 1 get an icon texture loaded.
            if (agf.status == 1)
            {
                GDCItemData chara_item = new GDCItemData(agf.glory_history.user_icon);
                int pic = chara_item.GetCHARACTER().pic;
                // The character pic number is zero-padded to three digits, so pic 7 gives
                // icon_friend_chara007 and pic 123 gives icon_friend_chara123.
                string num = String.Format("{0:D3}",  pic);
                CUiManager.load_file_tex("ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + num);
            }
        }
    }

    /// <summary>
    /// ユーザーアイコンをリリースをする。
    /// </summary>
    private void release_friend_icon()
    {
        foreach (AGFriend agf in UserWork.Friends)
        {
            // Keeps the same status filter and path building as load_friend_icon so every loaded
            // texture gets a matching release.
            if (agf.status == 1)
            {
                GDCItemData chara_item = new GDCItemData(agf.glory_history.user_icon);
                int pic = chara_item.GetCHARACTER().pic;
                string num = String.Format("{0:D3}", pic);
                CUiManager.release_file_tex("ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + num);
            }
        }
    }

}//class CUiGarageFriendCheckList.
