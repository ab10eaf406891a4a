/// <summary>
/// Defines integer result codes whose name prefixes split them into success, informational and
/// error values. Apart from the three success codes, the last two digits of each value rise by one
/// in declaration order, from 03 to 63, while the thousands digit changes from entry to entry. This
/// means values must be compared whole, never by their low digits alone. Because these are public
/// const, their values are copied into referencing code when that code is compiled, so changing one
/// requires rebuilding those callers.
/// </summary>
public class AGError {
    /// <summary>
    /// Only this value is zero. SUCCESS_DATA_EMPTY and SUCCESS_NO_CHANGE are separate nonzero
    /// values, so a check for any kind of success must test all three.
    /// </summary>
    public const int SUCCESS                            = 0;
    public const int SUCCESS_DATA_EMPTY                 = 1;
    public const int SUCCESS_NO_CHANGE                  = 2;
    /// <summary>
    /// INFO_ codes sit in the 3000 range, but 3010 and 3012 belong to ERROR_ names, so the prefix,
    /// not the numeric range, tells information from error.
    /// </summary>
    public const int INFO_MAINTENANCE                   = 3003;
    public const int INFO_VERSION_UP                    = 3004;
    public const int INFO_NOT_PLAY                      = 3005;
    public const int INFO_RESOURCE_UPDATA               = 3006;
    public const int INFO_ACCOUNT_BAN                   = 3007;
    /// <summary>
    /// The thousands digit does not follow the prefix: ERROR_ values here fall in the 1000, 2000,
    /// 3000, 4000, 6000 and 7000 ranges.
    /// </summary>
    public const int ERROR_UNKNOWN                      = 2008;
    public const int ERROR_SERVER                       = 2009;
    public const int ERROR_DATA_TAKEOVER                = 3010;
    public const int ERROR_SESSION                      = 1011;
    public const int ERROR_DATA_MISMATCH                = 3012;
    /// <summary>
    /// This and ERROR_FUEL_SHORTAGE are the only codes in the 7000 and 6000 ranges, so a check
    /// limited to 4000 through 4999 would miss both.
    /// </summary>
    public const int ERROR_COIN_SHORTAGE                = 7013;
    public const int ERROR_COIN_BUY_OVER                = 4014;
    public const int ERROR_COIN_GET_OVER                = 4015;
    public const int ERROR_FUEL_FULLCHARGE              = 4016;
    public const int ERROR_FUEL_SHORTAGE                = 6017;
    public const int ERROR_FRIEND_MAX_OPPONENT          = 4018;
    public const int ERROR_FRIEND_MAX_MY                = 4019;
    public const int ERROR_FRIEND_FRENDLY               = 4020;
    public const int ERROR_FRIEND_ANOTHER               = 4021;
    public const int ERROR_FRIEND_REQUESTED             = 4022;
    public const int ERROR_FRIEND_MAX_REQUEST           = 4023;
    public const int ERROR_WORD_NG                      = 4024;
    public const int ERROR_WORD_UNAVAILABLE             = 4025;
    public const int ERROR_WORD_OVER                    = 4026;               // 文字数オーバー
    public const int ERROR_WORD_EMPTY                   = 4027;
    public const int ERROR_TARGET_NOT_FOUND             = 4028;
    public const int ERROR_TARGET_MYSELF                = 4029;
    public const int ERROR_SERIALCODE_INVALID           = 4030;
    public const int ERROR_SERIALCODE_USED              = 4031;
    public const int ERROR_SERIALCODE_NO_PERIOD         = 4032;
    public const int ERROR_MATERIAL_SHORTAGE            = 4033;
    public const int ERROR_MATERIAL_OVER                = 4034;
    public const int ERROR_MATERIAL_THROW_AWAY          = 4035;
    public const int ERROR_FACILITY_MAX_LEVEL_PARKING   = 4036;
    public const int ERROR_FACILITY_MAX_LEVEL_WAREHOUSE = 4037;
    public const int ERROR_DATA_TAKEOVER_AUTHENTICATION = 4038;
    public const int ERROR_DATA_TAKEOVER_OUT_PERIOD     = 4039;
    public const int ERROR_INVITE_UNAVAILABLE           = 4040;
    public const int ERROR_QUEST_OUT_PERIOD             = 4041;
    public const int ERROR_NOTRUN_EMPTY_CHARACTER       = 4042;
    public const int ERROR_NOTRUN_OVER_WEIGHT           = 4043;
    public const int ERROR_NOTRUN_EMPTY_PARTS           = 4044;
    public const int ERROR_TEAM_OVERLAP_CHARACTER       = 4045;
    public const int ERROR_FUEL_MAX_SHORTAGE            = 4046;
    public const int ERROR_LAST_PARTS                   = 4047;
    public const int ERROR_ITEM_BUY_OVER                = 4048;
    public const int ERROR_ITEM_GET_OVER                = 4049;
    public const int ERROR_ITEM_THROW_AWAY              = 4050;
    public const int ERROR_PAINT_NOT_CHANGE             = 4051;
    public const int ERROR_SEARCH_NOT_FOUND             = 4052;
    public const int ERROR_INVALID_BIRTHDAY             = 4053;               // 不正な誕生日
    /// <summary>
    /// This is one of only three 2000-range codes, next to ERROR_UNKNOWN and ERROR_SERVER.
    /// </summary>
    public const int ERROR_GACHA_UPDATED                = 2054;               // ガチャ更新日時が最新の値ではない
    public const int ERROR_GACHA_MAX_PARTS              = 4055;               // 記念車コンプ済み（ガチャが引けない）
    public const int ERROR_GOLD_GET_OVER                = 4056;               // ゴールド上限オーバー
    public const int ERROR_PLATINUM_COIN_GET_OVER       = 4057;               // 上位コイン上限オーバー
    public const int ERROR_MAX_FRIEND_APPLICATION       = 4058;               // 申請上限オーバー
    public const int ERROR_RENTAL_SHORTAGE              = 4059;               // レンタル(車両券)不足
    public const int ERROR_GOLD_SELL_OVER               = 4060;               // ゴールド売却上限オーバー
    public const int ERROR_SERIALCODE_GET_PRESENT       = 4061;               // シリアルコードにより報酬を受け取っています
    public const int ERROR_MAX_CUSTOM_LEVEL             = 4062;               // カスタムカー最大まで強化済み
    public const int ERROR_PAINT_SHORTAGE               = 4063;               // ペイント不足
}
