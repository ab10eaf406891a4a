/// <summary>
/// Numeric codes for battle actions. Values run from 0 through 230 in declaration order with no
/// gaps or repeats. Inserting one mid-list would renumber every code after it, so new codes go at
/// the end. As internal const, each value is fixed at build time and visible only within this
/// assembly.
/// </summary>
internal class ACT{
		/// <summary>
		/// Zero is the default of an int, so an action field never assigned reads as ACT_NOT.
		/// </summary>
		internal const int ACT_NOT					=							0;
		internal const int ACT_ATK1					=							1;	// 攻撃１
		internal const int ACT_KOUGEKI_SITEI_ATK	=							2;	// 攻撃指定
		internal const int ACT_KAISIN_ATK			=							3;	// 会心攻撃
		internal const int ACT_ATK_X				=							4;	// 　倍率攻撃
		internal const int ACT_TEISU_DMG			=							5;	// 定数ダメージ
		internal const int ACT_TETU_KAJIRI			=							6;	// てつのかじり
		internal const int ACT_KAJIRI_HOKYU			=							7;	// かじり捕球
		internal const int ACT_SYANAI_TEISU_DMG		=							8;	// 車内定数ダメージ
		internal const int ACT_SYOGEKI_ATK			=							9;	// 衝撃攻撃
		internal const int ACT_DOKUGAS_DAN			=							10;	// 毒ガス弾
		internal const int ACT_MAHI_DAN				=							11;	// 麻痺弾
		internal const int ACT_SAIMIN_DAN			=							12;	// 催眠弾
		internal const int ACT_RAN_DAN				=							13;	// 乱弾
		internal const int ACT_TEKKOU_DAN			=							14;	// 鉄砲
		internal const int ACT_HORO_CHAGE			=			15;	// 炎メラ
		internal const int ACT_APFSDS_DAN			=			16;	// APFSDS弾
		internal const int ACT_ROCKET_DAN			=			17;	// ロケット弾
		internal const int ACT_CEMENT_DAN			=			18;	// セメント弾
		internal const int ACT_PANIC_DAN			=			19;	// パニック弾
		/// <summary>
		/// The fire codes 20–24 and cold codes 25–29 follow the same order: attack, attack 2,
		/// damage, damage 2, damage 3. Each cold code is its fire counterpart plus 5, e.g.
		/// ACT_MOE_DMG2 23 and ACT_HIE_DMG2 28.
		/// </summary>
		internal const int ACT_MOE_ATK				=			20;	// 炎攻撃
		internal const int ACT_MOE_ATK2				=			21;	// 炎攻撃2
		internal const int ACT_MOE_DMG				=			22;	// 炎ダメージ
		internal const int ACT_MOE_DMG2				=			23;	// 炎ダメージ2
		internal const int ACT_MOE_DMG3				=			24;	// 炎ダメージ3
		internal const int ACT_HIE_ATK				=			25;	// 冷気攻撃
		internal const int ACT_HIE_ATK2				=			26;	// 冷気攻撃2
		internal const int ACT_HIE_DMG				=			27;	// 冷気ダメージ
		internal const int ACT_HIE_DMG2				=			28;	// 冷気ダメージ2
		internal const int ACT_HIE_DMG3				=			29;	// 冷気ダメージ3
		internal const int ACT_DENKI_SHOCK			=	30;	// 電気ショック
		internal const int ACT_DENKI_SHOCK_OFF		=	31;	// 電気ショックOFF
		internal const int ACT_DENKI_ATK			=	32;	// 電気攻撃
		internal const int ACT_DENGEKI_ATK			=	33;	// 電撃攻撃
		internal const int ACT_BAKUHAU_ATK			=	34;	// 爆高音攻撃
		internal const int ACT_BUNKAI				=	35;	// 分解
		internal const int ACT_PART_ATK				=	36;	// パーツ攻撃
		internal const int ACT_KIZETU_ATK			=	37;	// 気絶攻撃
		/// <summary>
		/// Codes 38–41 form one run of attacks with an added ailment, ending in the general
		/// ACT_ATK_JYOTAI_IJYO.
		/// </summary>
		internal const int ACT_ATK_MAHI				=	38;	// 攻撃　麻痺付き
		internal const int ACT_ATK_RAN				=	39;	// 攻撃　混乱付き
		internal const int ACT_ATK_NEMURI			=	40;	// 攻撃　眠り付き
		internal const int ACT_ATK_JYOTAI_IJYO		=	41;	// 攻撃　状態異常付き
		internal const int ACT_SAN_ATK				=	42;	// 酸攻撃
		internal const int ACT_FUKITOBASI			=	43;	// 吹き飛ばし
		internal const int ACT_KATORU_ATK			=	44;	// 　とる
		internal const int ACT_KATORU_DMG			=	45;	// 　とられる
		/// <summary>
		/// The ACT_TEISU_DMG variants are not contiguous. The base code is 5, these are 46–48, and
		/// ACT_TEISU_DMG_HENSIN and ACT_TEISU_DMG_NIGE sit at 123 and 207.
		/// </summary>
		internal const int ACT_TEISU_DMG_SAN		=	46;	// 定数ダメージ酸
		internal const int ACT_TEISU_DMG_NERU		=	47;	// 定数ダメージ熱
		internal const int ACT_TEISU_DMG_MODOKU		=	48;	// 定数ダメージ猛毒
		internal const int ACT_KODO_END				=	49;	// 行動終了
		internal const int ACT_KODO_KANRYO			=	50;	// 行動完了
		internal const int ACT_KYUKETU				=	51;	// 吸血
		internal const int ACT_SITAI_KYUKETU		=	52;	// 死体吸血
		internal const int ACT_KYUKETU_ATK			=	53;	// 吸血攻撃
		internal const int ACT_NAGEYASUI_ISHI		=	54;	// 投げやすい石
		internal const int ACT_NAGENIKUI_ISI		=	55;	// 投げにくい石
		internal const int ACT_HAKUGEKI				=	56;	// 迫撃攻撃
		internal const int ACT_TAIATARI				=	57;	// 体当たり
		internal const int ACT_SHIELD_ATK			=	58;	// シールド攻撃
		internal const int ACT_SPEED_ATK			=	59;	// スピード攻撃
		internal const int ACT_SPEED_CHG			=	60;	// スピードチェンジ
		internal const int ACT_KOUGEKI_CHG			=	61;	// 攻撃力チェンジ
		internal const int ACT_STATUS_UP			=	62;	// ステータスアップ
		internal const int ACT_MEICYU_HENKA			=	63;	// 命中変化
		internal const int ACT_KAIHI_HENKA			=	64;	// 回避変化
		internal const int ACT_JYOTAI_HENKA_ATK		=	65;	// 状態変化攻撃
		internal const int ACT_SANAI_JYOTAI_HENKA	=	66;	// 攻撃能力変化
		internal const int ACT_METUBUSI				=	67;	// 目潰し
		/// <summary>
		/// Three escape variants in a row, 68–70, separate from ACT_BTL_RIDATU at 71 and
		/// ACT_ATE_NIGE at 73.
		/// </summary>
		internal const int ACT_ESCAPE1				=	68;	// 逃げる
		internal const int ACT_ESCAPE2				=	69;	// 走る
		internal const int ACT_ESCAPE3				=	70;	// 転がる
		internal const int ACT_BTL_RIDATU			=	71;	// 離脱
		internal const int ACT_JIRAI_CHG			=	72;	// 耐性変更
		internal const int ACT_ATE_NIGE				=	73;	// あてて逃げる
		/// <summary>
		/// ACT_KAMIKAZE (74) and ACT_JIBAKU (151) carry the same label 自爆 but are different codes,
		/// so matching on one does not catch the other.
		/// </summary>
		internal const int ACT_KAMIKAZE				=	74;	// 自爆
		internal const int ACT_TAMA_UP				=	75;	// 弾アップ
		internal const int ACT_SYUURI				=	76;	// 修理
		internal const int ACT_JYOTAI_CLER			=	77;	// 状態クリア
		internal const int ACT_SAISEI				=	78;	// 再生
		internal const int ACT_KAIFUKU				=	79;	// 回復
		internal const int ACT_KAIFUKU2				=	80;	// 回復２
		internal const int ACT_ZENKAI				=	81;	// 全快
		internal const int ACT_SP_ZENKAI			=	82;	// SP全快
		internal const int ACT_HOIHORO				=	83;	// ホイホイのアレ
		internal const int ACT_HP_WATASHI			=	84;	// HPの輪を渡す
		internal const int ACT_KAIFUKU_SP			=	85;	// 回復SP
		internal const int ACT_KAIFUKU_SP2			=	86;	// 回復SP2
		internal const int ACT_SP_KAIFUKU			=	87;	// SP回復
		internal const int ACT_GATTAI				=	88;	// 合体
		internal const int ACT_KISEI				=	89;	// 傀儡召喚
		internal const int ACT_SYUZOKU_CHG			=	90;	// 属変更
		internal const int ACT_YUBAKU_CHG			=	91;	// 誘爆
		internal const int ACT_ATK_YUBAKU_CHG		=	92;	// 攻撃誘爆
		internal const int ACT_KAI_GOMORI			=	93;	// 貝籠
		internal const int ACT_KAI_GOMORI2			=	94;	// 貝籠２
		internal const int ACT_KAI_GOMORI_ATK		=	95;	// 貝籠攻撃
		internal const int ACT_KAI_HASAMU			=	96;	// 貝ハサム
		internal const int ACT_KAI_TAIATARI			=	97;	// 貝あたり
		internal const int ACT_SYUBI_CHG			=	98;	// 守備力変化
		internal const int ACT_SYUBI_CHG2			=	99;	// 守備力変化２
		internal const int ACT_SYUBI_CHG3			=	100;// 守備力変化３
		/// <summary>
		/// Name suffixes do not follow value order: ACT_SYUBI_CHG5–7 are 101–103, while
		/// ACT_SYUBI_CHG4 comes later at 169.
		/// </summary>
		internal const int ACT_SYUBI_CHG5			=	101;// 守備力変更５
		internal const int ACT_SYUBI_CHG6			=	102;// 守備力変更６
		internal const int ACT_SYUBI_CHG7			=	103;// 守備力変更７
		internal const int ACT_ICHI_CHG				=	104;	// 効果範囲変更
		/// <summary>
		/// Summon codes A–E take 105–109 in letter order, with X after them at 110.
		/// </summary>
		internal const int ACT_MONS_YOBU_A			=	105;	// モンエグ召喚Ａ
		internal const int ACT_MONS_YOBU_B			=	106;	// モンエグ召喚Ｂ
		internal const int ACT_MONS_YOBU_C			=	107;	// モンエグ召喚Ｃ
		internal const int ACT_MONS_YOBU_D			=	108;	// モンエグ召喚Ｄ
		internal const int ACT_MONS_YOBU_E			=	109;	// モンエグ召喚Ｅ
		internal const int ACT_MONS_YOBU_X			=	110;	// モンエグ召喚Ｘ
		internal const int ACT_KTAI_YOBU			= 	111;	// キャタ呼び寄せる
		internal const int ACT_DERU_YOBI			= 	112;	// デル呼び寄せる
		internal const int ACT_BUNRETU				= 	113;	// 分裂
		internal const int ACT_HENSIN				=	114;	// 変身
		internal const int ACT_HENSIN_YOBI			=	115;	// 変身呼び
		internal const int ACT_HENSIN_ATK			=	116;	// 変身攻撃
		internal const int ACT_SAISEI_TAIKI			=	117;	// 再生待機
		internal const int ACT_HENSIN_KIE			=	118;	// 変身消える
		internal const int ACT_YOBI_GOMORI			=	119;	// お呼ばれ籠もり
		internal const int ACT_YOBI_JIBAKU			=	120;	// お呼ばれ自爆
		internal const int ACT_HENSIN_BT			=	121;	// 変身Ｂの「あ」
		internal const int ACT_HENSIN_PANDA			=	122;	// 変身パンダロボ
		internal const int ACT_TEISU_DMG_HENSIN		=	123;	// 定数ダメージ変身中
		internal const int ACT_COPY					=	124;	// コピー
		internal const int ACT_KISYU_SET			=	125;	// 機種変更
		internal const int ACT_NERAI_TUKE			=	126;	// 狙いつける
		internal const int ACT_JYUNBAN_CHG			=	127;	// 順番チェンジ
		internal const int ACT_GURD					=	128;	// ガード
		internal const int ACT_CAR_DASI1			=	129;	// 大砲出す
		internal const int ACT_CAR_DASI2			=	130;	// ロケットランチャー出す
		internal const int ACT_SPAM					=	131;	// スパム
		internal const int ACT_TORI_FUN				=	132;	// とり（みんな出ろー）
		internal const int ACT_TAMA_HAKIDASI		=	133;	// 弾はき出し
		internal const int ACT_BS_KIDO				=	134;	// BS起動
		internal const int ACT_BARIA				=	135;	// バリア
		internal const int ACT_OTOKO_ATK			=	136;	// 男攻撃
		internal const int ACT_ONNA_ATK				=	137;	// 女攻撃
		internal const int ACT_KAKASI				=	138;	// カカシ
		internal const int ACT_OTAKEBI				=	139;	// おたけび
		internal const int ACT_YURUMERU				=	140;	// ゆるめる
		internal const int ACT_SUPANA_RANBU			=	141;	// スパな乱舞
		internal const int ACT_KAITAI				=	142;	// 回転体
		internal const int ACT_KANGO				=	143;	// γ環
		internal const int ACT_ZAKI					=	144;	// 座りから近づく
		internal const int ACT_CHIKARA_TAME			=	145;	// 力溜め
		internal const int ACT_GABURU				=	146;	// ガブる
		internal const int ACT_SUDE_ATK				=	147;	// スデ攻撃
		internal const int ACT_POWAR_UP				=	148;	// パワーアップ
		internal const int ACT_SINDAFURI			=	149;	// シンダ？降り
		internal const int ACT_JIBAKU_DMG			=	150;	// 自爆ダメージ
		internal const int ACT_JIBAKU				=	151;	// 自爆
		internal const int ACT_HOERU				=	152;	// ホエル
		internal const int ACT_HORU					=	153;	// ホル
		internal const int ACT_LV_DMG				= 	154; 	// LVダメ
		internal const int ACT_NUGU					= 	155; 	// ヌグる
		internal const int ACT_ZOKUSEI_CHG			= 	156; 	// 属性変更
		internal const int ACT_ZOKUSEI_CHG2			= 	157; 	// 属性変更２
		internal const int ACT_KAKUTOKU_UP			=	158;	// 獲得アップ
		internal const int ACT_YUWAKU_COLA			=	159;	// 邪飲るメラ
		internal const int ACT_BTL_END				=	160;	// バトル終了
		internal const int ACT_WARIAI_DMG			=	161;	// 割合ダメージ
		internal const int ACT_EVENT_KODO			=	162;	// イベント行動
		internal const int ACT_GRA_BREATH			=	163;	// グラフィックブレス
		internal const int ACT_MSG					=	164;	// メッセージの表示
		internal const int ACT_KODOMO_NAGE			=	165;	// こども投げ
		internal const int	ACT_SIBO				= 166;		// 死亡
		internal const int ACT_BTL_SCP				=	167;	// バトルスクリプト
		/// <summary>
		/// Second versions sit apart from the first. ACT_SYUURI2 is 168 against ACT_SYUURI 76, and
		/// ACT_KAISIN_ATK2 is 179 against ACT_KAISIN_ATK 3.
		/// </summary>
		internal const int ACT_SYUURI2				=	168;	// 修理２
		internal const int ACT_SYUBI_CHG4			=	169;	// 守備力変更
		internal const int ACT_NINJA_STEP			= 	170;	// 忍の出オチ
		internal const int ACT_MICHIZURE			=	171;	// みちずれ
		internal const int ACT_TAMA_UP_JIMETU		=	172;	// 弾アップジメㇲン
		internal const int ACT_KABAU				=	173;	// かばう
		internal const int ACT_SP_TEISU_DMG			=	174;	// SP定数ダメージ
		internal const int ACT_KANEKUI				=	175;	// カネ食い　
		internal const int ACT_KABE_ATK				=	176;	// 壁壁
		internal const int ACT_ZOKUSEI_UP			=	177;	// 属性アップ　
		internal const int ACT_KIRA_KA				=	178;	// きらきか
		internal const int ACT_KAISIN_ATK2			=	179;	// 会心攻撃２
		internal const int ACT_SIZENKAIFUKU_CHG		=	180;	// 自然回復
		internal const int ACT_KINPUN_GEJITU		=	181;	// 錠−プン外之刻
		internal const int ACT_SPACE_HO				=	182;	// スペース放たれ
		/// <summary>
		/// ACT_MSG_FLGON and ACT_MSG_FLGOFF (189, 190) are codes separate from ACT_MSG at 164.
		/// </summary>
		internal const int ACT_BTL_FUKKI			=	183;	// バトル復帰
		internal const int ACT_ALL_SAISEI			=	184;	// 全パーツ再生
		internal const int ACT_MEICYU_HENKA_DMG		=	185;	// 命中変化ダメージ
		internal const int ACT_TOMEI_YABURI			=	186;	// 透明やぶり
		internal const int ACT_NEMURI_TUKON			=	187;	// 眠り付根
		internal const int ACT_ATK_UP_FLGOFF		=	188;	// 攻撃アップ再チェックしない人
		internal const int ACT_MSG_FLGON			=	189;	// フラグONしかしない
		internal const int ACT_MSG_FLGOFF			=	190;	// フラグOFFしかしない
		internal const int ACT_ATK_SIGNAL_DAN		=	191;	// シグナル銃
		internal const int ACT_ATK_KANEKUI_BIN		=	192;	// カネ食い瓶
		internal const int ACT_KANEKUI_PC			=	193;	// カネ食いパーソナルコンピュータ
		internal const int ACT_PLANT_ATK			=	194;	// プラント攻撃
		internal const int ACT_SAISEI_KESI			=	195;	// さいせい消し
		internal const int ACT_GEIGEKI_DOWN			=	196;	// 迎撃ダウン
		internal const int ACT_ATK_SYUBI_DOWN		=	197;	// 攻撃守備ダウン
		internal const int ACT_TATAKAI_DANCE		= 	198; 	// 戦うダンス
		internal const int ACT_ARM_MISSLE			=	199;	// アームミサイル
		internal const int ACT_TEPPEKI_MODE			=	200;	// てっぺきモード
		internal const int ACT_KAISIN_DROP			=	201;	// 会心ドロップ
		internal const int ACT_ADORENA_SONG			= 	202; 	// アドレナソング
		internal const int ACT_HAKOUKYAKU			=	203;	// ハコウ着メロ
		internal const int ACT_KEDUKUROI			=	204;	// おついねいり
		internal const int ACT_DAISUPUN_MAGE		= 	205; 	// だいすぷんまげ
		internal const int ACT_TETU_TABERU			= 	206; 	// プン食べる
		internal const int ACT_TEISU_DMG_NIGE		= 	207; 	// 定数ダメージ逃げる
		internal const int ACT_SPACE_DMG			=	208;	// スペースダメージ
		internal const int ACT_KYODAI_KA			= 	209; 	// きょだいか
		internal const int ACT_BTL_CNT_SET			= 	210; 	// バトルカウントセット
		internal const int ACT_MOHIKAN				=	211;	// 模飾
		internal const int ACT_NPC_DMG				=	212;	// NPCダメージ
		internal const int ACT_KINO_TEISHI			=	213;	// 機能停止
		/// <summary>
		/// The ACT_ITEM_* codes occupy 214–221. ACT_ITEM_BS and ACT_ITEM_SYURI are the item-line
		/// versions of ACT_BS_KIDO (134) and ACT_SYUURI (76), with codes of their own.
		/// </summary>
		internal const int ACT_ITEM_KAISIN			=	214;	// アイテム会心率アップ
		internal const int ACT_ITEM_ATK_UP			=	215;	// アイテム攻撃力アップ
		internal const int ACT_ITEM_SP_KAIFUKU		=	216;	// アイテムSP回復
		internal const int ACT_ITEM_ENMAKU			=	217;	// アイテム鬼張
		internal const int ACT_ITEM_SKIL_HATUDOU	=	218;	// バーストスキル
		internal const int ACT_ITEM_BS				=	219;	// BS起動（アイテムラインあり版）
		internal const int ACT_ITEM_SYURI			=	220;	// 修理（アイテムラインあり版）
		internal const int ACT_ITEM_EXP_GOLD_UP		=	221;	// アイテム経験値・ゴールド増加
		internal const int ACT_TILE_INOCHI			=	222;	// はかいこいん
		internal const int ACT_TAIHA_SYURI			=	223;	// ダメージ配分修理
		internal const int ACT_KAENHOSYA			=	224;	// いろなる煉獄
		internal const int ACT_SAIMN_GAS			=	225;	// らないどる
		internal const int ACT_STUN_GUN				=	226;	// ていれぜぬ
		/// <summary>
		/// ACT_LV_ATK 227 and ACT_LV_DMG2 230 extend the level-based codes that start at ACT_LV_DMG
		/// 154.
		/// </summary>
		internal const int ACT_LV_ATK				= 	227;	// LV攻撃
		internal const int ACT_NEXT_HATUDO_UP		=	228;	// 次のスキル発動率アップ
		internal const int ACT_BUKI_LV_ATK			=	229;	// 武器レベル攻撃
		/// <summary>
		/// Highest code; the next action added takes 231.
		/// </summary>
		internal const int ACT_LV_DMG2				= 	230; 	// LVダメ２
}
