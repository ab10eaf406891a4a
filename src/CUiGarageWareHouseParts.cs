/*
 * Runs the warehouse parts screen as a mode machine. LIST shows the first tab row and a parts
 * list. Button 582 replaces them with the second tab row and a customise layer (CUSTOM). In
 * CUSTOM, button 423 swaps the customise layer for a sell list (SELL), and in SELL, button 247
 * swaps back. Which sub-screens exist depends on the mode, so release null-checks each one.
 * RELEASE makes is_end true.
 */
using UnityEngine;

/**
* @brief 倉庫画面（パーツ）
*/
public class CUiGarageWareHouseParts
{
	enum eMODE
	{
		LIST = 0,		// パーツ選択
		SELL = 1,		// パーツ売却
		CUSTOM,			// パーツ強化
		RELEASE,
	}

	// 一行目
	private CUiGarageWareHousePartsTab1 m_tab1;
	// 二行目
	private CUiGarageWareHousePartsTab2 m_tab2;
	// パーツリスト(スクロール)
	private CUiGarageWareHousePartsSell m_parts_list;
	// 強化・廃棄レイヤー
	private CUiGarageKurumaCustom m_kuruma_custom;
	/// <summary>
	/// Holds an eMODE value. update has no RELEASE branch, so once the mode is RELEASE nothing runs
	/// until the owner releases the screen.
	/// </summary>
	private int m_mode;

	// 初期化
	public void initialize()
	{
		m_tab1 = new CUiGarageWareHousePartsTab1();
		m_tab1.initialize();

		m_parts_list = new CUiGarageWareHousePartsSell();
		m_parts_list.initialize_list();

		m_mode = (int)eMODE.LIST;
	}

	public void release()
	{
		if(m_tab1 != null)
		{
			m_tab1.release();
			m_tab1 = null;
		}
		if(m_tab2 != null)
		{
			m_tab2.release();
			m_tab2 = null;
		}
		if(m_parts_list != null)
		{
			m_parts_list.release();
			m_parts_list = null;
		}
		if(m_kuruma_custom != null)
		{
			m_kuruma_custom.release();
			m_kuruma_custom = null;
		}
	}

	public void update()
	{
		switch(m_mode)
		{
		case (int)eMODE.LIST:
			eup_list();
			break;
		case (int)eMODE.SELL:
			eup_sell();
			break;
		case (int)eMODE.CUSTOM:
			eup_custom();
			break;
		}
	}

	void eup_list()
	{
		m_parts_list.update();

		switch(InputManager.GetTouchBtnId(false))
		{
		//	入力待ち
		case 0:
			break;

		// 強化モードにする
		case 582:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				// The first tab row is replaced by the second, and the list by the customise
				// layer, so only the current mode's objects stay alive.
				m_tab1.release();
				m_tab1 = null;

				m_tab2 = new CUiGarageWareHousePartsTab2();
				m_tab2.initialize();

				m_parts_list.release();
				m_parts_list = null;

				m_kuruma_custom = new CUiGarageKurumaCustom();
				m_kuruma_custom.initialize(false, 0);

				m_mode = (int)eMODE.CUSTOM;

				// Leaving LIST, by either route, sets Menu.m_tutorial_break.
				Menu.m_tutorial_break = true;
			}
			break;
		}

		// Androidの戻るボタンなど、シーン遷移を戻します。
		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
			Menu.m_tutorial_break = true;
		}
	}

	void eup_sell()
	{
		m_parts_list.update();

		switch(InputManager.GetTouchBtnId(false))
		{
		//	入力待ち
		case 0:
			break;

		// レベル強化モードに切り替え
		case 247:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				m_tab2.set_gousei_mode();
				m_parts_list.release();
				m_parts_list = null;

				m_kuruma_custom = new CUiGarageKurumaCustom();
				m_kuruma_custom.initialize(false, 0);

				m_mode = (int)eMODE.CUSTOM;

				Menu.m_tutorial_break = true;
			}
			break;
		}

		// Androidの戻るボタンなど、シーン遷移を戻します。
		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}

	void eup_custom()
	{
		m_kuruma_custom.update();

		// 車の合成処理中だから、parts_tab2はオフっています
		// だが、戻ったときは売却モードで戻るためにもう一度Createする
		if(m_kuruma_custom.is_gousei() == true && m_tab2 != null)
		{
			m_tab2.release();
			m_tab2 = null;
		}

		if(m_kuruma_custom.is_gousei_end() == true && m_tab2 == null)
		{
			m_tab2 = new CUiGarageWareHousePartsTab2();
			m_tab2.initialize();
		}

		switch(InputManager.GetTouchBtnId(false))
		{
		//	入力待ち
		case 0:
			break;

		// 売却モードにする
		case 423:
			if(InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				m_tab2.set_sell_mode();

				m_kuruma_custom.release();
				m_kuruma_custom = null;
		
				m_parts_list = new CUiGarageWareHousePartsSell();
				m_parts_list.initialize_sell();


				m_mode = (int)eMODE.SELL;


				// Returning here is required, because m_kuruma_custom has just been set to null
				// and the is_end check below would dereference it.
				return;
			}
			break;
		}

		// When the customise layer ends, the whole parts screen goes to RELEASE.
		if(m_kuruma_custom.is_end() == true)
		{
			// 終了処理
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_mode = (int)eMODE.RELEASE;
		}
	}

	public bool is_end()
	{
		if(m_mode == (int)eMODE.RELEASE) return true;

		return false;
	}
}
