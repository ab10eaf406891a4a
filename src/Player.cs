using UnityEngine;

/// <summary>
/// プレイヤーのモーション分割時に使用するクラス
/// </summary>
public class Player : GameObject2 {
	private ControlPlayer cPlayer;     // プレイヤーの制御クラス

	/// <summary>
	/// 選択したプレイヤーを表示します
	/// </summary>
	/// <param name="num">プレイヤーのファイル番号</param>
	public Player(int num) : base(GetFileName(num)) {
		// Both constructors end in NewInit, so every Player carries a ControlPlayer.
		NewInit();
	}

	/// <summary>
	/// 指定したプレイヤーを表示します
	/// </summary>
	/// <param name="obj">プレイヤーのゲームオブジェクト</param>
	public Player(GameObject obj) : base(obj) {
		NewInit();
	}

	/// <summary>
	/// 指定した番号のプレイヤーのファイル名を返します
	/// </summary>
	/// <param name="num">プレイヤーのファイル番号</param>
	/// <returns>参照用ファイル名</returns>
	public static string GetFileName(int num) {
		// The number is zero-padded to three digits, e.g. 7 gives "chara/pc/pc007".
		return UT.SFN("chara/pc/pc" + string.Format("{0:D3}", num));
	}

	// 初期化
	private void NewInit() {
		// プレイヤーの制御オブジェクトを追加
		cPlayer = AddComponent<ControlPlayer>();
		cPlayer.Init(this);
	}

	/// <summary>
	/// プレイヤー情報を削除します
	/// </summary>
	public override void Delete() {
		// Removes the ControlPlayer added in NewInit before the base class deletes the object.
		Object.Destroy(cPlayer);
		base.Delete();
	}

    /// <summary>
    /// プレイヤーのアニメーションを再生します
    /// </summary>
    /// <param name="pat">アニメーションの番号</param>
    public void PlayAnim (int pat) {
        cPlayer.PlayAnim(pat);
    }
}
