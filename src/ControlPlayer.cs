using UnityEngine;

/// <summary>
/// 操作対象のプレイヤーを制御するクラス
/// </summary>
public class ControlPlayer : MonoBehaviour {
	GameObject2 gameObject2;		// 本体のゲームオブジェクトクラス

	/// <summary>
	/// 初期化処理
	/// クラスを追加後に1度だけ呼んでください
	/// </summary>
	/// <param name="pl">プレイヤーのゲームオブジェクトクラス</param>
	public void Init (GameObject2 pl) {
		// 自身の操作対象プレイヤー
		gameObject2 = pl;
		gameObject2.SetLayer (LAYER.PLAYER);
		gameObject2.SetAnimCulling(false);
		// Weapon meshes are hidden so only the character body renders.
		UT.SetRenderEnabled (gameObject2.m_obj, new string[] {
			"L_weapon", "R_weapon"
		}, false);
	}

	/// <summary>
	/// プレイヤーのアニメーションを再生します
	/// </summary>
	/// <param name="pat">アニメーションの番号</param>
	public void PlayAnim (int pat) {
		// -1 selects "Take 001". Other numbers are padded to five digits, e.g. 12 plays "00012".
		if (pat == -1) {
			gameObject2.SetAnimClip("Take 001", false);	// 無し
		}
		else {
			gameObject2.SetAnimClip(string.Format("{0:D5}", pat), false);
		}
	}
}
