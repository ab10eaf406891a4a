using System;

class IABError
{
    private IABError(int lv, string msg)
    {
        this.Message = msg;
        this.Lv = lv;
    }

    /// <summary>
    /// 課金成功。
    /// このエラーをスローしてきたら何かの異常
    /// </summary>
    public static IABError Success = new IABError(0, "不明なエラー");

    /// <summary>
    /// 課金禁止
    /// </summary>
    [Obsolete]
    public static IABError CanNotUseIAB = new IABError(4, "課金は使用禁止");

    /// <summary>
    /// Google Playサーバーとの通信エラー
    /// </summary>
    public static IABError CanNotConnectGooglePlayServer = new IABError(4, "GooglePlayとの通信でエラーが発生しました");
    /// <summary>
    /// AppStoreサーバーとの通信エラー
    /// </summary>
    public static IABError CanNotConnectAppStoreServer = new IABError(4, "AppStoreとの通信でエラーが発生しました");
    /// <summary>
    /// エラー: 復元に失敗しました
    /// </summary>
	public static IABError StoreKitRestoreFailed = new IABError(4, "AppStoreとの通信でエラーが発生しました");

    /// <summary>
    /// ゲームサーバーとの通信エラー
    /// </summary>
    public static IABError CanNotConnectGameServer = new IABError(5, "ゲームサーバーとの通信でエラーが発生しました");

    /// <summary>
    /// Lv is 4 for store failures and 5 for game-server failures.
    /// </summary>
    public readonly string Message;
    public readonly int Lv;
}
