/*
 * Runs the refuel screen. It waits for its menu prefab and fills in the cost and fuel figures. On
 * the confirm button it shows a full-tank notice, a coin-short platinum window, or a confirm
 * dialog that charges REFUEL_COST platinum coins. A confirmed refuel calls the Refuel API in a
 * coroutine while the mode sits in WAIT_API; in battle mode a second coroutine then sends the
 * continue-turn request. Most dialogs lead back to LOAD, which rereads the figures. The return key
 * or a Back-level API error sets RELEASE, which the owner reads through is_end.
 */
using System.Collections;
using static AGAPI;

public class CUiGarageShopFuel
{
    enum eMODE
    {
        LOAD = 0,
        IN,
        NORMAL,
        RECONFIRM_DIAG,  //補給確認
        ALREADY_FULL_DIAG, //満タン
        WAIT_API,
        COMPLETE_DIAG, //補給完了
        OUT,
        RELEASE,
		COIN_SHORT //コイン不足
    }
	
	/// <summary>
	/// Platinum coins charged per refuel; the menu shows this value and it is checked against the
	/// coin total.
	/// </summary>
	public static readonly int REFUEL_COST = 10;
	
    private CUiGarageShopPlatina           ShortCoinWindow;
    CUiGarageShopFuelMenu m_shop_fuel_menu;
    CUiMessageWindow m_mw;
    UnityEngine.Camera m_camera;
    LAYER m_layer;
    eMODE m_mode;
    /// <summary>
    /// Set by initialize_short; it makes a finished refuel close the whole screen instead of going
    /// back to the menu.
    /// </summary>
    bool m_is_new;
    bool m_is_refueled;
    /// <summary>
    /// Set by set_battle_mode; it switches fuel reads to GetFuelD and adds the continue-turn call
    /// after refuelling.
    /// </summary>
    bool m_is_battle;

    public void initialize(LAYER layer = LAYER.UI)
    {
        m_layer = layer;
        m_shop_fuel_menu = new CUiGarageShopFuelMenu();
        m_shop_fuel_menu.initialize();
        m_shop_fuel_menu.set_layer(m_layer);
        m_is_refueled = false;
        // The screen gets its own UI camera on the chosen layer; release deletes it.
        m_camera = GL.AddCameraUiEx(" for ShopFuel", m_layer);
        m_mode = eMODE.LOAD;
    }
    internal void initialize_short(LAYER layer = LAYER.UI)
    {
        initialize(layer);
        m_is_new = true;
    }
    public void release()
    {
        if (m_shop_fuel_menu != null)
        {
            m_shop_fuel_menu.release();
            m_shop_fuel_menu = null;
        }
        if (m_mw != null)
        {
            m_mw.release();
            m_mw = null;
        }
		if (ShortCoinWindow != null)
        {
            ShortCoinWindow.release();
            ShortCoinWindow = null;
        }
        GL.DeleteCameraEx(m_camera);
    }
    public void update()
    {
        // Once the prefab exists, the current fuel is pushed to the display every frame in any
        // mode, so the display follows changes made by the API calls.
        if (m_shop_fuel_menu != null && m_shop_fuel_menu.is_create() == true)
        {
            m_shop_fuel_menu.SetFuelNow(get_fuel());
        }
        switch (m_mode)
        {
            case eMODE.LOAD:
				// LOAD waits until the menu prefab is created. It then sets the cost, the cost
				// color (red when coins fall short, e.g. 9 against 10) and the max fuel, and moves
				// into IN on the same frame. The dialogs return here, so these figures are
				// refreshed after each one.
				if (m_shop_fuel_menu != null && m_shop_fuel_menu.is_create() == true)
                {
                    m_shop_fuel_menu.SetCost(REFUEL_COST);
                    m_shop_fuel_menu.SetCostColor((UserWork.PCoinTotal >= REFUEL_COST) ? UnityEngine.Color.white : UnityEngine.Color.red);
                    m_shop_fuel_menu.SetFuelMax(UserWork.GetFuelMax());
                    m_mode = eMODE.IN;
                    update_in();
                }
                break;
            case eMODE.IN:
                update_in();
                break;
            case eMODE.NORMAL:
                update_normal();
                break;
            case eMODE.RECONFIRM_DIAG:
                update_reconfirm_diag();
                break;
            case eMODE.ALREADY_FULL_DIAG:
                update_already_full_diag();
                break;
            case eMODE.COMPLETE_DIAG:
                update_complete_diag();
                break;
			// While the coin-short window is open, the fuel menu is hidden and cannot be touched;
			// both are restored when the window ends.
			case eMODE.COIN_SHORT://コイン不足
				ShortCoinWindow.update();
				if (ShortCoinWindow.is_end())
				{
					//終了
					ShortCoinWindow.release();
					ShortCoinWindow = null;
					//メニュー復活
					m_shop_fuel_menu.set_enable_touch(true);
					m_shop_fuel_menu.set_visible(true);
					
					m_mode = eMODE.LOAD;
				}				
				break;
        }
    }
	
	//INステータスでの処理
	void update_in()
	{
		// IN lasts until the menu reports normal; NORMAL then runs on the same frame.
		if (m_shop_fuel_menu.is_normal())
		{
			m_mode = eMODE.NORMAL;
			update_normal();
		}
	}
	
	//NORMALステータスでの処理
	void update_normal()
	{
		m_shop_fuel_menu.update();
        switch (InputManager.GetTouchBtnId(false))
        {
			case 0: break;
            case (int)EBTN.SHOP_FUEL_YES:
                if (InputManager.IsRelease(true))
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    // The checks run in order: a full tank takes precedence over a coin shortage,
                    // and the confirm dialog appears only when neither applies.
                    if (get_fuel() >= UserWork.GetFuelMax()) //すでに満タン
                    {
                        m_mw = new CUiMessageWindow();
                        m_mw.initialize(2, 1, LAYER.DIALOG);
                        m_mw.set_text("燃料は満タンです。\r\n燃料回復の必要はありません。");
                        m_mode = eMODE.ALREADY_FULL_DIAG;
                    }
					else if(UserWork.PCoinTotal < REFUEL_COST) //コイン不足
					{
						//ウィンドウ出す
						ShortCoinWindow = new CUiGarageShopPlatina();
						ShortCoinWindow.initialize_coin_short(LAYER.UI);
						//メニュー消す
						m_shop_fuel_menu.set_enable_touch(false);
						m_shop_fuel_menu.set_visible(false);
						//遷移
						m_mode = eMODE.COIN_SHORT;
					}
                    else //補給するならOK
                    {
                        m_mw = new CUiMessageWindow();
                        m_mw.initialize(0, 1, LAYER.DIALOG);
                        m_mw.set_text(
							string.Format(
								"プラチナコインを10消費して、\r\n" + 
								"燃料を最大値まで回復します。\r\n\r\n" + 
								"プラチナコイン\u3000\u3000{0}\u3000→\u3000{1}\r\n" +
								"燃料\u3000\u3000\u3000\u3000\u3000\u3000\u3000{2}\u3000→\u3000{3}",
								UT.itos_zen(UserWork.PCoinTotal,7),					//合字対応全角化
								UT.itos_zen(UserWork.PCoinTotal - REFUEL_COST,-7),
								UT.itos_zen(get_fuel(),7),					//合字対応全角化
								UT.itos_zen(get_fuel() + UserWork.GetFuelMax(),-7)));
                        m_mode = eMODE.RECONFIRM_DIAG;
                    }
                }
                break;
        }

		if (CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_mode = eMODE.RELEASE;
		}
	}
	
    void update_already_full_diag()
    {
        if (m_mw.is_end())
        {
            m_mw.release();
            m_mw = null;
            m_mode = eMODE.LOAD;
        }
    }
    void update_reconfirm_diag()
    {
        if (m_mw.is_end())
        {
            // Only the dialog's first button, MW_0_0, confirms; any other button closes the dialog
            // and goes back to LOAD.
            if (m_mw.get_press_button() == (int)EBTN.MW_0_0)
            {
                m_mw.release();
                m_mw = null;
                GL.StartCoroutine(refill_core());
                m_mode = eMODE.WAIT_API;
                return;
            }
            m_mw.release();
            m_mw = null;
            m_mode = eMODE.LOAD;
        }
    }

	//購入した場合の処理
	IEnumerator refill_core()
	{
        // The mode is already WAIT_API, so update does nothing until this coroutine sets the next
        // mode.
        Context<AGRefuelResult> refuel_context = Shop.Refuel();
        yield return GL.StartCoroutine(refuel_context.WaitForAPI());
		if(refuel_context.code == 0)
		{
			// Outside battle the result dialog is shown at once. In battle the continue-turn
			// request is sent first, and its coroutine shows the dialog.
			if(!m_is_battle)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NENRYOU_REPAIR);
				m_mw = new CUiMessageWindow();
				m_mw.initialize(2,1,LAYER.DIALOG);
				m_mw.set_text(string.Format("燃料を回復しました。\r\n現在の燃料\u3000{0}/{1}",get_fuel(),UserWork.GetFuelMax()));
				m_is_refueled = true;
				m_mode = eMODE.COMPLETE_DIAG;
			}
			else
			{
				GL.StartCoroutine(ContinueTurn());
				m_mode = eMODE.WAIT_API;
			}
		}
		else
		{
			// An Etc-level error returns without changing the mode, which stays WAIT_API; a
			// Back-level error ends the screen.
			if (refuel_context.errorLevel == APIErrorLevel.Etc)
			{
				yield break;
			}
			if(refuel_context.errorLevel == APIErrorLevel.Back)
			{
				m_mode = eMODE.RELEASE;
			}
		}
	}
	IEnumerator ContinueTurn()
	{
		// The continue request is built from the map's current quest, selected cell, encounter and
		// party ids.
		Context<AGFuel> continue_context = AGAPI.Map.QuestContinueTurn(new AGContinueInfo(){
			quest_id = GL.m_map.m_quest_id ,
			quest_map_mass_id = GL.m_map.m_select ,
			encount_id=GL.m_map.m_encount_id ,
			sp_party=GL.m_map.m_sp_party_id});
		yield return GL.StartCoroutine(continue_context.WaitForAPI());
		if(continue_context.code == 0)
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NENRYOU_REPAIR);
			m_mw = new CUiMessageWindow();
			m_mw.initialize(2,1,LAYER.DIALOG);
			m_mw.set_text(string.Format("燃料を回復し、\r\n戦闘継続の燃料を使用しました。\r\n現在の燃料\u3000{0}/{1}",get_fuel(),UserWork.GetFuelMax()));
			m_is_refueled = true;
			m_mode = eMODE.COMPLETE_DIAG;
		}
		else
		{
			if(continue_context.errorLevel == APIErrorLevel.Etc)
			{
				yield break;
			}
			if(continue_context.errorLevel == APIErrorLevel.Back)
			{
				m_mode = eMODE.RELEASE;
			}
		}
	}
	
    void update_complete_diag()
    {
        if (m_mw.is_end())
        {
            m_mw.release();
            m_mw = null;
            if (m_is_new)
            {
                m_mode = eMODE.RELEASE;
            }
            else
            {
                m_mode = eMODE.LOAD;
            }
            return;
        }
    }
    public bool is_end()
    {
        if (m_mode == eMODE.RELEASE)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True once any refuel in this screen's life has succeeded; nothing after initialize clears
    /// it.
    /// </summary>
    public bool is_refueled()
    {
        return m_is_refueled;
    }
    public void set_battle_mode()
    {
        m_is_battle = true;
    }
    /// <summary>
    /// Battle mode reads GetFuelD and otherwise GetFuel; the displays, the full-tank check and the
    /// dialogs all go through here.
    /// </summary>
    public int get_fuel()
    {
        if (m_is_battle == true)
        {
            return UserWork.GetFuelD();
        }
        return UserWork.GetFuel();
    }
}
