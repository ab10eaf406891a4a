/*
 * Shows a yes/no confirmation for the repair on its own UI camera and layer. initialize adds the
 * camera and clears m_ok, create loads the dialog onto LAYER.USER_1, and release_after deletes
 * both the prefab and the camera. update ends the dialog when GENE01 or GENE02 is released,
 * setting m_ok to true or false to match. The owner then polls is_end and is_ok.
 */
using UnityEngine;

/// <summary>
/// 修復ダイアログ
/// </summary>
public class CUiTitleRepair : CUiPrefab
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	private enum eOBJECT_ID
	{
		/// <summary>
		/// Indexes into menu_object, which create fills by name; MAX sizes the array.
		/// </summary>
		WINDOW,

		BTN_OK,
		BTN_CANCEL,


		MAX
	}


	/// <summary>
	/// カメラ
	/// </summary>
	private Camera	cameraUi;


	private bool m_ok;


	public CUiTitleRepair()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		// A dedicated UI camera for LAYER.USER_1; create moves the dialog onto that layer, and
		// release_after deletes the camera.
		this.cameraUi = GL.AddCameraUiEx(" for TitleRepair", LAYER.USER_1);
		this.m_ok = false;
	}

	/// <summary>
	///　ロード
	/// </summary>
	public override void load()
	{
	}

	/// <summary>
	/// 生成
	/// </summary>
	public override void create()
	{
		this.menu_prefab = new GameObject2("ui/FIX/textmesh/opening_syuhuku");

		Text.Find(this.menu_prefab,"text_mozi_syuhuku_01").SetText(
			"プレイデータ以外の全データを破棄して、再ダウンロードを行います。\r\n" +
			"大容量のダウンロードを行うため、Wi-Fi環境の通信を推奨します。\r\n" +
			"実行しますか？\r\n" +
			"\r\n" +
			"※強制終了が頻発するなど、破損の可能性がある場合のみ\r\n" +
			"　実行してください。\r\n" +
			"※出撃中の場合、途中再開できなくなります。"
		);

		Text.Find(this.menu_prefab, "text_mozi_syuhuku_02").SetText(string.Empty);

		set_layer(LAYER.USER_1);

		this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		FindList.Set(this.menu_prefab, ref this.menu_object,
			new FindList[]
			{
				new FindList((int)eOBJECT_ID.WINDOW,	"window_option_dialog"),

				new FindList((int)eOBJECT_ID.BTN_OK,	"btn_dialog_ok"),
				new FindList((int)eOBJECT_ID.BTN_CANCEL,"btn_dialog_cancel"),
			}
		);

		// visible_object reuses the OK and cancel entries from menu_object.
		this.visible_object = new GameObject2[]
		{
			this.menu_object[(int)eOBJECT_ID.BTN_OK],
			this.menu_object[(int)eOBJECT_ID.BTN_CANCEL],
		};
	}

	/// <summary>
	/// 解放
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		this.menu_prefab.Delete();

		GL.DeleteCameraEx(this.cameraUi);
	}

	/// <summary>
	/// インA
	/// </summary>
	public override void start_in_before()
	{
		this.menu_object[(int)eOBJECT_ID.BTN_CANCEL].StopAnim();
		this.menu_object[(int)eOBJECT_ID.BTN_OK].StopAnim();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public override void update()
	{
		// A button counts only when touch is released on it; presses on any other button are
		// ignored.
		switch (InputManager.GetTouchBtnId())
		{
		case (int)BTN_ID.NONE:
			break;

		case (int)BTN_ID.GENE01:
			if (InputManager.IsRelease())
			{
				this.m_ok = true;
				set_mode((int)MODE.END);
			}
			break;

		case (int)BTN_ID.GENE02:
			if (InputManager.IsRelease())
			{
				this.m_ok = false;
				set_mode((int)MODE.END);
			}
			break;
		}
	}

	/// <summary>
	/// OKボタン
	/// </summary>
	/// <returns></returns>
	public bool is_ok()
	{
		return this.m_ok;
	}
}
