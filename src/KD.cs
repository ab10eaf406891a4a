/*
 * Holds the shared action numbers as integer constants in one internal class with no fields, state
 * or methods, so that other code can compare and assign named values instead of bare numbers. The
 * values run unbroken from 1 to 70 and then jump to scattered ranges up to 1501. No two names
 * share a value, so a new entry must take a number not already listed here. Because these are
 * const, each value is copied into the referencing code at compile time, so a changed number only
 * reaches code that is rebuilt against it.
 */
using UnityEngine;

//共通定義用クラス
internal class KD
{
	//アクション番号
	internal const int	KD_ACT_NOT					= 1;		//何もしていない
	/// <summary>
	/// Values 3 through 17 form one unbroken run of shot types, from 流弾 to 雷弾, placed between the
	/// beam attack at 2 and the self-destruct preparation at 18.
	/// </summary>
	internal const int	KD_BS_ATK				= 2;		//ビーム攻撃
	internal const int	KD_SPS_RYUDAN		= 3;		//流弾
	internal const int	KD_SPS_NAPAMU		= 4;		//ナパーム弾
	internal const int	KD_SPS_REITO			= 5;		//冷凍弾
	internal const int	KD_SPS_DOKUGAS		= 6;		//どく弾
	internal const int	KD_SPS_SAIMINGAS		= 7;		//催眠弾
	internal const int	KD_SPS_MAHIGAS		= 8;		//麻痺弾
	internal const int	KD_SPS_TEKKOU		= 9;		//鉄鋼弾
	internal const int	KD_SPS_HORO		= 10;		//放浪弾
	internal const int	KD_SPS_APFSDS	= 11;		//APFSDS
	internal const int	KD_SPS_SEMENTO	= 12;		//積層弾
	internal const int	KD_SPS_DORIRU	= 13;		//ドリル弾
	internal const int	KD_SPS_ROCET		= 14;		//ロケット弾
	internal const int	KD_SPS_FUHATU	= 15;		//不発弾
	internal const int	KD_SPS_PANIC		= 16;		//パニック弾
	internal const int	KD_SPS_GYORAI	= 17;		//雷弾
	internal const int	KD_KODOMO_JIBAKU = 18;		//自爆準備
	internal const int	KD_ACT_OSUWARI			= 19;		//おすわり
	internal const int	KD_GOMON_2				= 20;		//第２の関門
	internal const int	KD_GOMON_3				= 21;		//第３の関門
	internal const int	KD_GOMON_4				= 22;		//第４の関門
	/// <summary>
	/// This state has its own value, 23, separate from the six numbered confusion steps at 25 to 30
	/// below.
	/// </summary>
	internal const int	KD_KONRAN_JYOTAI		= 23;
	internal const int	KD_DOUGU_KOKANASI		= 24;		//マップ移動不可

	/// <summary>
	/// The six confusion steps take the consecutive values 25 to 30, so step n equals 24 plus n;
	/// for example, KONRAN4 is 24 + 4 = 28.
	/// </summary>
	internal const int	KD_ACT_KONRAN1			= 25;		//混乱中
	internal const int	KD_ACT_KONRAN2			= 26;		//混乱中
	internal const int	KD_ACT_KONRAN3			= 27;		//混乱中
	internal const int	KD_ACT_KONRAN4			= 28;		//混乱中
	internal const int	KD_ACT_KONRAN5			= 29;		//混乱中
	internal const int	KD_ACT_KONRAN6			= 30;		//混乱中
	internal const int	KD_RAN_JIBAKU		= 31;		//乱子の自爆
	/// <summary>
	/// The sequence is 32 for _1, then 33 to 35 for the S variants 2S to 4S, then 36 to 46 for _2
	/// to _12. The suffix number therefore does not give the value by simple addition.
	/// </summary>
	internal const int	KD_KEIZOKU_DMG_1		= 32;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_2S		= 33;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_3S		= 34;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_4S		= 35;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_2		= 36;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_3		= 37;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_4		= 38;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_5		= 39;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_6		= 40;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_7		= 41;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_8		= 42;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_9		= 43;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_10		= 44;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_11		= 45;		//ダメージ継続中
	internal const int	KD_KEIZOKU_DMG_12		= 46;		//ダメージ継続中
	/// <summary>
	/// Steps _1 to _7 occupy 47 to 54, with _6b at 53 pushing _7 to 54. KD_CLER_8 sits far away at
	/// 862.
	/// </summary>
	internal const int	KD_CLER_1				= 47;		//見栄えだけ頑張ろう
	internal const int	KD_CLER_2				= 48;		//時間をかけて回復しよう
	internal const int	KD_CLER_3				= 49;		//ホームタウンの戦士たちが力を貸してくれているわ
	internal const int	KD_CLER_4				= 50;		//残っているすべての勇者たちの力を借りているわ
	internal const int	KD_CLER_5				= 51;		//敵単位で視聴しろ
	internal const int	KD_CLER_6				= 52;		//苦戦した敵に会いに行け
	internal const int	KD_CLER_6b				= 53;		//苦戦した敵に会いに行け
	internal const int	KD_CLER_7				= 54;		//アッピーダ給水栓へおいで
	internal const int	KD_ACT_MON_DMG1			= 55;		//モンスターダメージを受けた
	internal const int	KD_ACT_MON_DMG2			= 56;		//モンスターダメージを受けた
	internal const int	KD_ACT_MON_DMG3			= 57;		//モンスターダメージを受けた
	internal const int	KD_ACT_MON_DMG4			= 58;		//モンスターダメージを受けた
	internal const int	KD_ACT_FUKKI			= 59;		//復帰
	/// <summary>
	/// Steps _1 to _5 take 60 to 64, and the _ALL and _SP variants follow at 65 and 66.
	/// </summary>
	internal const int	KD_SIZEN_KAIFUKU_1		= 60;		//自然回復
	internal const int	KD_SIZEN_KAIFUKU_2		= 61;		//自然回復
	internal const int	KD_SIZEN_KAIFUKU_3		= 62;		//自然回復
	internal const int	KD_SIZEN_KAIFUKU_4		= 63;		//自然回復
	internal const int	KD_SIZEN_KAIFUKU_5		= 64;		//自然回復
	internal const int	KD_SIZEN_KAIFUKU_ALL	= 65;		//自然回復
	internal const int	KD_SIZEN_KAIFUKU_SP		= 66;		//自然回復
	/// <summary>
	/// The four repair steps at 67 to 70 end the contiguous block that began at 1.
	/// </summary>
	internal const int	KD_SIZEN_SYURI_1		= 67;		//自然修理
	internal const int	KD_SIZEN_SYURI_2		= 68;		//自然修理
	internal const int	KD_SIZEN_SYURI_3		= 69;		//自然修理
	internal const int	KD_SIZEN_SYURI_4		= 70;		//自然修理
	/// <summary>
	/// Recovery numbering does not follow value order. KAIFUKU3, 4 and 5 are 88, 89 and 91, while
	/// KAIFUKU1 and 2 come later at 143 and 144.
	/// </summary>
	internal const int	KD_KAIFUKU3				= 88;		//システム回復中
	internal const int	KD_KAIFUKU4				= 89;		//システム回復中
	internal const int	KD_KAIFUKU5				= 91;		//システム回復中
	/// <summary>
	/// This constant has no description; it sits alone at 95, between 91 and 119.
	/// </summary>
	internal const int	KD_MANTAN				= 95;
	internal const int	KD_DOUGU_TUKAU			= 119;		//道具使用中
	internal const int  KD_KAIFUKU1             = 143;      //回復中
	internal const int  KD_KAIFUKU2             = 144;      //回復中
	/// <summary>
	/// Five consecutive values, 239 to 243, follow the suffix order directly.
	/// </summary>
	internal const int  KD_POCHI_1				= 239;
	internal const int  KD_POCHI_2				= 240;
	internal const int  KD_POCHI_3				= 241;
	internal const int  KD_POCHI_4				= 242;
	internal const int  KD_POCHI_5				= 243;
	internal const int  KD_SKIL_DORAMUKAN		= 258;
	internal const int  KD_SKIL_AMEBA			= 259;
	internal const int  KD_SKIL_PORITAN			= 260;
	internal const int  KD_SKIL_MEGAMAUS		= 261;
	/// <summary>
	/// The six tile-pack steps take 262 to 267, directly after the four skill values at 258 to 261.
	/// </summary>
	internal const int  KD_TILEPACK_1			= 262;		//タイルパック使用中
	internal const int  KD_TILEPACK_2			= 263;		//タイルパック使用中
	internal const int  KD_TILEPACK_3			= 264;		//タイルパック使用中
	internal const int  KD_TILEPACK_4			= 265;		//タイルパック使用中
	internal const int  KD_TILEPACK_5			= 266;		//タイルパック使用中
	internal const int  KD_TILEPACK_6			= 267;		//タイルパック使用中
	internal const int  KD_BLADE_HENSIN			= 291;		//ブレード変身
	internal const int  KD_ONPA_KOGEKI			= 293;		//音波攻撃
	internal const int	KD_ACT_TOTUGEKI			= 557;		//特攻
	internal const int	KD_ACT_TOTUGEKI2		= 565;		//特攻成功。もう止められない。
	/// <summary>
	/// The escape-related values 626 to 632 skip 629.
	/// </summary>
	internal const int	KD_PCACT_NIGERU0		= 626;		//加速していない
	internal const int	KD_PCACT_NIGERU1		= 627;		//加速中
	internal const int	KD_RAN_NIGERU			= 628;
	internal const int	KD_ACT_NIGERU2			= 630;		//放電
	internal const int	KD_ACT_NIGERU3			= 631;
	internal const int	KD_ACT_NIGERU_SYS		= 632;
	/// <summary>
	/// The form values 658 to 661 cover the standard, shark and sardine forms in that order, and
	/// 661 marks the transformation in progress.
	/// </summary>
	internal const int	KD_ACT_SAME_HEN_00		= 658;		//標準形態
	internal const int	KD_ACT_SAME_HEN_01		= 659;		//さめ形態
	internal const int	KD_ACT_SAME_HEN_02		= 660;		//いわし形態
	internal const int	KD_ACT_SAME_HEN_03		= 661;		//形態変身中
	internal const int	KD_ACT_HENSIN_COPYDOLL	= 717;		//コピードール変身中
	/// <summary>
	/// The radish forms _00 to _12 run from 719 to 731, with the suffix added to 719. For example,
	/// _05 is 724, and _12 (731) is the transforming state rather than a form.
	/// </summary>
	internal const int	KD_ACT_DAIKON_HEN_00	= 719;		//標準大根
	internal const int	KD_ACT_DAIKON_HEN_01	= 720;		//半裸大根
	internal const int	KD_ACT_DAIKON_HEN_02	= 721;		//メス大根
	internal const int	KD_ACT_DAIKON_HEN_03	= 722;		//トロン大根
	internal const int	KD_ACT_DAIKON_HEN_04	= 723;		//セミハギ大根
	internal const int	KD_ACT_DAIKON_HEN_05	= 724;		//ブルホワ大根
	internal const int	KD_ACT_DAIKON_HEN_06	= 725;		//ニット大根
	internal const int	KD_ACT_DAIKON_HEN_07	= 726;		//ナンテン大根
	internal const int	KD_ACT_DAIKON_HEN_08	= 727;		//タカラ大根
	internal const int	KD_ACT_DAIKON_HEN_09	= 728;		//フォン大根
	internal const int	KD_ACT_DAIKON_HEN_10	= 729;		//ロン大根
	internal const int	KD_ACT_DAIKON_HEN_11	= 730;		//ハギ大根
	internal const int	KD_ACT_DAIKON_HEN_12	= 731;		//変身中大根
	internal const int	KD_ACT_SINANAI			= 736;		//死なない
	internal const int	KD_ACT_RUN				= 757;		//モンスターから目を背けて逃げ出す
	internal const int	KD_ACT_BOGYO			= 765;		//防御
	internal const int	KD_ACT_NAKAMA_YOBU0		= 789;		//仲間を呼んでいる
	internal const int	KD_ACT_TAMA_DENAI		= 851;		//弾きで最も後方へ。オウムの４回目、ブラックロックの最終射撃で使用
	/// <summary>
	/// This continues the CLER sequence out of numeric order, at 862 rather than just after 54.
	/// </summary>
	internal const int	KD_CLER_8				= 862;		//なんとか勝てた状況。
	internal const int	KD_ACT_KABAU			= 864;		//かばう
	internal const int	KD_ACT_SIBOU			= 874;		//死亡
	/// <summary>
	/// Values from here upward are sparse, from 1115 to 1501.
	/// </summary>
	internal const int	KD_ACT_DASSYUTU			= 1115;		//赤いフロアエリアから離脱。揺れ
	internal const int KD_ACT_ZENMON_END = 1139;      //前問終了
	internal const int	KD_ACT_OBIERU			= 1453;		//おびえる
	internal const int	KD_ACT_KYAKYA			= 1469;		//はしゃぐ。嬉しい！
	internal const int	KD_ACT_OONAKI			= 1470;		//大泣き
	internal const int	KD_ACT_KAIFUKU1			= 1471;		//復活おめでとう
	internal const int	KD_ACT_TERYUDAN			= 1472;		//てりゅ弾
	internal const int	KD_ACT_MISAKI			= 1485;
	internal const int	KD_ACT_HENSIN_RUBI		= 1486;		//ルビー変身の演出中
	internal const int	KD_ACT_HENSIN_MISAKI	= 1487;		//ミサキ変身の演出中
	internal const int	KD_ACT_MISAKI_DOZO		= 1488;		//ドゾー召喚の演出中
	internal const int	KD_ACT_MISAKI_BEEM		= 1489;		//ビーム砲の演出中
	/// <summary>
	/// The three failed-guard values 1499 to 1501 are the highest numbers defined in this class.
	/// </summary>
	internal const int	KD_ACT_KABA_HAKAI_1		= 1499;		//かばい失敗
	internal const int	KD_ACT_KABA_HAKAI_2		= 1500;		//かばい失敗
	internal const int	KD_ACT_KABA_HAKAI_3		= 1501;		//かばい失敗
}
