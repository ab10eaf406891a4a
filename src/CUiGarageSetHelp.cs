/*
 * Two-level help browser: a list of sections, then the entries of the chosen section, then an HTML
 * page for the chosen entry. One CUiGarageSetHelpList is refilled for both list levels.
 * m_help_section_id records which section's entries are showing, so a pressed index can be mapped
 * back to its help record. update moves through the modes from LOAD to RELEASE. Return steps back
 * from entries to sections, and from sections out of the screen.
 */
using UnityEngine;
using System;
using System.Linq;

/*---------------------------------------------------------------------------*/
// ヘルプ
/*---------------------------------------------------------------------------*/
public class CUiGarageSetHelp
{
	// メンバ定義
	private CUiGarageSetHelpList			m_list;
	/// <summary>
	/// Not null only while in HTML mode, or briefly between creation and release.
	/// </summary>
	private CUiHtmlPage						m_page;
	private eMODE							m_mode;
	/// <summary>
	/// -1 while sections are listed; otherwise the id of the section whose entries fill the list.
	/// </summary>
	private int								m_help_section_id;
	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetHelp()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public void initialize()
	{
		m_list = new CUiGarageSetHelpList();
		m_list.initialize();
		m_list.set_title_text("ヘルプ");
		m_mode = eMODE.LOAD;
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    解放
	/*------------------------------------------------------------------------*/
	public void release()
	{
		if (m_list != null) {
			m_list.release();
			m_list = null;
		}
		if (m_page != null) {
			m_page.release();
			m_page = null;
		}
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public void update()
	{
		switch(m_mode) {
		// ロード
		case eMODE.LOAD:
			// The list must be normal before it is filled, because the text setters touch its
			// prefab and scroll.
			if (m_list.is_normal() == true) {
				normal_section_help();
				m_mode = eMODE.LIST_SECTION;
			}
			break;
		// 一覧（セクション）
		case eMODE.LIST_SECTION:
			update_section();
			break;
		// 一覧（ヘルプ）
		case eMODE.LIST_HELP:
			update_help();
			break;
		// HTML
		case eMODE.HTML:
			update_html();
			break;
		// アウトイベント
		case eMODE.OUT:
			// The list is released only after its out sequence reports it has ended.
			if (m_list.is_end() == true) {
				m_list.release();
				m_list = null;
				m_mode = eMODE.RELEASE;
			}
			break;
		}
	}

	private void update_section()
	{
		// 決定押下時
		if (m_list.get_scroll_press_button() >= 1000) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			int index = m_list.get_scroll_press_button() % 1000;
			int def_section = DATA.GetHelpSection()[index].id;
			normal_help(def_section);
			m_mode = eMODE.LIST_HELP;
		}

		// 前画面に戻る
		if (CUiGarage.is_press_return() == true) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			m_list.start_out();
			m_mode = eMODE.OUT;
		}
	}

	private void update_help()
	{
		// 決定押下時
		if (m_list.get_scroll_press_button() >= 1000) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			int index = m_list.get_scroll_press_button() % 1000;
			HELP_DATA[] helps = DATA.GetHelpData(m_help_section_id);
			// Uses the same GetHelpData array that normal_help listed, so an index maps to the
			// entry at that position. That entry's id is appended as the help_id query value.
			string url = GL.URL_API() + "help/index.php?help_id=" + helps[index].id;
			m_page = new CUiHtmlPage();
			m_page.initialize();
			m_page.set_url(url);
			Debug.Log("URL:" + url);
			m_mode = eMODE.HTML;
		}
		
		// 前画面に戻る
		if (CUiGarage.is_press_return() == true) {
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			normal_section_help();
			m_mode = eMODE.LIST_SECTION;
		}
	}

	private void update_html()
	{
		// Closing the page returns to the entry list, which still holds the entries because it was
		// not refilled.
		if (m_page.is_end() == true) {
			m_page.release();
			m_page = null;
			m_mode = eMODE.LIST_HELP;
		}
	}

	private void normal_section_help()
	{
		HELP_SECTION[] sections = DATA.GetHelpSection();
		m_help_section_id = -1;

		m_list.set_title_text("ヘルプ");
		// reset_scroll must come before the texts, because set_help_text writes into the rows that
		// reset_scroll creates.
		m_list.reset_scroll(sections.Length);
		for (int i = 0; i < sections.Length; i++) {
			m_list.set_help_text(i, sections[i].title);
		}
	}

	private void normal_help(int section_id)
	{
		m_help_section_id = section_id;
		HELP_DATA[] help_data = DATA.GetHelpData(section_id);
		// First throws InvalidOperationException if no section has this id. Here the id always
		// comes from the same section array.
		m_list.set_title_text(DATA.GetHelpSection().First(def_section => def_section.id == section_id).title);
		m_list.reset_scroll(help_data.Count());

		int count = 0;
		foreach (var def_help in help_data) {
			m_list.set_help_text(count, def_help.title);
			count++;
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
		LOAD = 0,			// ロード
		LIST_SECTION,		// 一覧（セクション）
		LIST_HELP,			// 一覧（ヘルプ）
		HTML,				// HTML
		OUT,				// アウトイベント
		RELEASE,			// 開放
	}
}
