/*
 * Left panel of the item storage screen, showing the selected item's sale value, name, description
 * and card image, or a no-items message. The owning controller calls set_item with an item id or
 * -1. m_select_id remembers that value so start_in_after can show the icon once the intro
 * animation has ended, because set_item shows the icon only when is_anim_end is true. The card
 * texture pack loaded in load is the one get_texture draws from, and release_after frees it by the
 * same path.
 */
using UnityEngine;

//==============================================================================
	/**
	@brief	倉庫アイテム　左ウィンドウ
	**/
//==============================================================================

public class CUiGarageWareHouseItemL : CUiPrefab 
{
	//==========================================================================
	/**
	@brief	パーツのID
	**/
	//==========================================================================
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		ICON,

		MAX
	}

	//==========================================================================
	/**
	@brief	テキストのID
	**/
	//==========================================================================
	private enum eTEXT_ID
	{
		TEXT_URINE_NUM = 0,
		TEXT_ITEM_NAME,
		TEXT_ITEM_KAISETU,
		TEXT_GAITOU_NASI,
	
		MAX
	}

	/// <summary>
	/// Path of the card texture pack. It is set in initialize and used by load, get_texture and
	/// release_after, so initialize must run first.
	/// </summary>
	private string m_tex_pack_path;

	/// <summary>
	/// -1 means no item is shown; start_in_after checks it.
	/// </summary>
	private int m_select_id;

	/// <summary>
	/// Indexed by eTEXT_ID and filled in create.
	/// </summary>
	private Text[] m_tab_text = new Text[(int)eTEXT_ID.MAX];
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		
		m_tex_pack_path = "ui_tex/tex_card";

		m_select_id = -1;
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void load()
	{
		//=== 読み込み ===
		CUiManager.load_file("souko_item", "textmesh");

		CUiManager.load_file_tex_pack(m_tex_pack_path);
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object("souko_item");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_souko_item"));
		menu_object[(int)eOBJECT_ID.ICON] = new GameObject2(menu_prefab.FindObject("bg_souko_itemdummy"));
		// The icon stays hidden until an item is set.
		menu_object[(int)eOBJECT_ID.ICON].SetVisible( false , false);

		FindList.Text(menu_prefab, ref m_tab_text,
			new FindList((int)eTEXT_ID.TEXT_URINE_NUM	, "text_urinenum"),		// 売却値
			new FindList((int)eTEXT_ID.TEXT_ITEM_NAME	, "text_shop_item_buy_name"),		// 名称
			new FindList((int)eTEXT_ID.TEXT_ITEM_KAISETU	, "text_item_kaisetu"),		// 説明
			new FindList((int)eTEXT_ID.TEXT_GAITOU_NASI	, "text_item_none")		// 該当なし

		);

		//=== テキスト ===
		m_tab_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetText("アイテムがありません");

	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public override void release()
	{
		// Hides the icon before the base release runs.
		menu_object[(int)eOBJECT_ID.ICON].SetVisible( false , false);

		base.release();
	}

	//--------------------------------------------------------------------------
	//! @brief	開放処理
	//--------------------------------------------------------------------------
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		//=== 破棄 ===
		CUiManager.release_file("souko_item");
		CUiManager.release_file_tex_pack(m_tex_pack_path);
		
		//=== プレハブ削除 ===
		menu_prefab.Delete();
	}

	//--------------------------------------------------------------------------
	//! @brief	開始演出後の処理
	//--------------------------------------------------------------------------
	public override void start_in_after()
	{
		// Applies what set_item skipped during the intro: when an item is selected, the icon is
		// shown and the no-items text hidden.
		if (m_select_id >= 0)
		{
			menu_object[(int)eOBJECT_ID.ICON].SetVisible( true , false);
			m_tab_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible( false );
		}
	}

	//--------------------------------------------------------------------------
	//! @brief	カード画像読み込み処理
	//!
	//! @param[in]	path			リソース名
	//-------------------------------------------------------------------------
	private Texture2D get_texture( string path )
	{
		return CUiManager.create_texture_pack( path, m_tex_pack_path );
	}

	// ===========================================================================
	/**
	@brief		アイテムをセットします
	@param		item_id		アイテムID
	@return		なし
	**/
	// ===========================================================================
	public void set_item( int item_id )
	{
		m_select_id = item_id;
		if( item_id < 0 )
		{
			// The no-items text appears only once the intro has ended, but the other fields and
			// the icon are reset regardless.
			if( is_anim_end() == true )
			{
				m_tab_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible( true );
			}
			m_tab_text[(int)eTEXT_ID.TEXT_URINE_NUM].SetText("0");
			m_tab_text[(int)eTEXT_ID.TEXT_ITEM_NAME].SetText(string.Empty);
			m_tab_text[(int)eTEXT_ID.TEXT_ITEM_KAISETU].SetText("アイテムがありません");
			menu_object[(int)eOBJECT_ID.ICON].SetVisible( false , false);
			return;
		}
		if( is_anim_end() == true )
		{
			menu_object[(int)eOBJECT_ID.ICON].SetVisible( true , false);
		}
		// The no-items text is hidden whatever the animation state.
		m_tab_text[(int)eTEXT_ID.TEXT_GAITOU_NASI].SetVisible( false );

		//--- データセット ---
		GDCItemData item_data = new GDCItemData(item_id);

		m_tab_text[(int)eTEXT_ID.TEXT_URINE_NUM].SetText( item_data.GetUrine() );
		m_tab_text[(int)eTEXT_ID.TEXT_ITEM_NAME].SetText(item_data.CardDispName());
		m_tab_text[(int)eTEXT_ID.TEXT_ITEM_KAISETU].SetText(item_data.Commentary);

		//=== アイコン ===
		GameObject dummy = menu_prefab.FindObject("bg_souko_itemdummy");
		// The image path is built from the SM_DOUGU icon value and loaded from this panel's
		// texture pack.
		var card_path = UT.GetCardBigPath3(item_data.GetSM_DOUGU().icon);
		UT.SetTexture( dummy, get_texture( card_path ) );
	}
}
