/*
 * Creates a cursor prefab from chara_cursor and keeps it hidden after creation; it has no update
 * of its own, so its owner places it and shows it.
 */
using UnityEngine;

public class CUiGarageCharaSkillCursor : CUiPrefab {
	// オブジェクトＩＤ
	private enum eOBJECT_ID {
		MAX
	}

	public CUiGarageCharaSkillCursor () {
	}

	// 初期化
	public override void initialize() {
		CUiManager.add_prefab (this);
	}

	// ロード
	public override void load() {
		CUiManager.load_file ("chara_cursor", null);
	}

	// 作成
	public override void create() {
		menu_prefab = CUiManager.create_object ("chara_cursor");

		// 最初は非表示
		menu_prefab.SetVisible (false, false);
	}

	// 破棄（アフター）
	public override void release_after() {
		CUiManager.remove_prefab (this);
		CUiManager.release_file ("chara_cursor");

		menu_prefab.Delete ();
	}
}
