/// <summary>
/// Runs a garage screen that switches between an equip sub-screen and a custom sub-screen under a
/// shared tab bar. Call initialize before update; update dispatches on m_mode. Releasing button 247
/// in equip mode opens custom mode for the selected garage id, and releasing 275 in custom mode
/// goes back. Only one sub-screen is kept at a time: the one left is released and nulled. Once the
/// active sub-screen reports it has ended, the mode becomes RELEASE, update does nothing more and
/// is_end returns true.
/// </summary>
public class CUiGarageKuruma
{
	private CUiGarageKurumaTab mp_tab;
	private CUiGarageKurumaEquip mp_equip;
	private CUiGarageKurumaCustom mp_custom;
	/// <summary>
	/// Holds an eMODE value; RELEASE has no branch in update, so it is the final state.
	/// </summary>
	private int m_mode;

	private enum eMODE
	{
		EQUIP = 0,
		CUSTOM,
		RELEASE,
	}

	//コンストラクタ
	public CUiGarageKuruma()
	{
	}

	//初期化
	public void initialize()
	{
		mp_tab = new CUiGarageKurumaTab();
		mp_tab.initialize(0);

		mp_equip = new CUiGarageKurumaEquip();
		mp_equip.initialize();

		m_mode = (int)eMODE.EQUIP;
	}

	//解放
	public void release()
	{
		if (mp_tab != null)
		{
			mp_tab.release();
			mp_tab = null;
		}
		if (mp_equip != null)
		{
			mp_equip.release();
			mp_equip = null;
		}
		if (mp_custom != null)
		{
			mp_custom.release();
			mp_custom = null;
		}
	}

	//更新
	public void update()
	{
		switch (m_mode)
		{
			case (int)eMODE.EQUIP:
				_update_equip();
				break;
			case (int)eMODE.CUSTOM:
				_update_custom();
				break;
		}
	}

	//装備編成モードの更新
	private void _update_equip()
	{
		mp_equip.update();

		int btn_id = InputManager.GetTouchBtnId(false);

		switch (btn_id)
		{
			case 247:
				{
					if (InputManager.IsRelease(true))
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

						// The selected tank is read before mp_equip is released and nulled.
						int garage_id = mp_equip.select_tank;
						//カスタムモードに変更

						mp_equip.release();
						mp_equip = null;

						mp_custom = new CUiGarageKurumaCustom();
						mp_custom.initialize(true, garage_id);
						m_mode = (int)eMODE.CUSTOM;

						mp_tab.set_type(1);
						// Returning skips the is_end check, which would otherwise run on the equip
						// screen just set to null.
						return;
					}
				}
				break;
		}

		//編成モードを終了
		if (mp_equip.is_end())
		{
			m_mode = (int)eMODE.RELEASE;
		}
	}

	//カスタムモードの更新
	private void _update_custom()
	{
		mp_custom.update();

		// While is_gousei is true the tab is removed, and once is_gousei_end is true it is rebuilt
		// as type 1. The null checks stop it from being released or rebuilt again on every frame.
		if (mp_custom.is_gousei() && mp_tab != null)
		{
			mp_tab.release();
			mp_tab = null;
		}
		if (mp_custom.is_gousei_end() && mp_tab == null)
		{
			mp_tab = new CUiGarageKurumaTab();
			mp_tab.initialize(1);
		}

		int btn_id = InputManager.GetTouchBtnId(false);

		switch (btn_id)
		{
			//装備編成へ
			case 275:
				{
					if (InputManager.IsRelease(true))
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

						mp_custom.release();
						mp_custom = null;

						mp_equip = new CUiGarageKurumaEquip();
						mp_equip.initialize();

						m_mode = (int)eMODE.EQUIP;

						mp_tab.set_type(0);
						return;
					}
				}
				break;
		}

		//編成モードを終了
		if (mp_custom.is_end())
		{
			m_mode = (int)eMODE.RELEASE;
		}
	}

	//終了確認
	public bool is_end()
	{
		if (m_mode == (int)eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}

}
