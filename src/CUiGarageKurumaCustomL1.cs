/*
 * Shows a fixed instruction panel. initialize registers it with CUiManager, load and create load
 * and build its prefab and fill one text with set guidance, and release_after unregisters it,
 * releases the file and deletes the object.
 */
using UnityEngine;

public class CUiGarageKurumaCustomL1 : CUiPrefab
{
	// GameObject2人ID.
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		MAX,
	}

	/// <summary>
	/// プレハブ内のコンポーネントを初期化時に呼ぶ.
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	/// <summary>
	/// プレハブ読み込み時処理.
	/// </summary>
	public override void load()
	{
		CUiManager.load_file("kuruma_kaizou_top", "textmesh");
	}
	
	/// <summary>
	/// 生成時処理.
	/// </summary>
	public override void create()
	{
		menu_prefab = CUiManager.create_object("kuruma_kaizou_top");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_kuruma_kaizou_top"));

		Text text = Text.Find (menu_prefab, "text_kaizotop");
		// The text is set in code rather than taken from the prefab; the \r\n breaks split it into
		// six lines, one of them blank.
		text.SetText ("最初に『合成元』を\r\n選択してください。\r\n\r\n合成には素材が必要です。\r\n合成素材に使用したパーツは\r\n消失します。");
	}

	/// <summary>
	/// 終了時処理.
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("kuruma_kaizou_top");

		menu_prefab.Delete ();
	}
	

	
}
