/*
 * Builds the strip of two buttons at the bottom of the shop screen from the shop_hyoki_btn file
 * and registers it with CUiManager. It reads no touches itself.
 */
using UnityEngine;

//プラチナーリング画面下部UIのメニュー用のクラス
public class CUiGarageShopPlatinaUnderButton : CUiPrefab
{
	private enum eOBJECT_ID
	{
		BTN_SHIHON,		//資金決済法ボタン
		BTN_TOKUTEI,	//特定商取引ボタン

		MAX
	}

	public CUiGarageShopPlatinaUnderButton()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	/// <summary>
	/// ファイルのロード
	/// </summary>
	public override void load()
	{
		CUiManager.load_file("shop_hyoki_btn", null);
	}
	
	/// <summary>
	/// 作製
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object("shop_hyoki_btn");
		// The element order must follow eOBJECT_ID, because elements are looked up by that index.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX]
		{
			new GameObject2(menu_prefab.FindObject("btn_shihon01")),
			new GameObject2(menu_prefab.FindObject("btn_tokutei01")),
		};
	}
	
	/// <summary>
	/// 解放後 
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("shop_hyoki_btn");		//メニューデータリリース
		menu_prefab.Delete();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public override void update()
	{
	}
}
