/*
 * Drives the garage warehouse menu as a small state machine. It opens on a top selection panel,
 * switches to one of four sub-warehouse panels when a button is released, and goes back to a new
 * top panel once that sub-panel reports it has ended. Each transition releases the outgoing panel
 * and nulls its field before creating the next, so only one panel is alive at a time. The owner
 * calls initialize, then update each frame and polls is_end, and finally release. The static
 * warehouse_system_message posts the storage usage line, and the character panel also calls it.
 */
using UnityEngine;

/// <summary>
/// 車庫倉庫
/// </summary>
public class CUiGarageWareHouse
{
    /// <summary>
    /// メニューモード
    /// </summary>
    private enum eMODE
    {
        TOP,
        PARTS,
        CHARA,
        ITEM,
        KIRIHUDA,
        RELEASE,
    }

    /// <summary>
    /// Touch button IDs as returned by InputManager.GetTouchBtnId; update_select compares them to
    /// pick the sub-warehouse to open.
    /// </summary>
    private const int BTN_PARTS_WAREHOUSE = 87;         // パーツの倉庫ボタン
    private const int BTN_CHARA_WAREHOUSE = 88;         // キャラクターの倉庫ボタン
    private const int BTN_ITEM_WAREHOUSE = 89;          // 釘の倉庫ボタン
    private const int BTN_KIRIHUDA_WAREHOUSE = 90;      // キリフダの倉庫ボタン

    private CUiGarageWareHouseTop m_top;                //！車庫そうこの最初(一覧)
    private CUiGarageWareHouseParts m_parts;            //！車庫そうこのパーツ
    private CUiGarageWareHouseChara m_chara;            //！車庫そうこのキャラ
    private CUiGarageWareHouseItem m_item;              //！車庫そうことくぎ
    private CUiGarageWareHouseKirihuda m_kirihuda;      //！車庫そうこのキリフダ 
    private int m_mode = (int)eMODE.TOP;                //!モード

    public CUiGarageWareHouse()
    {

    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize()
    {
        //最初の（選択画面）を作る 
        m_top = new CUiGarageWareHouseTop();
        // Only the top panel is built here; sub-panels are created by update_select when chosen.
        m_top.initialize();
        m_mode = (int)eMODE.TOP;
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void release()
    {
        // Each panel is null-checked and nulled, so release works from any mode and a second call
        // does nothing.
        if (m_top != null)
        {
            m_top.release();
            m_top = null;
        }
        if (m_parts != null)
        {
            m_parts.release();
            m_parts = null;
        }
        if (m_chara != null)
        {
            m_chara.release();
            m_chara = null;
        }
        if (m_item != null)
        {
            m_item.release();
            m_item = null;
        }
        if (m_kirihuda != null)
        {
            m_kirihuda.release();
            m_kirihuda = null;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void update()
    {
        switch (m_mode)
        {
            case (int)eMODE.TOP:
                {
                    update_select();
                }
                break;
            case (int)eMODE.PARTS:
                {
                    hyouzi_select_parts();
                }
                break;
            case (int)eMODE.CHARA:
                {
                    hyouzi_select_chara();
                }
                break;
            case (int)eMODE.ITEM:
                {
                    hyouzi_select_Item();
                }
                break;
            case (int)eMODE.KIRIHUDA:
                {
                    hyouzi_select_kirihuda();
                }
                break;
        }
    }


    /// <summary>
    /// 倉庫選択
    /// </summary>
    private void update_select()
    {
        //入力を取る
        int ret = InputManager.GetTouchBtnId(false);
        // Buttons act only on touch release, not on press. The return after each switch skips the
        // back-button check below for that frame.
        switch (ret)
        {
            case 0: //何もなし
                break;
            case BTN_PARTS_WAREHOUSE: // パーツの倉庫UI
                if (InputManager.IsRelease(true)) // タッチ解除
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The top panel is released before the parts panel is created; the three cases
                    // below use the same order.
                    m_top.release();
                    m_top = null;
                    m_parts = new CUiGarageWareHouseParts();
                    m_parts.initialize();
                    m_mode = (int)eMODE.PARTS;
                    // Only the parts path and the back path set this tutorial flag; the chara,
                    // item and kirihuda paths leave it as it is.
                    Menu.m_tutorial_break = true;
                    return;
                }
                break;
            case BTN_CHARA_WAREHOUSE: // キャラクターの倉庫UI
                if (InputManager.IsRelease(true)) // タッチ解除
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_top.release();
                    m_top = null;
                    m_chara = new CUiGarageWareHouseChara();
                    m_chara.initialize();
                    m_mode = (int)eMODE.CHARA;
                    return;
                }
                break;
            case BTN_ITEM_WAREHOUSE: // 釘の倉庫UI
                if (InputManager.IsRelease(true)) // タッチ解除
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_top.release();
                    m_top = null;
                    m_item = new CUiGarageWareHouseItem();
                    m_item.initialize();
                    m_mode = (int)eMODE.ITEM;
                    return;
                }
                break;
            case BTN_KIRIHUDA_WAREHOUSE: // キリフダの倉庫UI
                if (InputManager.IsRelease(true)) // タッチ解除
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    m_top.release();
                    m_top = null;
                    m_kirihuda = new CUiGarageWareHouseKirihuda();
                    m_kirihuda.initialize();
                    m_mode = (int)eMODE.KIRIHUDA;
                    return;
                }
                break;
        }
        // This only marks RELEASE; m_top stays alive until release is called.
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_mode = (int)eMODE.RELEASE;
            Menu.m_tutorial_break = true;
        }
    }


    /// <summary>
    /// パーツ倉庫
    /// </summary>
    private void hyouzi_select_parts()
    {
        // The sub-panel runs its frame first and is only then asked whether it ended, so its last
        // frame still runs before it is torn down and a fresh top panel is built; the other three
        // handlers follow the same pattern.
        m_parts.update();
        if (m_parts.is_end() == true)
        {
            m_parts.release();
            m_parts = null;
            //最初の状態に戻る
            m_top = new CUiGarageWareHouseTop();
            m_top.initialize();
            m_mode = (int)eMODE.TOP;
        }
    }

    /// <summary>
    /// キャラ倉庫
    /// </summary>
    private void hyouzi_select_chara()
    {
        m_chara.update();
        if (m_chara.is_end() == true)
        {
            m_chara.release();
            m_chara = null;
            //最初の状態に戻る
            m_top = new CUiGarageWareHouseTop();
            m_top.initialize();
            m_mode = (int)eMODE.TOP;
        }
    }

    /// <summary>
    /// 釘倉庫
    /// </summary>
    private void hyouzi_select_Item()
    {
        m_item.update();
        if (m_item.is_end() == true)
        {
            m_item.release();
            m_item = null;
            //最初の状態に戻る
            m_top = new CUiGarageWareHouseTop();
            m_top.initialize();
            m_mode = (int)eMODE.TOP;
        }
    }

    /// <summary>
    /// キリフダ倉庫
    /// </summary>
    private void hyouzi_select_kirihuda()
    {
        m_kirihuda.update();
        if (m_kirihuda.is_end() == true)
        {
            m_kirihuda.release();
            m_kirihuda = null;
            //最初の状態に戻る
            m_top = new CUiGarageWareHouseTop();
            m_top.initialize();
            m_mode = (int)eMODE.TOP;
        }
    }

    /// <summary>
    /// 終了したかどうか
    /// </summary>
    public bool is_end()
    {
        if (m_mode == (int)eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 倉庫の使用容量
    /// </summary>
    public static void warehouse_system_message()
    {
        // user counts the listed part categories plus characters, parts counts DATA.FILTER_PARTS,
        // and chara is their difference. Example: max 100, user 80, parts 60 gives chara 20 and
        // space 20.
        int max = UserWork.GetWarehouseMax();
        int user = UserWork.GetPartsNum(new ITEM_CATEGO[] {
                    ITEM_CATEGO.CATEGO_T_SYASI,
                    ITEM_CATEGO.CATEGO_T_ENGINE,
                    ITEM_CATEGO.CATEGO_T_CUNIT,
                    ITEM_CATEGO.CATEGO_T_KIJUU,
                    ITEM_CATEGO.CATEGO_T_SE,
                    ITEM_CATEGO.CATEGO_T_TAIHOU,
                    ITEM_CATEGO.CATEGO_CHARA});
        int parts = UserWork.GetPartsNum(DATA.FILTER_PARTS);
        int chara = user - parts;
        int space = max - user;
        // When space is 0 or negative, for example max 100 with user 100, the free count is
        // wrapped in a red color tag.
        if (space > 0)
        {
            CUiGarage.set_system_message(string.Format("倉庫内状況：{0}　（パーツ：{1}　キャラ：{2}　空き：{3}）", user, parts, chara, space));
        }
        else
        {
            CUiGarage.set_system_message(string.Format("倉庫内状況：{0}　（パーツ：{1}　キャラ：{2}　<color=red>空き：{3}</color>）", user, parts, chara, space));
        }
    }
}
