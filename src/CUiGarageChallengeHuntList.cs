/*
 * Builds the challenge-hunt list prefab. create loads the window and hides the scrollbar, and
 * CreateScroll then builds one scroll row per hunt entry. Each row's texts, icons, UVs and touch
 * state come from the entry joined with its master record in DATA.HUNT_DATA. A rebuild keeps the
 * previous scroll position. The row helpers share the same guards and do nothing when the scroll
 * is missing, the row index is out of range or the named child is not found. Only completed rows
 * accept touch, and OnSetTouch restores that rule whenever the scroll turns touch back on.
 */
using UnityEngine;

public class CUiGarageChallengeHuntList : CUiPrefab {

	// オブジェクトＩＤ
	private enum eOBJECT_ID {
		WINDOW = 0,
		MAX
	}

	// スクロールリスト
	public override void initialize () {
		CUiManager.add_prefab (this);
	}

	public override void load () {
		CUiManager.load_file ("challenge_hunt", null);
		CUiManager.load_file ("dummy", null);
		// Only the row template is loaded with the textmesh option; its texts are set through Text
		// objects in set_text.
		CUiManager.load_file ("challenge_hunt_list", "textmesh");
	}

	public override void create () {
		menu_prefab = CUiManager.create_object ("challenge_hunt");

		menu_object = new GameObject2[1];
		menu_object [(int)eOBJECT_ID.WINDOW] = new GameObject2 (menu_prefab.FindObject ("list_listarea"));

		// スクロールバーはリスト作成まで表示しない
		UT.SetVisible (menu_prefab.FindObject ("list_scrollbar"), false);
		UT.SetVisible (menu_prefab.FindObject ("list_bar_naka"), false);

	}


	// チャレンジハントのデータ
	private AGCHuntData[]	huntData;

	// スクロール作成
	public void CreateScroll(AGCHuntData[] a) {
		huntData = a;
		// Keeps the old position so a rebuild after a claim does not jump to the top; the first
		// build starts at 0.
		float now_pos = 0f;
		if (scroll != null) {
			now_pos = scroll.get_scroll_pos ();
			scroll.release ();
			scroll = null;
		}

		scroll = new CUiScroll();
		// The row count equals a.Length, and each row is created from the challenge_hunt_list
		// template.
		scroll.initialize (0, SCROLL_TYPE.NORMAL, a.Length, 120, menu_prefab, "challenge_hunt_list");
		// Installing the callback lets OnSetTouch re-apply the per-row touch rule each time the
		// scroll enables touch.
		scroll.OnSetTouch = OnSetTouch;
		UT.SetVisible (menu_prefab.FindObject ("list_scrollbar"), true);
		UT.SetVisible (menu_prefab.FindObject ("list_bar_naka"), true);
		scroll.set_scroll_rest(11,158,1125,576);
		scroll.set_scroll_pos (now_pos);

		for (int i = 0; i < a.Length; i++) {
			// Indexing DATA.HUNT_DATA by hunt_id requires every id from the server to exist in the
			// master data. Progress is clamped to 0..data1, so progress 12 with a target of 10
			// shows 10/10.
			_ST_HUNT_DATA hunt_data = DATA.HUNT_DATA [a [i].hunt_id];
			// 達成項目
			set_text (i, "text_mozi_challenge", hunt_data.title.Replace("$N", hunt_data.data1.ToString()));
			// 報酬
			set_text (i, "text_mozi_housyuu", DATA.GetItemText (hunt_data.reward_id, hunt_data.reward_num));
			// 達成率
			set_text (i, "text_num_tassei_bunshi", Mathf.Clamp(a [i].progress, 0, hunt_data.data1));
			// 達成率
			set_text (i, "text_num_tassei_bunbo", hunt_data.data1);
			// 達成マーク
			set_visible (i, "icon_challecenter_new", (a [i].complete_flag == 0 && a[i].is_new != 0));
			// The two marks exclude each other: the new mark shows only on an unfinished entry
			// flagged new, and the other mark shows only on a completed entry.
			set_visible (i, "icon_newmark_challe", (a [i].complete_flag != 0));

			// 背景タッチ
			set_touch_enabled (i, "btn_list_main", (a [i].complete_flag != 0));

			// Completed rows move both button layers to UV column 2 and the bar to column 1; all
			// other rows use column 0.
			set_uv (i, "btn_list_main00", (a [i].complete_flag != 0) ? 2 : 0, 0);
			set_uv (i, "btn_list_main_g", (a [i].complete_flag != 0) ? 2 : 0, 0);

			set_uv (i, "list_challecenter_challehant_ber", (a [i].complete_flag != 0) ? 1 : 0, 0);


		}

		// Runs after every build, so the new flags are cleared once the list has been shown.
		UserWork.ClearCHuntNewFlag ();
	}

	private void OnSetTouch(CUiScroll cUiScroll, bool enableFlag) {
		// Only re-enabling is handled, and it returns touch to completed rows only.
		if (!enableFlag) {
			return;
		}
		for (int i = 0; i < huntData.Length; i++) {
			set_touch_enabled (i, "btn_list_main", (huntData [i].complete_flag != 0));
		}
	}

	// リストに文字列をセットする
	private void set_text(int id, string ps_object, object text) {
		// Takes object so that numbers can be passed straight in; the value is written with
		// ToString.
		if (scroll == null) {
			return;
		}
		if (id < 0 || id >= scroll.get_max_list ()) {
			return;
		}
		GameObject2 go2 = scroll.get_list_object (id);
		Text t = Text.Find(go2, ps_object);
		if (t == null) {
			return;
		}
		t.SetText (text.ToString ());
	}

	/** リストのオブジェクトの表示・非表示を切り替え
	 */
	private void set_visible(int id,string object_name,bool flag) {
		if (scroll == null) {
			return;
		}
		if (id < 0 || id >= scroll.get_max_list ()) {
			return;
		}
		GameObject go = scroll.get_list_object (id).FindObject (object_name);
		if (go == null) {
			return;
		}
		UT.SetVisible (go, flag);
	}

	/** リストのオブジェクトのタッチ有効・無効を切り替え
	 */
	private void set_touch_enabled(int id,string object_name,bool flag) {
		if (scroll == null) {
			return;
		}
		if (id < 0 || id >= scroll.get_max_list ()) {
			return;
		}
		GameObject go = scroll.get_list_object (id).FindObject (object_name);
		if (go == null) {
			return;
		}
		UT.SetTouchEnabled (go, flag);
	}

	/** オブジェクトのUVを変更
	 */
	private void set_uv(int id,string object_name,float u,float v) {
		if (scroll == null) {
			return;
		}
		if (id < 0 || id >= scroll.get_max_list ()) {
			return;
		}
		GameObject go = scroll.get_list_object (id).FindObject (object_name);
		if (go == null) {
			return;
		}
		// Wraps the found child in a new GameObject2 on each call to set its UV.
		GameObject2 go2 = new GameObject2 (go);
		go2.SetUV (u, v);
	}

	/** モーション変更
	 */
	private void set_motion(int id, string object_name, string file) {
		if (scroll == null) {
			return;
		}
		if (id < 0 || id >= scroll.get_max_list ()) {
			return;
		}
		GameObject go = scroll.get_list_object (id).FindObject (object_name);
		if (go == null) {
			return;
		}
		GameObject2 go2 = new GameObject2 (go);
		go2.SetAnimClip (file, false);
	}


	// チェック表示
	internal void CheckItem(int index, bool aboCheck) {
		// An out-of-range index is ignored by set_visible's guard.
		set_visible (index, "challehan_check", aboCheck);
	}

	// 一括報酬ボタンの有効・無効
	internal void SetRewardButtonEnable(bool enable) {
		// The button is looked up on every call, and a missing button is ignored.
		GameObject obj =  menu_prefab.FindObject ("btn_challecenter_challehant_ikkatu");
		if (obj == null) {
			return;
		}
		GameObject2 go2 = new GameObject2 (obj);
		go2.SetTouchEnabled (enable);
		// Enabled shows full white; disabled dims the color to half brightness.
		if (enable) {
			go2.SetColorRGB (new Color (1f, 1f, 1f, 1.0f));
		}
		if (!enable) {
			go2.SetColorRGB (new Color (0.5f, 0.5f, 0.5f, 1.0f));
		}
	}


	// 破棄（アフター）
	public override void release_after() {
		// Unregisters the prefab, frees the three files loaded in load, then deletes the prefab
		// and releases the scroll.
		CUiManager.remove_prefab (this);
		CUiManager.release_file ("challenge_hunt");
		CUiManager.release_file ("dummy");
		CUiManager.release_file ("challenge_hunt_list");

		menu_prefab.Delete ();

		scroll.release();
	}


	/// <summary>
	/// Left empty: row presses are read by the owner through the scroll.
	/// </summary>
	public override void update () {
	}
}
