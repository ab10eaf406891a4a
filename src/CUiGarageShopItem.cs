/*
 * Runs the item shop. It fetches the shop's item list from the API and shows it with five
 * selectable slots. The plus button opens a quantity picker bounded by the gold available and a
 * 999 holding cap. Confirming the quantity sends a purchase request from a coroutine; during the
 * tutorial no request is sent and gold is reduced locally instead. While a coroutine runs the mode
 * stays WAIT_API, which update ignores. A failed list fetch or the return key sets RELEASE, which
 * the owner reads through is_end.
 */
using System.Collections;
using static AGAPI;

public class CUiGarageShopItem
{
    enum eMODE
    {
        ITEM = 0,
        SET_NUM,
        DIALOG,
        WAIT_API,
        RELEASE,
    }

    CUiGarageShopItemL m_shop_item_list;
    CUiGarageWareHouseItemSetNum m_set_num;
    CUiMessageWindow m_dialog;
    AGShopItem[] m_item_list;
    int m_item_cursor;
    /// <summary>
    /// Holds an eMODE value as an int.
    /// </summary>
    int m_mode;
    /// <summary>
    /// Cap on how many of one item the player may hold; it bounds the picker and is also passed to
    /// the list.
    /// </summary>
    int m_max_num = 999;

    //初期化
    public void initialize()
    {
        // The list is fetched asynchronously, so update does nothing until create_item_list sets
        // ITEM or RELEASE.
        m_item_cursor = 0;
        GL.StartCoroutine(create_item_list());
        m_mode = (int)eMODE.WAIT_API;
    }
    //解放
    public void release()
    {
        if (m_shop_item_list != null)
        {
            m_shop_item_list.release();
            m_shop_item_list = null;
        }
        if (m_set_num != null)
        {
            m_set_num.release();
            m_set_num = null;
        }
        if (m_dialog != null)
        {
            m_dialog.release();
            m_dialog = null;
        }
    }
    //更新
    public void update()
    {
        switch (m_mode)
        {
            case (int)eMODE.ITEM:
                update_item();
                break;
            case (int)eMODE.SET_NUM:
                update_set_num();
                break;
            case (int)eMODE.DIALOG:
                update_dialog();
                break;
        }
    }
    void update_item()
    {
        int id = InputManager.GetTouchBtnId(false);
        switch (id)
        {
            case 0:
                break;
            case (int)EBTN.GW_SI_ITEM_1:
            case (int)EBTN.GW_SI_ITEM_2:
            case (int)EBTN.GW_SI_ITEM_3:
            case (int)EBTN.GW_SI_ITEM_4:
            case (int)EBTN.GW_SI_ITEM_5:
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
                    // Buttons GW_SI_ITEM_1 to GW_SI_ITEM_5 map to cursor 0 to 4, and the cursor
                    // indexes m_item_list.
                    m_item_cursor = 0;
                    if (id == (int)EBTN.GW_SI_ITEM_2) m_item_cursor = 1;
                    if (id == (int)EBTN.GW_SI_ITEM_3) m_item_cursor = 2;
                    if (id == (int)EBTN.GW_SI_ITEM_4) m_item_cursor = 3;
                    if (id == (int)EBTN.GW_SI_ITEM_5) m_item_cursor = 4;
                    m_shop_item_list.set_select_item(m_item_cursor);
                }
                break;
            case (int)EBTN.GW_SI_PLUS:
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    int item_id = m_item_list[m_item_cursor].item_id;
                    int item_price = m_item_list[m_item_cursor].gold;
                    // The upper bound is the lesser of how many the gold buys and the room left
                    // under m_max_num. For example, gold 500 at price 120 buys 4, and a holding of
                    // 997 leaves room for 2, so the picker allows 1 to 2. When the bound is 0, the
                    // minimum drops to 0 as well.
                    int w_num = (UserWork.Gold) / item_price;
                    int h_num = m_max_num - UserWork.GetItemNum(item_id);
                    int max_num = 0;
                    if (w_num < h_num)
                    {
                        max_num = w_num;
                    }
                    else
                    {
                        max_num = h_num;
                    }
                    int min = 1;
					if(max_num == 0)
					{
						min = 0;
					}

                    // The list is locked while the picker is open. Cancel unlocks it at once,
                    // while OK leaves it locked until send_buy finishes.
                    m_set_num = new CUiGarageWareHouseItemSetNum();
                    m_set_num.initialize(item_id, item_price, min, max_num);
                    m_shop_item_list.set_enable_touch(false);
                    m_mode = (int)eMODE.SET_NUM;
                    Menu.m_tutorial_break = true;
                }
                break;
        }

        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_mode = (int)eMODE.RELEASE;
        }
    }
    void update_set_num()
    {
        int id = InputManager.GetTouchBtnId(false);
        switch (id)
        {
            case 0:
                break;
            case (int)EBTN.SW_I_OK:
                if (InputManager.IsRelease(true))
                {
                    //購入ボタンを押下する
                    int item_num = m_set_num.get_buy_num();
                    //決定押したか
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The count is read from the picker before it is released, then passed with
                    // the chosen item's id and price to send_buy.
                    m_set_num.release();
                    m_set_num = null;
                    m_mode = (int)eMODE.WAIT_API;

                    AGShopItem item = m_item_list[m_item_cursor];
                    GL.StartCoroutine(send_buy(item.item_id, item_num, item.gold));
                    return;
                }
                break;
            case (int)EBTN.SW_I_CANCEL:
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                    m_set_num.release();
                    m_set_num = null;
                    m_shop_item_list.set_enable_touch(true);
                    m_mode = (int)eMODE.ITEM;
                    return;
                }
                break;
        }
    }
    void update_dialog()
    {
        if (m_dialog.is_end())
        {
            m_dialog.release();
            m_dialog = null;
            m_shop_item_list.set_enable_touch(true);
            m_shop_item_list.set_item_list(m_item_list);
            m_item_cursor = 0;
            m_shop_item_list.set_select_item(m_item_cursor);
            m_mode = (int)eMODE.ITEM;
        }
    }
    //アイテム一覧情報取得
    IEnumerator create_item_list()
    {
        Context_ArrayT<AGShopItem> item_context = Shop.GetList();
        yield return GL.StartCoroutine(item_context.WaitForAPI());

        // Any non-zero code ends the item shop without building a list.
        if (item_context.code != 0)
        {
            m_mode = (int)eMODE.RELEASE;
        }
        else
        {
            //アイテムリストを情報を作成
            m_item_list = new AGShopItem[item_context.value.Length];
            // Only gold and item_id are copied from each returned entry, into new objects.
            int idx = 0;
            foreach (AGShopItem _item in item_context.value)
            {
                m_item_list[idx] = new AGShopItem();
                m_item_list[idx].gold = _item.gold;
                m_item_list[idx].item_id = _item.item_id;
                idx++;
            }
            //アイテムリストを作成
            m_shop_item_list = new CUiGarageShopItemL();
            m_shop_item_list.initialize(m_item_list, m_max_num);
            m_mode = (int)eMODE.ITEM;
            Menu.m_tutorial_break = true;
        }
    }

    //決定
    IEnumerator send_buy(int id, int num, int price)
    {
        // The tutorial flag is read once, before the request, and used again after it.
        bool is_tutorial = Menu.IsTutorial();
        if (!is_tutorial)//ティーチング時はAPI送信しない
        {
            Context<AGShopItemResult> ctx = Shop.PurchaseItem(id, num);
            yield return GL.StartCoroutine(ctx.WaitForAPI());

            if (ctx.code != 0)
            {
                // On failure the mode goes back to ITEM and the list becomes touchable again.
                m_shop_item_list.set_enable_touch(true);
                m_mode = (int)eMODE.ITEM;
                yield break;
            }
        }

        // After a successful purchase, or in the tutorial, the list is refreshed from m_item_list
        // and the selection goes back to the first item.
        m_shop_item_list.set_enable_touch(true);
        m_shop_item_list.set_item_list(m_item_list);
        m_item_cursor = 0;
        m_shop_item_list.set_select_item(m_item_cursor);
        m_mode = (int)eMODE.ITEM;

        if (is_tutorial)
        {
            Menu.m_tutorial_break = true;

            // In the tutorial, one item's price is taken from local gold, and only when the gold
            // covers it.
            if (UserWork.Gold >= price)
            {
                UserWork.Gold -= price;
            }
        }
    }
    public bool is_end()
    {
        // True only after a failed list fetch or the return key.
        if (m_mode == (int)eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }
}
