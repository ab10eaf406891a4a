/*
 * Builds the shop top screen, a row of four icon buttons plus a navigation helper, and turns
 * touches on those buttons into a chosen slot. initialize fills m_cursor_id through button_pack,
 * one entry per button, and creates each CUiGarageShopButton from that entry; get_cursor later
 * maps the pressed slot back to it. Pressing the first button first compares the held part count
 * with the warehouse maximum. When the count is higher, a dialog opens through Message and
 * is_nodelete stops update until the dialog closes. An accepted press plays the OK sound and sets
 * mode to 9.
 */
using System.Collections;
using UnityEngine;

public class CUiGarageShopMenu : CUiPrefab
{
	//--------------------------------------------------
	enum eOBJECT_ID
	{
		SHOP = 0,
		MAX
	}
	//--------------------------------------------------
	CUiGarageShopButton[] m_button;
	CUiGarageNavi m_navi;

	int m_return_cursor;
	int m_max_button;
	int[] m_cursor_id;
	string[] m_button_id = new string[]{ "btn_withicon01", "btn_withicon02", "btn_withicon03", "btn_withicon04" };
	/// <summary>
	/// Capacity of m_cursor_id; slots at or beyond m_max_button keep -1.
	/// </summary>
	int m_button_id_max = 8;
	string m_pack = "ui_tex/tex_btn_withicon";
	/// <summary>
	/// True while the warehouse dialog is open; update returns at once until Message clears it.
	/// </summary>
	bool is_nodelete;
	//--------------------------------------------------
	public override void initialize()
	{
		CUiManager.add_prefab( this );
		m_return_cursor = 0;
		m_max_button = 0;
		
		m_cursor_id = new int[m_button_id_max];
		for( int i = 0; i < m_button_id_max; i++ )
		{
			m_cursor_id[i] = -1;
		}

		button_pack(0); // ガチャ
		// Each call appends one cursor id and increments m_max_button, so after these four calls
		// the count is 4 and m_cursor_id begins 0, 1, 2, 3.
		button_pack(1);
		button_pack(2);
		button_pack(3);

		m_button = new CUiGarageShopButton[m_max_button];

		for( int i = 0; i < m_max_button; i++ )
		{
			int id = m_cursor_id[i];
			m_button[i] = new CUiGarageShopButton();
			m_button[i].initialize();
			// The cursor id picks the button's object name from m_button_id, so every id given to
			// button_pack has to be below that array's length of four.
			m_button[i].set_type( m_max_button, i, m_button_id[id], m_pack );
		}
		
		m_navi = new CUiGarageNavi();
		m_navi.initialize( 700 );
	}
	//--------------------------------------------------
	public override void load()
	{
		CUiManager.load_file("shop_top", null);
		CUiManager.load_file_tex_pack(m_pack);
	}
	//--------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_top");

		//------ ナビ ------
		menu_prefab.FindText("text_shoptop01").SetText("ショップでは、プラチナコインやアイテムを購入したり、\r\nガチャで装備を整えたり、燃料を回復することができます。");
		//------------------

		// メニューオブジェクト
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.SHOP] = new GameObject2(menu_prefab.FindObject("navi_fukidashi"));
	}
	//--------------------------------------------------
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file("shop_top");
		CUiManager.release_file_tex_pack(m_pack);
		menu_prefab.Delete();

		for( int i = 0; i < m_max_button; i++ )
		{
			m_button[i].release_after();
		}

		m_navi.release();
	}
	//--------------------------------------------------
	public override void update()
	{
		if( is_nodelete )
		{
			return;
		}
		// While the tutorial waits on the item-buy step, button 1 runs its tutorial update; once
		// it returns true, the step is cleared to NONE.
		if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.ITEM_BUY && m_button[1].update_tutorial() )
		{
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
		}

		switch( InputManager.GetTouchBtnId( false ) )
		{
		case 0:
			break;

		// Touch ids 1000 to 1003 map to slots 0 to 3, and each acts only on release.
		case 1000:
			if( InputManager.IsRelease() )
			{
				var parts = UserWork.GetPartsNum
				(new ITEM_CATEGO[] {
					ITEM_CATEGO.CATEGO_T_SYASI,
					ITEM_CATEGO.CATEGO_T_ENGINE,
					ITEM_CATEGO.CATEGO_T_CUNIT,
					ITEM_CATEGO.CATEGO_T_KIJUU,
					ITEM_CATEGO.CATEGO_T_SE,
					ITEM_CATEGO.CATEGO_T_TAIHOU,
					ITEM_CATEGO.CATEGO_CHARA
				});
				// Counts held items across the listed categories. If the count exceeds
				// GetWarehouseMax(), the dialog opens and the press is dropped without changing
				// mode.
				if (UserWork.GetWarehouseMax() < parts)
				{
					GL.StartCoroutine(Message());
					this.is_nodelete = true;
					break;
				}
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_return_cursor = 0;
				mode = 9;
			}
			break;

		case 1001:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_return_cursor = 1;
				mode = 9;
			}
			break;

		case 1002:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_return_cursor = 2;
				mode = 9;
			}
			break;

		case 1003:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_return_cursor = 3;
				mode = 9;
			}
			break;
		}
	}
	private System.Collections.IEnumerator Message()
	{
		// Waits for the dialog to close, then clears is_nodelete so update takes input again.
		var dlg = CUiMessageWindow.ShowDialog("何でも倉庫に入る上限を超えているため\r\n異次元ガチャを回すことができません。\r\n何でも倉庫の拡張や、合成等で空きを\r\n確保してください。", BTN.CLOSE);
		yield return GL.StartCoroutine(dlg);
		this.is_nodelete = false;
	}
	//--------------------------------------------------
	void button_pack( int cursor_id )
	{
		// Appends at index m_max_button; the array holds m_button_id_max entries.
		m_cursor_id[m_max_button] = cursor_id;
		m_max_button++;
	}
	//--------------------------------------------------
	public int get_cursor()
	{
		// Example: after touch id 1002 is released, m_return_cursor is 2 and this returns
		// m_cursor_id[2], which is 2.
		return m_cursor_id[m_return_cursor];
	}
}
