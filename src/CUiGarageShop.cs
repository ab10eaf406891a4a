/*
 * Runs the garage shop as a small state machine: a menu screen hands control to one of four
 * sub-screens (gacha, item, fuel, platinum), and each sub-screen hands back to a newly built menu
 * when it ends. Only one screen object is held at a time, and the others stay null. The owner
 * calls initialize once, then calls update every frame and polls is_end. It then calls release,
 * which tears down whichever screen is still held.
 */
using UnityEngine;
using static AGAPI;

public class CUiGarageShop
{
    enum eMODE
    {
        MENU = 0,
        GACHA,
        ITEM,
        FUEL,
        PLATINA,
        RELEASE,
    }

    CUiGarageShopMenu m_shop_menu;
    CUiGarageGacha m_gacha;
    CUiGarageShopItem m_shop_item;
    CUiGarageShopFuel m_shop_fuel;
    CUiGarageShopPlatina m_shop_platina;
    /// <summary>
    /// Holds an eMODE value as an int; update uses it to pick which screen to drive.
    /// </summary>
    int m_mode;

    public CUiGarageShop()
    {
    }
    //初期化
    public void initialize()
    {
        m_shop_menu = new CUiGarageShopMenu();
        m_shop_menu.initialize();
        CUiGarage.reset_system_message();
        m_mode = (int)eMODE.MENU;
    }
    //解放
    public void release()
    {
        if (m_shop_menu != null)
        {
            m_shop_menu.release();
            m_shop_menu = null;
        }
        if (m_gacha != null)
        {
            m_gacha.release();
            m_gacha = null;
        }
        if (m_shop_item != null)
        {
            m_shop_item.release();
            m_shop_item = null;
        }
        if (m_shop_fuel != null)
        {
            m_shop_fuel.release();
            m_shop_fuel = null;
        }
        if (m_shop_platina != null)
        {
            m_shop_platina.release();
            m_shop_platina = null;
        }
    }
    //更新
    public void update()
    {
        // RELEASE has no case here, so once the return key has been taken the shop stops driving
        // screens and waits for the owner to see is_end and call release.
        switch (m_mode)
        {
            case (int)eMODE.MENU:
                update_menu();
                break;
            case (int)eMODE.GACHA:
                update_gacha();
                break;
            case (int)eMODE.ITEM:
                update_item();
                break;
            case (int)eMODE.FUEL:
                update_fuel();
                break;
            case (int)eMODE.PLATINA:
                update_platina();
                break;
        }
    }
    void update_menu()
    {
        m_shop_menu.update();
        // The menu's cursor picks the sub-screen: 0 gacha, 1 item, 2 fuel, 3 platinum. Each branch
        // releases the menu before building the next screen, then returns so no more input is read
        // this frame. Any other cursor value falls through to the return check below.
        if (m_shop_menu.is_end())
        {
            int item = m_shop_menu.get_cursor();
            if (item == 0)
            {
                m_shop_menu.release();
                m_shop_menu = null;
                m_gacha = new CUiGarageGacha();
                m_gacha.initialize();
                m_mode = (int)eMODE.GACHA;
                return;
            }
            else if (item == 1)
            {
                m_shop_menu.release();
                m_shop_menu = null;
                m_shop_item = new CUiGarageShopItem();
                m_shop_item.initialize();
                m_mode = (int)eMODE.ITEM;
                return;
            }
            else if (item == 2)
            {
                m_shop_menu.release();
                m_shop_menu = null;
                m_shop_fuel = new CUiGarageShopFuel();
                m_shop_fuel.initialize();
                m_mode = (int)eMODE.FUEL;
                return;
            }
            else if (item == 3)
            {
                m_shop_menu.release();
                m_shop_menu = null;
                m_shop_platina = new CUiGarageShopPlatina();
                // Only the platinum screen takes a layer argument; here it is drawn on the UI
                // layer.
                m_shop_platina.initialize(LAYER.UI);
                m_mode = (int)eMODE.PLATINA;
                return;
            }
        }

        // This check runs on frames where the menu has not ended, or has ended on a cursor value
        // no branch handles; the return key then ends the whole shop.
        if (CUiGarage.is_press_return())
        {
            SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
            m_mode = (int)eMODE.RELEASE;
        }
    }
    /// <summary>
    /// Each sub-screen update follows the same pattern: drive the screen, and once it reports its
    /// end, release it and rebuild the menu with a fresh instance and initialize, just as on first
    /// entry.
    /// </summary>
    void update_gacha()
    {
        m_gacha.update();
        if (m_gacha.is_end())
        {
            m_gacha.release();
            m_gacha = null;
            m_shop_menu = new CUiGarageShopMenu();
            m_shop_menu.initialize();
            m_mode = (int)eMODE.MENU;
        }
    }
    void update_item()
    {
        m_shop_item.update();
        if (m_shop_item.is_end())
        {
            m_shop_item.release();
            m_shop_item = null;
            m_shop_menu = new CUiGarageShopMenu();
            m_shop_menu.initialize();
            m_mode = (int)eMODE.MENU;
        }
    }
    void update_fuel()
    {
        m_shop_fuel.update();
        if(m_shop_fuel.is_end())
        {
            m_shop_fuel.release();
            m_shop_fuel = null;
            m_shop_menu = new CUiGarageShopMenu();
            m_shop_menu.initialize();
            m_mode = (int)eMODE.MENU;
        }
    }
    void update_platina()
    {
        m_shop_platina.update();
        if (m_shop_platina.is_end())
        {
            m_shop_platina.release();
            m_shop_platina = null;
            m_shop_menu = new CUiGarageShopMenu();
            m_shop_menu.initialize();
            m_mode = (int)eMODE.MENU;
        }
    }
    //終了取得
    public bool is_end()
    {
        // True only after the return key on the menu; ending a sub-screen never ends the shop.
        if (m_mode == (int)eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }
}
