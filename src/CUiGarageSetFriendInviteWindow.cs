/*
 * Window prefab for the invite-code screen. It loads its layout file, builds the objects, and
 * fills three text fields: the count, the code and an item name. It follows the CUiPrefab
 * lifecycle: initialize registers it with CUiManager, which then drives load and create.
 * release_after undoes the registration, the file load and the created object. The owning screen
 * calls set once data arrives and begin_out to leave.
 */
using UnityEngine;

/*---------------------------------------------------------------------------*/
// 招待コードセットウインドウ
/*---------------------------------------------------------------------------*/
public class CUiGarageSetFriendInviteWindow : CUiPrefab
{
	/*!-----------------------------------------------------------------------*/
	/// @brief    コンストラクタ
	/*------------------------------------------------------------------------*/
	public CUiGarageSetFriendInviteWindow()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    初期化
	/*------------------------------------------------------------------------*/
	public override void initialize()
	{
		// Only registers the window. load and create run later through the manager, so menu_prefab
		// does not exist yet when initialize returns.
		CUiManager.add_prefab(this);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    ファイル読み込み
	/*------------------------------------------------------------------------*/
	public override void load()
	{
		CUiManager.load_file("option_gaiyousyousai_syoutai", "textmesh");
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    オブジェクト生成
	/*------------------------------------------------------------------------*/
	public override void create()
	{
		// menu_prefab must exist before the FindObject lookups below and before set, which
		// searches it for its text objects.
		menu_prefab = CUiManager.create_object("option_gaiyousyousai_syoutai");
		mode = 4;

		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));
		// visible_object[0] is the object whose animation start_in_before stops.
		visible_object = new GameObject2[3];
		visible_object[0] = new GameObject2(menu_prefab.FindObject("btn_option_gaiyou_syoutaicopy"));
		visible_object[1] = new GameObject2(menu_prefab.FindObject("listber_option_gaiyou_long"));
		visible_object[2] = new GameObject2(menu_prefab.FindObject("listber_option_gaiyou_short"));

		set(string.Empty, -1);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    インイベント前処理
	/*------------------------------------------------------------------------*/
	public override void start_in_before()
	{
		// Stops the animation on visible_object[0] before the in sequence begins.
		visible_object[0].StopAnim(false);
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    開放（後）
	/*------------------------------------------------------------------------*/
	public override void release_after()
	{
		// Unregisters the window first, then releases the layout file and deletes the created
		// object.
		CUiManager.remove_prefab(this);
		CUiManager.release_file("option_gaiyousyousai_syoutai");
		menu_prefab.Delete();
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    更新
	/*------------------------------------------------------------------------*/
	public override void update()
	{
	}

	/*!-----------------------------------------------------------------------*/
	/// @brief    変更
	/*------------------------------------------------------------------------*/
	internal void set(string p_code, int count)
	{
		// Searches menu_prefab, so set works only after create. The owning screen waits for
		// is_normal before calling it.
		Text text_count = Text.Find(menu_prefab, "text_num_ninnzuu");
		// A negative count gives empty text. For example, 3 shows "3" and -1 shows "". create
		// passes -1, so the field starts blank.
		string str_count = (count >= 0) ? count.ToString() : string.Empty;
		text_count.SetText(str_count);

		Text text_code = Text.Find(menu_prefab, "text_num_syoutai_code01");
		text_code.SetText(p_code);

		Text text_item = Text.Find(menu_prefab, "text_mozi_item");
		// The item text comes from a fixed GDCItemData id and does not depend on the arguments.
		GDCItemData item = new GDCItemData (59);
		text_item.SetText(item.Name());
	}

	internal void begin_out()
	{
		// Sets the base-class mode. The owning screen then waits for is_end before releasing the
		// window.
		mode = 7;
	}
}
