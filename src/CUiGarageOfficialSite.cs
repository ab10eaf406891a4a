/*
 * Shows an OK/Cancel confirmation dialog and, if the player confirms, opens the official site with
 * Application.OpenURL. initialize builds the dialog and enters DIALOG mode. The owner then calls
 * update each frame until is_end reports true. Either button releases the dialog here, so release
 * only has work to do if the owner drops the screen while the dialog is still open.
 */
using UnityEngine;

/*---------------------------------------------------------------------------*/
// 公式サイト
/*---------------------------------------------------------------------------*/
public class CUiGarageOfficialSite
{
	// メンバ定義
	private CUiMessageWindow			m_dialog;			// ダイアログ
	/// <summary>
	/// Set to DIALOG by initialize; RELEASE is the final state and the only one is_end accepts.
	/// </summary>
	private eMODE						m_mode;				// モード

	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageOfficialSite()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public void initialize()
	{
		m_dialog = new CUiMessageWindow();
		m_dialog.initialize((int)BTN.OK_CANCEL, 1, LAYER.DIALOG);
		m_dialog.set_text("公式サイトへ遷移します。\r\nよろしいですか？");
		m_mode = eMODE.DIALOG;
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    解放
	/*------------------------------------------------------------------------*/
	public void release()
	{
		if (m_dialog != null) {
			m_dialog.release();
			m_dialog = null;
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public void update()
	{
		switch (m_mode) {
		case eMODE.DIALOG:
			update_dialog();
			break;
		}
	}
	
	private void update_dialog()
	{
		// Nothing happens until the dialog has finished. A finished dialog with any other button
		// leaves the mode unchanged, so polling continues.
		if (m_dialog.is_end() == true) {
			// GENE03 acts as confirm and GENE02 as cancel. Both release the dialog and null the
			// field, so a later release call does not free it a second time.
			if (m_dialog.get_press_button() == (int)BTN_ID.GENE03) {
				Application.OpenURL ("http://officialsite.example/");
				m_dialog.release();
				m_dialog = null;
				m_mode = eMODE.RELEASE;
				return;
			} else if (m_dialog.get_press_button() == (int)BTN_ID.GENE02) {
				m_dialog.release();
				m_dialog = null;
				m_mode = eMODE.RELEASE;
				return;
			}
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    終了確認
	/*------------------------------------------------------------------------*/
	public bool is_end()
	{
		if (m_mode == eMODE.RELEASE) {
			return true;
		}
		return false;
	}

	/// モード
	private enum eMODE
	{
		DIALOG = 0,			// ダイアログ
		RELEASE,			// 開放
	}
}
