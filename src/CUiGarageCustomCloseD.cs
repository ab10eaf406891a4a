/*
 * Shows the gold cost panel for restoring holes. initialize registers it with CUiManager, and
 * create builds the window and button. set_cost stores the value and, once the prefab exists,
 * draws it. create replays m_cost, so set_cost may be called before the prefab exists.
 */
using UnityEngine;

public class CUiGarageCustomCloseD : CUiPrefab
{
	// ---------------------------------------------------------
	// 内部定数
	private enum eOBJECT_ID
	{
		WINDOW = 0,
		BUTTON,

		MAX,
	}

	// ---------------------------------------------------------
	// private メンバ変数
	private int				m_cost;

	// ---------------------------------------------------------
	// public メソッド
	public CUiGarageCustomCloseD()
	{
	}
	
	// load()を呼ぶ前に呼んでおく必要のある初期化をここで行います
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	// prefabのファイルをロードするだけ、ゲームオブジェクトは作らない
	public override void load()
	{
		CUiManager.load_file("left_under08_seisan", "textmesh");
	}

	// load()で行ったファイルロードの完了を待って呼び出される
	public override void create()
	{
		menu_prefab = CUiManager.create_object("left_under08_seisan");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]	= new GameObject2(menu_prefab.FindObject("bg_left_top_under08"));
		menu_object[(int)eOBJECT_ID.BUTTON]	= new GameObject2(menu_prefab.FindObject("btn_hole_seisan"));

		set_cost(m_cost);
	}

	// release()の呼ばれたタイミングの最後に呼び出される
	public override void release_after()
	{
		CUiManager.release_file("left_under08_seisan");

		menu_prefab.Delete();

		CUiManager.remove_prefab(this);
	}

	// property メソッド
	internal void set_cost(int cost)
	{
		m_cost = cost;

		// prefab 作成前ならここまで
		if (!is_create()) {
			return;
		}

		{
			Text text = Text.Find(menu_prefab, "kuruma_hiyou_num");
			text.SetText(cost);
			// Equal gold counts as enough. For example, with 2000 gold and a cost of 2400, the
			// number turns red and the button is greyed and untouchable.
			bool is_insufficient = (UserWork.Gold < cost);	// 所持数以上なら警告色にする
			text.SetColor(is_insufficient ? Color.red : Color.white);

			GameObject2 go = menu_object[(int)eOBJECT_ID.BUTTON];
			go.SetTouchEnabled(!is_insufficient);
			go.SetColorRGB(is_insufficient ? Color.gray : Color.white);
		}
	}
}
