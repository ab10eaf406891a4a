/*
 * Shows the purchasable items passed to initialize as a scrolling list, one row per entry, with
 * each row's value, price and bonus amount. initialize stores the array and registers the prefab
 * with CUiManager, which then drives load, create, start_in_after and release_after. The static
 * m_coin_buy is true from initialize until release_after, so other code can check whether this
 * screen is open. The scrollbar stays hidden from create until start_in_after.
 */
using UnityEngine;

//プラチナーリング購入物品リストUI画面クラス
public class CUiGarageShopPlatinaBuy : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,				//ウィンドウ背景

		MAX
	}

	private InAppBilling.ItemInfo[] itemInfo;	//購入物品情報(本番用)
	private bool		bDummyIsLoaded = false;	//ダミーファイル読み込みフラグ

	public static bool m_coin_buy = false;	// 購入ボタンかゲームコインボタンどちらかを選択した

	public CUiGarageShopPlatinaBuy()
	{
	}

	internal void initialize(InAppBilling.ItemInfo[] ItemInfo)
	{
		itemInfo = ItemInfo;
		CUiManager.add_prefab(this);

		// Set here and cleared in release_after, so it is true only while this screen is
		// registered.
		m_coin_buy = true;
	}

	public override void load()
	{
		CUiManager.load_file("shop_item_buy", null);
		// Keeps whether the dummy file loaded, so release_after releases it only in that case.
		bDummyIsLoaded = CUiManager.load_file("dummy", null);
		CUiManager.load_file("shop_item_buy_list", "textmesh");
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_item_buy");
		menu_object = new GameObject2[1] {
			new GameObject2(menu_prefab.FindObject("list_listarea")),
		};

		// Hidden during creation; start_in_after turns it back on.
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),false);					//スクロールバー表示を消す

		scroll = new CUiScroll();
		// Makes one list row per item, each 100 units high, so itemInfo must be set by initialize
		// before create runs.
		scroll.initialize(0, SCROLL_TYPE.NORMAL, itemInfo.Length,
			100, menu_prefab, "shop_item_buy_list");		// リストで1つのオブジェクトの高さ
		scroll.set_scroll_rest(11, 95, 1125, 555);

		//スクロール表示のセットアップ
		for (int i = 0; i < itemInfo.Length; i++)
		{
			GameObject2 ltObject = scroll.get_list_object(i);

			// 表示するアイテム情報
			Text.Find( ltObject, "num_shop_item_money" ).SetText( itemInfo[i].Value );		// 表示するアイテム価格(ゲームコイン相当量)
			Text.Find( ltObject, "num_shop_item_sheet" ).SetText( itemInfo[i].Price );		// 表示するアイテム価格(人民元)

			// お得領域を表示
			int num = itemInfo[i].Value - itemInfo[i].Price * itemInfo[0].Value / itemInfo[0].Price;
			// Bonus is the row's value minus what its price would buy at the first item's rate, in
			// integer math with multiplication first. Example: item 0 is 60 for 6, item i is 330
			// for 30, so 330 - 30*60/6 = 30. Row 0 always gets 0. An empty array runs no rows.
			Text.Find( ltObject, "num_shop_item_sheet2" ).SetText( num ); 					// お得領域
		}
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("shop_item_buy");		//メニューデータリリース
		if (bDummyIsLoaded)		//ダミーファイルロードされていたら
			CUiManager.release_file("dummy");	//表示切り替え用ダミーロードファイルリリース
		CUiManager.release_file("shop_item_buy_list");

		menu_prefab.Delete();

		//スクロールクラスリリース
		scroll.release();

		m_coin_buy = false;
	}

	/// <summary>
	/// 『カメラ登録・演出開始』
	/// </summary>
	public override void start_in_after()
	{
		//スクロールバー表示オン
		UT.SetVisible(menu_prefab.FindObject("list_scrollbar"),true);
	}

	public override void update()
	{
	}
}
