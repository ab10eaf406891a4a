/*
 * Shows the player's ID in a prefab placed at one of two screen positions. set_title() or
 * set_friend_top() picks m_pos_id, and start_in_after() applies it, so the choice must come before
 * the prefab starts in. Position 0 also hides the first label.
 */
using UnityEngine;

/// <summary>
/// ガレージ「ID」モジュール
/// </summary>
public class	CUiGarageID : CUiPrefab
{
	private enum eOBJECT_ID : int
	{
		WINDOW = 0,		// ウィンドウ本体
		MAX
	};

	private enum eTEXT_ID : int
	{
		TEXT_ID_01 = 0,
		TEXT_ID_02,
		TEXT_ID_NUM,
		MAX
	};

	private int				m_pos_id = 0;			// IDの画面での位置
	private Text[]			text_object = new Text[(int)eTEXT_ID.MAX];

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_pos_id = 0;
	}
	// prefabファイル等読み込み
	public override void load()
	{
		CUiManager.load_file("friend_id",null);
	}
	// ウィジェット等作成
	public override void create()
	{
		// プレハブ生成
		menu_prefab = CUiManager.create_object("friend_id");

		text_object[(int)eTEXT_ID.TEXT_ID_01] = Text.Find(menu_prefab,"id01");
		text_object[(int)eTEXT_ID.TEXT_ID_02] = Text.Find(menu_prefab,"id02");
		text_object[(int)eTEXT_ID.TEXT_ID_NUM] = Text.Find(menu_prefab,"id_num");
		// The number is filled from UserWork.UserIdText when the prefab is created.
		text_object[(int)eTEXT_ID.TEXT_ID_NUM].SetText(UserWork.UserIdText);
	}
	// 解放
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("friend_id");
		menu_prefab.Delete();
	}

	public override void start_in_after()
	{
		if(m_pos_id == 0)
		{
			text_object[(int)eTEXT_ID.TEXT_ID_01].SetVisible(false);
			set_pos(-490,300);
		}

		if(m_pos_id == 1)
		{
			// カスタマイズ系の座標
			set_pos(150,-270);
		}
	}

	// タイトル画面
	public void set_title()
	{
		m_pos_id = 0;
	}
	
	// フレンド画面
	public void set_friend_top()
	{
		m_pos_id = 1;
	}
}
