/*
 * Animates an icon that orbits during the fusion effect. On each update the icon is placed on a
 * circle of radius position at the angle rot, and then the current mode steps. WAIT counts timer
 * down, then shows the icon and plays its intro. IN waits for the intro to end and moves to
 * NORMAL. start_move sets a new timer for MOVE_WAIT, which then starts MOVE, where the radius
 * shrinks by 25 per frame until it reaches 0. Callers poll is_in_end and is_move_end.
 */
using UnityEngine;

public class CUiGarageCharaGouseiMaterialTypeA : CUiPrefab {

	// モード
	private enum MAT_MODE {
		WAIT = 0,	// 待機
		IN,			// メイン前
		MOVE_WAIT,	// 移動待ち
		MOVE,		// 移動中
		NORMAL,		// 通常
		OUT,		// アウト
	}

	private float rot;		/* 進行方向 */
	/// <summary>
	/// The radius for SetPos; it starts at 250 and only MOVE changes it.
	/// </summary>
	private float position;	/* 楕円距離 */
	/// <summary>
	/// Counted down once per update in WAIT and MOVE_WAIT.
	/// </summary>
	private float timer;	/* 出現タイマー */
	/// <summary>
	/// Counts NORMAL frames; it is reset only when the intro ends.
	/// </summary>
	private float count;	/* 残りカウント */

	private int mMode;
	private string mTexture = string.Empty;
	private int mType;
	//
	public CUiGarageCharaGouseiMaterialTypeA(){
	}

	public void initialize(string texture_name,int type,float tm) {
		CUiManager.add_prefab (this);

		mTexture=texture_name;
		mType=type;
		mMode=(int)MAT_MODE.WAIT;

		rot = 0.0f;
		position = 250.0f;
		timer = tm;
		count=0;
	}

	public override void load() {
		CUiManager.load_file ("gousei_ensyutu_chara_around",null);
		CUiManager.load_file_tex(mTexture);
	}

	//上位用
	private enum eOBJECT_ID{
		// キャラクター
		WINDOW1=0,

		// キャラクター
		WINDOW2,

		// キャラクター
		ICON,

		// 背景パーツ
		BG,
	
		MAX
	}

	// 作成
	public override void create() {
		menu_prefab = CUiManager.create_object ("gousei_ensyutu_chara_around");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object [(int)eOBJECT_ID.WINDOW1] = new GameObject2 (menu_prefab.FindObject ("gouseiA_chara_around"));
		menu_object [(int)eOBJECT_ID.WINDOW2] = new GameObject2 (menu_prefab.FindObject ("icon_selectchara_around_A_obj"));
		menu_object [(int)eOBJECT_ID.ICON] = new GameObject2 (menu_prefab.FindObject ("icon_selectchara_around_A"));
		menu_object [(int)eOBJECT_ID.BG] = new GameObject2 (menu_prefab.FindObject ("gouseiA_chara_01_ui"));

		// 非表示
		menu_object [(int)eOBJECT_ID.WINDOW1].SetVisible(false,false);
		menu_object [(int)eOBJECT_ID.WINDOW2].SetVisible(false,false);

		// With an empty texture name, the icon texture and the background UV are left as they are.
		if (mTexture.Length > 0) {
				menu_object[(int)eOBJECT_ID.ICON].SetTexture(CUiManager.create_texture(mTexture));
				menu_object[(int)eOBJECT_ID.BG].SetUV(mType, 0);
		}
	}

	// 破棄（アフター）
	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiManager.release_file("gousei_ensyutu_chara_around");
		CUiManager.release_file_tex(mTexture);

		menu_prefab.Delete ();
	}

	// 作成処理後
	public override void create_after() {

		// 次の処理へ
		mode = 6; // ロードなしで進める
	}

	// 更新
	public override void update() {
		// rot is in degrees, with x from sine and y from cosine: rot 0 puts the icon at (0,
		// position) and rot 90 at (position, 0).
		float tx = (float)System.Math.Sin(rot * (3.1415927f / 180.0f));
		float ty = (float)System.Math.Cos(rot * (3.1415927f / 180.0f));

		float rx = tx * position;
		float ry = ty * position;

		menu_object [(int)eOBJECT_ID.WINDOW1].SetPos (rx, ry, 0.0f);
		menu_object [(int)eOBJECT_ID.WINDOW2].SetPos (rx, ry, 0.0f);

		switch (mMode) {

		/* ウエイト */
		case (int)MAT_MODE.WAIT:
			update_wait ();
			break;

		/* 戻り */
		case (int)MAT_MODE.IN:
			update_in ();
			break;

		/* 移動待ち */
		case (int)MAT_MODE.MOVE_WAIT:
			update_move_wait ();
			break;

		/* 移動中 */
		case (int)MAT_MODE.MOVE:
			update_move ();
			break;

		/* 通常 */
		case (int)MAT_MODE.NORMAL:
			update_normal ();
			break;

		/* 終了 */
		case (int)MAT_MODE.OUT:
			update_out ();
			break;
		}


	}

	/* ウエイト */
	public void update_wait() {
		// Checks before decrementing: with timer 2 the icon appears on the fourth update (2, 1 and
		// 0 pass, then -1 triggers).
		if (timer < 0) {
			menu_object [(int)eOBJECT_ID.WINDOW1].SetVisible (true,false);
			menu_object [(int)eOBJECT_ID.WINDOW2].SetVisible (true,false);
			menu_object [(int)eOBJECT_ID.WINDOW1].SetAnimClip ("Take 001",false);
			menu_object [(int)eOBJECT_ID.WINDOW2].SetAnimClip ("Take 001",false);			
			mMode = (int)MAT_MODE.IN;
		}

		timer--;
	}

	/* メイン前処理 */
	public void update_in() {

		if (menu_object [(int)eOBJECT_ID.WINDOW1].IsAnimEnd(false)) {
			menu_object [(int)eOBJECT_ID.WINDOW1].SetAnimClip ("001",false);
			menu_object [(int)eOBJECT_ID.WINDOW2].SetAnimClip ("001",false);
			count = 0;
			mMode = (int)MAT_MODE.NORMAL;
		}
	}

	/* 移動待ち */
	public void update_move_wait() {
		// Decrements first: start_move(2) fires on the third update (2 to 1, 1 to 0, 0 to -1).
		timer--;
		if (timer < 0) {
			menu_object [(int)eOBJECT_ID.WINDOW1].SetAnimClip ("002",false);
			menu_object [(int)eOBJECT_ID.WINDOW2].SetAnimClip ("002",false);

			// SE再生
			SoundManager.RawPlaySE(SPKG_L.D32);
			mMode = (int)MAT_MODE.MOVE;
		}
	}

	/* 移動中 */
	public void update_move() {
		// From 250, ten steps reach exactly 0, which is not below zero; the eleventh step gives
		// -25 and clamps. Scale drops by 0.1 on each of those eleven steps.
		position -= 25.0f;
		menu_object [(int)eOBJECT_ID.WINDOW1].AddScl (-0.1f);
		menu_object [(int)eOBJECT_ID.WINDOW2].AddScl (-0.1f);

		if (position < 0.0f) {
			position = 0.0f;
			mMode = (int)MAT_MODE.NORMAL;
		}
	}

	/* 通常 */
	public void update_normal() {
		count++;
	}
	/* 終了 */
	public void update_out() {
	}

	/* 位置取得 */
	public void set_rot(float kaku) {
		rot = kaku; 
	}

	/* 移動スタート */
	public void start_move(float ar) {
		timer = ar;
		mMode = (int)MAT_MODE.MOVE_WAIT;
	}
	public bool is_in_end() {
		// Needs 10 NORMAL updates after the intro, for example to let the intro settle before the
		// move starts.
		if (mMode == (int)MAT_MODE.NORMAL && count >= 10) {
			return true;
		}

		return false;
	}
	public bool is_move_end() {
		// True in any NORMAL state, including right after the intro, so it marks the end of a move
		// only once start_move has left NORMAL.
		if (mMode == (int)MAT_MODE.NORMAL) {
			return true;
		}

		return false;
	}
}
