/*
 * Drives the right-hand parts list, which has eight category tabs split over two pages of four,
 * and reports which entry the user picks. initialize fetches the serial list for the first tab.
 * load and create load the window files and icon texture packs and build the CUiScroll with its
 * tabs, and release_after frees them. Each update handles tutorial highlighting, then the tab and
 * page buttons, refetching the serial list and sort label when the tab changes. Callers poll
 * get_select_id for a newly picked list index and turn it into a part serial through
 * get_select_serial_id, which reads m_listSerial.
 */
using System.Collections.Generic;
using UnityEngine;
using static UCSS;

public class CUiGarageWareHousePartsListR : CUiPrefab
{
    /// <summary>
    /// Indices into menu_object; MAX sizes the array built in create.
    /// </summary>
    private enum eOBJECT_ID
    {
        WINDOW,

        TAB_TEXT,

        MAX,
    }

    /// <summary>
    /// Indexed by list position as reported by the scroll; refetched whenever the tab or the sort
    /// order changes.
    /// </summary>
    private List<int> m_listSerial;	//パーツのシリアル一覧
    /// <summary>
    /// Visible tab page, 0 or 1; the LIST11 button toggles it.
    /// </summary>
    int m_ListPage;
    /// <summary>
    /// Holds the last list index reported by get_select_id, not a serial. -1 means nothing has been
    /// reported, so the next valid selection is returned even if its index repeats.
    /// </summary>
    int m_ListPrevSerial;
    /// <summary>
    /// Selected tab counted across both pages as slot + page * 4, so the third slot on page 1 gives
    /// 2 + 4 = 6. The first slot stores 0 whatever the page, and set_tab_text always reselects slot
    /// 0 for it.
    /// </summary>
    int m_ListPageBefore;
    /// <summary>
    /// Chooses the red or the normal list window file in load, create and release_after.
    /// </summary>
    private bool m_IsRedSide = false;

    public CUiGarageWareHousePartsListR()
    {
    }

    /// <summary>
    /// Must run before load, which reads m_IsRedSide, and before update, which reads the serial
    /// list fetched here.
    /// </summary>
    public void initialize(bool isRedSide = false)
    {
        CUiManager.add_prefab(this);
        m_listSerial = CUiScroll.get_parts_list(eTAB_ID.TAB_PARTS);
        m_ListPage = 0;
        m_ListPrevSerial = -1;
        m_ListPageBefore = 0;
        m_IsRedSide = isRedSide;
    }

    public override void load()
    {
        if (m_IsRedSide)
        {
            CUiManager.load_file("list_partsbaikyaku_red_area");
        }
        else
        {
            CUiManager.load_file("list_partsbaikyaku_area");//			一覧のウィンドウを読み込む
        }
        CUiManager.load_file("list_cursor02");			//				カーソルを読み込む
        CUiManager.load_file("list_kuruma02_list");			//			一覧のマークを読み込む
        // The texture packs loaded here are freed by release_parts in release_after.
        load_parts();
    }

    public override void create()
    {
        if (m_IsRedSide)
        {
            menu_prefab = CUiManager.create_object("list_partsbaikyaku_red_area");
        }
        else
        {
            menu_prefab = CUiManager.create_object("list_partsbaikyaku_area");
        }
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = (new GameObject2(menu_prefab.FindObject("list_listarea")));			//リストの枠
        menu_object[(int)eOBJECT_ID.TAB_TEXT] = (new GameObject2(menu_prefab.FindObject("list_4tabname02")));			//タブの文字列

        scroll = new CUiScroll();
        scroll.initialize(eSCROLL_ID.SCROLL_PARTS, menu_prefab, 0, 100);

        //タブの設定
        scroll.add_tab(eTAB_ID.TAB_PARTS);				//0			

        scroll.add_tab(eTAB_ID.TAB_CHASSIS);				//1
        scroll.add_tab(eTAB_ID.TAB_ENGINE);				//2
        scroll.add_tab(eTAB_ID.TAB_CUNIT);				//3

        scroll.add_tab(eTAB_ID.TAB_PARTS);				//4
        scroll.add_tab(eTAB_ID.TAB_TAIHOU);				//5
        scroll.add_tab(eTAB_ID.TAB_KIJUU);				//6
        scroll.add_tab(eTAB_ID.TAB_SE);					//7

        scroll.set_scroll_rest(578, 187, 1124, 584);

        // Sort label for TAB_PARTS, matching the list fetched in initialize.
        Text.Find(menu_prefab, "text_list_soto").SetText(UserWork.SortConfig.get_current_sort_text(eTAB_ID.TAB_PARTS));
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);

        if (m_IsRedSide)
        {
            CUiManager.release_file("list_partsbaikyaku_red_area");
        }
        else
        {
            CUiManager.release_file("list_partsbaikyaku_area");
        }
        CUiManager.release_file("list_cursor02");
        CUiManager.release_file("list_kuruma02_list");
        release_parts();

        menu_prefab.Delete();
        // The scroll is released after the prefab instance is deleted.
        scroll.release();
    }

    public override void start_in_after()
    {
        scroll.set_current_tab(0);
    }

    /// <summary>
    /// Runs each frame. Tutorial highlighting comes first, and a touched tab or page button acts
    /// only on release.
    /// </summary>
    public override void update()
    {
        if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL)
        {
            Menu.SetTutorialScroll(scroll.get_list_area(), scroll.get_camera());
        }
        else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.PARTS_TAB_ENG)
        {
            Menu.SetTutorialButton(menu_prefab.FindObject("btn_list_tab03"), null);
            Menu.SetTutorialObj(menu_prefab.FindObject("btn_list_tab01"));
            Menu.SetTutorialObj(menu_prefab.FindObject("btn_list_tab02"));
            Menu.SetTutorialObj(menu_prefab.FindObject("btn_list_tab04"));
            Menu.SetTutorialObj(menu_prefab.FindObject("list_4tabname02"));
        }

        var nButtonID = (BTN_ID)InputManager.GetTouchBtnId(false);
        switch (nButtonID)
        {
            // Each tab button selects its slot, resets the reported index to -1 so that a
            // selection in the new list is reported fresh, and refetches the list and sort label
            // for the new tab.
            case BTN_ID.LIST07:				//0

                if ((InputManager.IsRelease()))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab(0);			//棚表示変更(現在のタブを０に)
                    scroll.push_tab_01(false);
                    // The first slot stores 0 on either page, unlike the other slots, which add
                    // the page offset.
                    m_ListPageBefore = 0;
                    m_ListPrevSerial = -1;
                    m_listSerial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
                    Text.Find(menu_prefab, "text_list_soto").SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
                }
                break;
            case BTN_ID.LIST08:				//1
                if ((InputManager.IsRelease()))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab(1);			//棚表示変更(左から2番目)
                    scroll.push_tab_02(false);
                    // On page 1 this stores 1 + 4 = 5.
                    m_ListPageBefore = 1 + m_ListPage * 4;
                    m_ListPrevSerial = -1;
                    m_listSerial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
                    Text.Find(menu_prefab, "text_list_soto").SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
                }
                break;
            case BTN_ID.LIST09:				//2
                if ((InputManager.IsRelease()))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab(2);			//棚表示変更(左から3番目)
                    scroll.push_tab_03(false);
                    m_ListPageBefore = 2 + m_ListPage * 4;
                    m_ListPrevSerial = -1;
                    m_listSerial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
                    Text.Find(menu_prefab, "text_list_soto").SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
                    //メニュー説明ループ専用処理
                    Menu.m_tutorial_break = true;
                }
                break;
            case BTN_ID.LIST10:				//3
                if ((InputManager.IsRelease()))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    scroll.set_current_tab(3);			//棚表示変更(左から4番目)
                    scroll.push_tab_04(false);
                    m_ListPageBefore = 3 + m_ListPage * 4;
                    m_ListPrevSerial = -1;
                    m_listSerial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
                    Text.Find(menu_prefab, "text_list_soto").SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
                }
                break;

            case BTN_ID.LIST11:				//sub1
                if ((InputManager.IsRelease()))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // Wraps 0 → 1 → 0.
                    m_ListPage = m_ListPage + 1;		//タブのページを切り替える
                    if (m_ListPage > 1)
                    {
                        m_ListPage = 0;
                    }
                    set_tab_text(m_ListPage);			//タブの文字列を変更
                    scroll.set_tab_page((short)m_ListPage);	//タブのページを変更
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// category is the page number, used as the UV row of the tab label strip. The selection is
    /// cleared, then restored only if the remembered tab lies on the shown page. With
    /// m_ListPageBefore 6: on page 0 the check 0 &lt;= 6 &lt; 4 fails and no tab stays selected; on
    /// page 1 the check 4 &lt;= 6 &lt; 8 holds and slot 6 % 4 = 2 is selected.
    /// </summary>
    public void set_tab_text(float category)
    {
        scroll.set_current_tab(-1);
        menu_object[(int)eOBJECT_ID.TAB_TEXT].SetUV(0f, category);
        if (m_ListPageBefore == 0)
        {
            scroll.set_current_tab(0);			//棚表示変更(現在のタブを０に)
        }
        else if (m_ListPage * 4 <= m_ListPageBefore && m_ListPageBefore < (m_ListPage + 1) * 4)				//選択中のタブが表示中のページにあれば選択状態に戻す
        {
            scroll.set_current_tab(m_ListPageBefore % 4);
        }
    }

    /// <summary>
    /// ソート後一覧取得
    /// </summary>
    public void sort_scroll_list(int[] tab, bool[] is_invert)
    {
        // After sorting, the list and sort label are refetched, and the reported index is reset so
        // the current selection is returned again by get_select_id.
        scroll.sort_parts(tab, is_invert);
        m_listSerial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
        Text.Find(menu_prefab, "text_list_soto").SetText(UserWork.SortConfig.get_current_sort_text(scroll.GetCurrentTab));
        m_ListPrevSerial = -1;
    }

    /// <summary>
    /// 現在のタブを取得
    /// </summary>
    public eTAB_ID getTab()
    {
        return scroll.GetCurrentTab;
    }
    /// <summary>
    /// 選択中のIDを返す
    /// 前回と異なるIDが選ばれたときだけ返し、それ以外は-1を返す。
    /// </summary>
    public int get_select_id()
    {
        // Checks is_create before touching the scroll; otherwise it returns -1.
        if (is_create())
        {
            int re = scroll.get_select_id();
            if (re >= 0 && re != m_ListPrevSerial)
            {
                m_ListPrevSerial = re;
                return re;
            }
        }
        return -1;
    }

    /// <summary>
    /// 過去に選択したscroll selectのIDを返す
    /// </summary>
    public int get_prev_select_id()
    {
        return m_ListPrevSerial;
    }
    /// <summary>
    /// リスト一覧を取得しなおす
    /// </summary>
    public void re_get_parts_list()
    {
        m_listSerial = CUiScroll.get_parts_list(scroll.GetCurrentTab);
    }
    /// <summary>
    /// リスト一覧から選択中のパーツのシリアルを返す
    /// </summary>
    public int get_select_serial_id()
    {
        // Uses the last reported index, so it gives -1 until get_select_id has returned a
        // selection.
        int id = m_ListPrevSerial;
        return get_select_serial_id(id);
    }

    /// <summary>
    /// リスト一覧から指定idのパーツのシリアルを返す
    /// </summary>
    public int get_select_serial_id(int id)
    {
        // A negative or out-of-range index gives -1.
        if (id >= 0 && id < m_listSerial.Count)
        {
            return m_listSerial[id];
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// パーツのロードを始める関数
    /// </summary>
    private void load_parts()
    {
        // The same four packs are freed by release_parts.
        CUiManager.load_file_tex_pack("ui_tex/tex_icon_chassis");
        CUiManager.load_file_tex_pack("ui_tex/tex_icon_cunit");
        CUiManager.load_file_tex_pack("ui_tex/tex_icon_engine");
        CUiManager.load_file_tex_pack("ui_tex/tex_icon_parts");
    }

    /// <summary>
    /// パーツの削除始める関数
    /// </summary>
    private void release_parts()
    {
        CUiManager.release_file_tex_pack("ui_tex/tex_icon_chassis");
        CUiManager.release_file_tex_pack("ui_tex/tex_icon_cunit");
        CUiManager.release_file_tex_pack("ui_tex/tex_icon_engine");
        CUiManager.release_file_tex_pack("ui_tex/tex_icon_parts");
    }
}
