/*
	Header：		SEEnumConst.cs
	Content:		曲/音STENUM定数
	Date:			2004/08/09
*/



// ---------------------------------------- 列挙体定義 ----------------------------------------

public enum BT_CAM_GROUP
{
	/// <summary>
	/// Members take the implicit values 0, 1 and 2 in the order written, so reordering the lines
	/// changes the number each name stands for.
	/// </summary>
	BT_CAM_GROUP_PC,
	BT_CAM_GROUP_MONS,
	BT_CAM_GROUP_RESET
}

/// <summary>
/// Numbers are implicit from 0: the twelve named camera kinds take 0 to 11, then BT_CAM_TYPE_01 is
/// 12 and BT_CAM_TYPE_32 is 43.
/// </summary>
public enum BT_CAM_TYPE
{
	BT_CAM_TYPE_NORMAL,				// 通常
	BT_CAM_TYPE_NORMAL_LOCK,		// ターゲットカメラ
	BT_CAM_TYPE_POINT,				// ポイントカメラ
	BT_CAM_TYPE_FLY,				// 飛遊カメラ
	BT_CAM_TYPE_ZSHIFT_PC,			// 3Dシフト自機
	BT_CAM_TYPE_ZSHIFT_ENE,			// 3Dシフトターゲット
	BT_CAM_TYPE_EYE,				// 敵搭乗カメラ
	BT_CAM_TYPE_ZSHIFT_PC2,			// 3Dシフト自機
	BT_CAM_TYPE_ZSHIFT_ENE2,		// 3Dシフトターゲット
	BT_CAM_TYPE_ZOOM,				// ズームイン
	BT_CAM_TYPE_ZOOM_BACK,			// ズームアウト
	BT_CAM_TYPE_ZOOM_FLY,			// ズーム飛遊カメラ
	/// <summary>
	/// Each numbered type sits 11 above its suffix, e.g. BT_CAM_TYPE_05 is 5 + 11 = 16; adding a
	/// named type above this line shifts all 32 of them up by one.
	/// </summary>
	BT_CAM_TYPE_01,
	BT_CAM_TYPE_02,
	BT_CAM_TYPE_03,
	BT_CAM_TYPE_04,
	BT_CAM_TYPE_05,
	BT_CAM_TYPE_06,
	BT_CAM_TYPE_07,
	BT_CAM_TYPE_08,
	BT_CAM_TYPE_09,
	BT_CAM_TYPE_10,
	BT_CAM_TYPE_11,
	BT_CAM_TYPE_12,
	BT_CAM_TYPE_13,
	BT_CAM_TYPE_14,
	BT_CAM_TYPE_15,
	BT_CAM_TYPE_16,
	BT_CAM_TYPE_17,
	BT_CAM_TYPE_18,
	BT_CAM_TYPE_19,
	BT_CAM_TYPE_20,
	BT_CAM_TYPE_21,
	BT_CAM_TYPE_22,
	BT_CAM_TYPE_23,
	BT_CAM_TYPE_24,
	BT_CAM_TYPE_25,
	BT_CAM_TYPE_26,
	BT_CAM_TYPE_27,
	BT_CAM_TYPE_28,
	BT_CAM_TYPE_29,
	BT_CAM_TYPE_30,
	BT_CAM_TYPE_31,
	BT_CAM_TYPE_32
}

/// <summary>
/// Numbers are implicit from 0: MENU through ZOOM take 0 to 5, BT_CAM_PROG_01 is 6 and
/// BT_CAM_PROG_32 is 37.
/// </summary>
public enum BT_CAM_PROG
{
	BT_CAM_PROG_MENU,			// バトルメニューの時
	BT_CAM_PROG_WIDE,			// 自機を移している間
	BT_CAM_PROG_SHOTLOOK,		// 被弾時
	BT_CAM_PROG_SHOTLOOK_SP,	// カシュトレの時のみ
	BT_CAM_PROG_VS,				// ターゲットを移している間
	BT_CAM_PROG_ZOOM,			// ズームイン
	BT_CAM_PROG_01,				// 監視
	BT_CAM_PROG_02,				// 監視
	BT_CAM_PROG_03,				// 監視
	BT_CAM_PROG_04,				// 監視
	BT_CAM_PROG_05,				// 監視
	BT_CAM_PROG_06,				// 監視
	BT_CAM_PROG_07,				// 監視
	BT_CAM_PROG_08,				// 監視
	BT_CAM_PROG_09,				// 監視
	BT_CAM_PROG_10,				// 監視
	BT_CAM_PROG_11,				// 監視
	BT_CAM_PROG_12,				// 監視
	BT_CAM_PROG_13,				// 監視
	BT_CAM_PROG_14,				// 監視
	BT_CAM_PROG_15,				// 監視
	BT_CAM_PROG_16,				// 監視
	BT_CAM_PROG_17,				// 監視
	BT_CAM_PROG_18,				// 監視
	BT_CAM_PROG_19,				// 監視
	BT_CAM_PROG_20,				// 監視
	BT_CAM_PROG_21,				// 監視
	BT_CAM_PROG_22,				// 監視
	BT_CAM_PROG_23,				// 監視
	BT_CAM_PROG_24,				// 監視
	BT_CAM_PROG_25,				// 監視
	BT_CAM_PROG_26,				// 監視
	BT_CAM_PROG_27,				// 監視
	BT_CAM_PROG_28,				// 監視
	BT_CAM_PROG_29,				// 監視
	BT_CAM_PROG_30,				// 監視
	BT_CAM_PROG_31,				// 監視
	BT_CAM_PROG_32,				// 監視
	/// <summary>
	/// Takes 38, one past the last real entry, so it equals the count of members above it;
	/// inserting any member before it raises this value as well.
	/// </summary>
	BT_CAM_PROG_MAX,
}

// エフェクト用列挙体
enum BtEffectID
{
	/// <summary>
	/// Declared without an access modifier, so the enum is internal to its assembly. Named values
	/// step by 1000, leaving 999 unnamed integers between each pair.
	/// </summary>
	BtEffectID_NORMAL	= 0,
	BtEffectID_EFG		= 1000,
	BtEffectID_EFH		= 2000,
	BtEffectID_EFM		= 3000,
	BtEffectID_EFS		= 4000
};

public enum CAM_DEPTH
{
	/// <summary>
	/// The only negative member; MAIN starts the ordinary count at 0, and the rest rise by one up
	/// to FADE.
	/// </summary>
	BACK	= -1,	
	MAIN	= 0,	/// 通常カメラ
	ORTHO	= 1,	/// タクティクス画面用正射影カメラ
	ADD_1	= 2,	/// タクティクス画面用正射影カメラ
	ADD_2	= 3,
	ADD_3	= 4,
	ADD_4	= 5,	
	ADD_5	= 6,
	ADD_6	= 7,
	ADD_7	= 8,
	ADD_8	= 9,	
	ADD_9	= 10,
	ADD_10	= 11,
	ADD_11	= 12,
	ADD_12	= 13,	
	ADD_END	= 14,
	/// <summary>
	/// Evaluates to 14 - 2 + 1 = 13, the number of members from ADD_1 through ADD_END inclusive. It
	/// therefore shares the value 13 with ADD_12, so converting 13 to text may give either name.
	/// </summary>
	ADD_MAX	= (ADD_END - ADD_1 + 1),
	/// <summary>
	/// FADE is 15, one above ADD_END, so it lies past every ADD depth, and ADD_MAX adds no step of
	/// its own.
	/// </summary>
	FADE	= 15
};

public enum DMG_KEKKA
{
	/// <summary>
	/// Values are written explicitly and run from 0 to 10 without gaps, so moving lines keeps each
	/// name's number.
	/// </summary>
	DMG_KEKKA_NASI			= 0,
	DMG_KEKKA_SIBOU			= 1,
	DMG_KEKKA_PTS_HASON		= 2,
	DMG_KEKKA_PTS_TAIHA		= 3,
	DMG_KEKKA_SYA_HASON		= 4,
	DMG_KEKKA_SYA_TAIHA		= 5,
	DMG_KAKKA_RIDATU		= 6,
	DMG_KEKKA_KYUSYU		= 7,
	DMG_KEKKA_SYOSITU		= 8,
	DMG_KEKKA_TACHIKIE		= 9,
	DMG_KAKKA_FUKITOBASI	= 10,
};

enum ENGINE_TYPE
{
	/// <summary>
	/// Internal enum with explicit values 0 to 15 and no gaps.
	/// </summary>
	ET_NORMAL				= 0,
	ET_CAR					= 1,
	ET_TANK					= 2,
	ET_UNTANK				= 3,
	ET_BIKE					= 4,
	ET_SINGLE				= 5,
	ET_MUSO					= 6,
	ET_ASSIST				= 7,
	ET_TWIN					= 8,
	ET_SUB					= 9,
	ET_HEAVY				= 10,
	ET_BIO					= 11,
	ET_SYBCHRO				= 12,
	ET_SHISHIN				= 13,
	ET_CONG					= 14,
	ET_HAKAI_FUNO			= 15
};


public enum ECAM
{
	/// <summary>
	/// ECAM_ZENSIN shares the value 1 with BEntry below, so a switch over ECAM cannot list both as
	/// case labels, and converting 1 to text may give either name.
	/// </summary>
	ECAM_CLOSE			= 0,
	ECAM_ZENSIN			= 1,
	ECAM_BASUTO			= 2,
	ECAM_LVUP			= 3,
	/// <summary>
	/// The jump from 3 to 10001 leaves a wide gap, so the range of a value alone tells the low
	/// group from this block of five.
	/// </summary>
	ECAM_BENISIO		= 10001,
	ECAM_SUEGO			= 10002,
	ECAM_SITAI			= 10003,
	ECAM_CAR			= 10004,
	ECAM_SATUJIN_SIBO	= 10005,
	/// <summary>
	/// The battle's entry camera, shown again when the command menu comes back.
	/// </summary>
	BEntry				= 1,
}


public enum BTN_ID 
{
	/// <summary>
	/// NONE is fixed at 0, and every later member takes the previous value plus one: TEST is 1,
	/// MENU01 is 2, MENU07 is 8 and GARAGE01 is 9.
	/// </summary>
	NONE = 0 ,
	TEST	,
	MENU01 	,
	MENU02	,
	MENU03	,
	MENU04	,
	MENU05	,
	MENU06	,
	MENU07	,
	GARAGE01 ,
	GARAGE02 ,
	GARAGE03 ,
	GARAGE04 ,
	GARAGE05 ,
	GARAGE06 ,
	GARAGE07 ,
	MAP01	,
	MAP02	,
	CARD01	,
	CARD02	,
	BATTLE01,
	BATTLE02,
	BATTLE03,
	MAP03	,
	ALL01	,
	TEAM01	,
	SYUTSU01,
	SYUTSU02,
	SYUTSU03,
	SYUTSU04,
	QUEST01,
	QUEST02,
	QUEST03,
	TEAM02,
	MENU08,
	MENU09,
	MENU10,
	MENU11,
	MENU12,
	MENU13,
	MENU14,
	LIST01,
	LIST02,
	LIST03,
	LIST04,
	LIST05,
	LIST06,
	LIST07,
	LIST08,
	LIST09,
	LIST10,
	LIST11,
	LIST12,
	MAP04,
	MAP05,
	MAP06,
	MAP07,
	WANTED01,
	WANTED02,
	WANTED03,
	WANTED04,
	GENE01,
	GENE02,
	GENE03,
	CHARA01,
	LIST13,
	LIST14,
	LIST15,
	LIST16,
	LIST17,
	WANTED05,
	QUEST04,
	QUEST05,
	QUEST06,
	QUEST07,
	LIST18,
	GARAGE_TEAM_LEFT,
	GARAGE_TEAM_RIGHT,
	QUEST08,
	QUEST09,
	QUEST10,
	QUEST11,
	QUEST12,
	WANTED06,
	TALK01,
	TALK02,
	TALK03,
	SOKO01,
	SOKO02,
	SOKO03,
	SOKO04,
	QUEST13,
	QUEST14,
	QUEST15,
	CARD03,
	CARD04,
	CARD05,
	CARD06,
	CARD07,
	CARD08,
	CARD09,
	CARD10,
	TOWN01,
	TOWN02,
	TOWN03,
	TOWN04,
    TOWN05,
	CARD11,
	CARD12,
    CARD13,
    CARD14,
    CARD15,
    CARD16,
	/// <summary>
	/// LIST28 is declared before LIST19, so member numbers don't follow the suffixes; only the
	/// order of declaration sets each value.
	/// </summary>
	LIST28,
	LIST19,
	LIST20,
	LIST21,
	LIST22,
	LIST23,
	LIST24,
	LIST25,
	LIST26,
	LIST27,
	LIST29,
	LIST30,
	LIST31,
	LIST32,
	LIST33,
	CHARA02,
	CHARA03,
	CHARA04,
	CHARA05,
	CHARA06,
	CHARA07,
	CHARA08,
	CHARA09,
	CHARA10,
	CARD17,
	CARD18,
	CARD19,
	CARD20,
	CARD21,
	CARD22,
	CARD23,
	CARD24,
	CARD25,
	CARD26,
	CARD27,
	CARD28,
	CARD29,
	CARD30,
	SHOP01,
	SHOP02,
	SHOP03,
	SHOP04,
	SHOP05,
	LIST34,
	SHOP06,
	CHARA11,
	CHARA12,
	CHARA13,
	CHARA14,
	CHARA15,
	CHARA16,
	CHARA17,
	CHARA18,
	CHARA19,
	CHARA20,
	CHARA21,
	CHARA22,
	CHARA23,
	CHARA24,
	CHARA25,
	CHARA26,
	CHARA27,
	CHARA28,
	CHARA29,
	CHARA30,
	CHARA31,
	CHARA32,
	CHARA33,
	CHARA34,
	CHARA35,
	CHARA36,
	CHARA37,
	CHARA38,
	CHARA39,
	CHARA40,
	CHARA41,
	CHARA42,
	CHARA43,
	CHARA44,
	CHARA45,
	LIST35,
	LIST36,
	LIST37,
	LIST38,
	LIST39,
	CHARA46,
	CHARA47,
	CHARA48,
	CHARA49,
	CHARA50,
	CHARA51,
	LIST40,
	LIST41,
	LIST42,
	LIST43,
	LIST44,
	LIST45,
	LIST46,
	LIST47,
	LIST48,
	LIST49,
	LIST50,
	LIST51,
	LIST52,
	LIST53,
	LIST54,
	LIST55,
	LIST56,
	LIST57,
	LIST58,
	LIST59,
	LIST60,
	LIST61,
	LIST62,
	LIST63,
	LIST64,
	LIST65,
	LIST66,
	LIST67,
	LIST68,
	LIST69,
	SHOP07,
	LIST70,
	LIST71,
	LIST72,
	KURUMA01,
	KURUMA02,
	KURUMA03,
	LIST73,
	LIST74,
	LIST75,
	LIST76,
	LIST77,
	LIST78,
	KURUMA04,
	LIST79,
	SOKO05,
	SHOP08,
	SHOP09,
	SHOP10,
	GACHA01,
	GACHA02,
	GACHA03,
	GACHA04,
	GACHA05,
	GACHA06,
	GACHA07,
	SOKO06,
	SOKO07,
	SOKO08,
	SOKO09,
	SOKO10,
	SOKO11,
	KURUMA05,
	KURUMA06,
	KURUMA07,
	KURUMA08,
	KURUMA09,
	KURUMA10,
	KURUMA11,
	KURUMA12,
	KURUMA13,
	KURUMA14,
	KURUMA15,
	KURUMA16,
	KURUMA17,
	KURUMA18,
	KURUMA19,
	KURUMA20,
	LIST80,
	KURUMA21,
	KURUMA22,
	KURUMA23,
	GACHA08,
	GACHA09,
	GACHA10,
	GACHA11,
	GACHA12,
	GACHA13,
	GACHA14,
	GACHA15,
	GACHA16,
	GACHA17,
	KURUMA24,
	SOKO12,
	SOKO13,
	SOKO14,
	SOKO15,
	SOKO16,
	SOKO17,
	SOKO18,
	SHOP11,
	SHOP12,
	SHOP13,
	SHOP14,
	SHOP15,
	SHOP16,
	SHOP17,
	SHOP18,
	SHOP19,
    SHOP20,
	SOKO19,
	SOKO20,
	LIST81,
	KURUMA25,
	KURUMA26,
	KURUMA27,
	KURUMA28,
	KURUMA29,
	SOKO21,
	SOKO22,
	SOKO23,
	SOKO24,
	SOKO25,
	SOKO26,
	SOKO27,
	SOKO28,
	KURUMA30,
	KURUMA31,
	SOKO29,
	SOKO30,
	SOKO31,
	SOKO32,
	SOKO33,
	SOKO34,
	SOKO35,
	SOKO36,
	SOKO37,
	GENE04,
	TEAM03,
	TEAM04,
	GACHA18,
	GACHA19,
	GACHA20,
	GACHA21,
	GACHA22,
	GACHA23,
	GACHA24,
	GACHA25,
	GACHA26,
	GACHA27,
	TEAM05,
	TEAM06,
	TEAM07,
	TEAM08,
	TEAM09,
	TEAM10,
	QUEST16,
	GACHA28,
	GACHA29,
	GACHA30,
	GACHA31,
	GACHA32,
	GACHA33,
	TEAM11,
	TEAM12,
	TEAM13,
	TEAM14,
	TEAM15,
	TEAM16,
	TEAM17,
	TEAM18,
	TEAM19,
	TEAM20,
	TEAM21,
	TEAM22,
	TEAM23,
	TEAM24,
	GARAGE10,
	GARAGE11,
	GARAGE12,
	GARAGE13,
	GARAGE14,
	GARAGE15,
	MAP08,
	MAP09,
	MAP10,
	MAP11,
	TEAM25,
	TEAM26,
	TEAM27,
	TEAM28,
	KURUMA32,
	KURUMA33,
	KURUMA34,
	LIST82,
	LIST83,
	LIST84,
	LIST85,
	LIST86,
	LIST87,
	KURUMA35,
	KAIZO01,
	KAIZO02,
	KAIZO03,
	KAIZO04,
	KAIZO05,
	KAIZO06,
	KAIZO07,
	KAIZO08,
	KAIZO09,
	KAIZO10,
	KAIZO11,
	KAIZO12,
	KAIZO13,
	KAIZO14,
	KAIZO15,
	KAIZO16,
	KAIZO17,
	KAIZO18,
	SOKO38,
	LIST88,
	RARE01,
	RARE02,
	RARE03,
	RARE04,
	RARE05,
	RARE06,
	RARE07,
	RARE08,
	RARE09,
	RARE10,
	RARE11,
	RARE12,
	RARE13,
	KAIZO19,
	KAIZO20,
	KAIZO21,
	KAIZO22,
	KAIZO23,
	KAIZO24,
	KAIZO25,
	KAIZO26,
	KAIZO27,
	KAIZO28,
	KAIZO29,
	KAIZO30,
	KAIZO31,
	KAIZO32,
	KAIZO33,
	LIST89,
	LIST90,
	LIST91,
	LIST92,
	LIST93,
	LIST94,
	LIST95,
	LIST96,
	LIST97,
	LIST98,
	LIST99,
	LIST100,
	LIST101,
	LIST102,
	KAIZO34,
	KAIZO35,
	KAIZO36,
	LIST103,
	LIST104,
	LIST105,
	LIST106,
	KAIZO37,
	LIST107,
	LIST108,
	LIST109,
	LIST110,
	LIST111,
	LIST112,
	RENTA001,
	RENTA002,
	RENTA003,
	RENTA004,
	RENTA005,
	RENTA006,
	RENTA007,
	RENTA008,
	RENTA009,
	RENTA010,
	RENTA011,
	RENTA012,
	RENTA013,
	RENTA014,
	RENTA015,
	RENTA016,
	RENTA017,
	RENTA018,
	RENTA019,
	RENTA020,
	KAIZO38,
	OPTION01,
	OPTION02,
	OPTION03,
	OPTION04,
	OPTION05,
	OPTION06,
	RENTA021,
	RENTA022,
	RENTA023,
	RENTA024,
	RENTA025,
	RENTA026,
	RENTA027,
	RENTA028,
	RENTA029,
	RENTA030,
	RENTA031,
	FRIE001,
	FRIE002,
	FRIE003,
	FRIE004,
	FRIE005,
	SORT01,
	SORT02,
	SORT03,
	SORT04,
	SORT05,
	SORT06,
	SORT07,
	SORT08,
	SORT09,
	SORT10,
	SORT11,
	SORT12,
	OPTION07,
	OPTION08,
	OPTION09,
	OPTION10,
	OPTION11,
	OPTION12,
	OPTION13,
	OPTION14,
	OPTION15,
	OPTION16,
	OPTION17,
	OPTION18,
	OPTION19,
	OPTION20,
	OPTION21,
	OPTION22,
	OPTION23,
	OPTION24,
	OPTION25,
	OPTION26,
	OPTION27,
	OPTION28,
	OPTION29,
	OPTION30,
	GARAGE16,
	GARAGE17,
	GARAGE18,
	EVENT001,
	EVENT002,
	EVENT003,


	/// <summary>
	/// Inserting or removing a member anywhere above shifts the number of every member from here to
	/// the end by one.
	/// </summary>
	OPENING001, // オープニング公開収録
	OPENING002,
	OPENING003,
	OPENING004,
	OPENING005,
	OPENING006,
	CARD31,
	LAOD01,
	LAOD02,

	GARAGE19,
	GARAGE20,
	GARAGE21,
	SYUTSU05,
	MAP12,

	OPTION31,
	OPTION32,

	SOKO39,
	SOKO40,
	KAIZO39,

	OPTION33,
	OPTION34,
	OPTION35,
	OPTION36,
	OPTION37,
	BATTLE04,
	GARAGE22,
	TEAM29,
	BATTLE05,
	BATTLE06,

	GARAGE23,
	MAP13,

	CHARA52,
	HTML01,
	HTML02,
	HTML03,

	GACHA34,
	GACHA35,

	KURUMA36,

	
	MENU15,
	GARAGE24,
	GARAGE25,
	TUTO01,
	TUTO02,

	OPENING007,

	GACHA36,
	GARAGE26,

	OPENING008,
	GENE05,

	// ダイアログ
	CLOSE2,
	/// <summary>
	/// The dialog, script and option entries continue the same count with no explicit values, so
	/// they also move when earlier members are added or removed.
	/// </summary>
	SEARCH,
	FRIEND_SEARCH,
	ADD_NPC_PARTY,
	RARE_METAL,
	CUNIT_CUSTOM_OK,
	CUNIT_CUSTOM_CANCEL,
	ENTRY_OK,
	ENTRY_CANCEL,
	INPUT,
	INPUT_OK,
	INPUT_CLOSE,
	RETRY_RETRY,
	HOWTO,

	GENE06,
	GENE07,
	GENE08,

	USER_ICON_DEF,
	USER_ICON_CGE,

	// スクリプト
	FASTBTN01,
	FLSELECT01,

	// オプション
	OPT_SPD_01,
	OPT_SPD_02,
	OPT_SPD_03,
	OPT_SPD_04,
	OPT_SPD_05,
	/// <summary>
	/// Speed and camera settings each take five consecutive values, so OPT_CMR_01 is exactly five
	/// above OPT_SPD_01 as long as nothing is inserted between them.
	/// </summary>
	OPT_CMR_01,
	OPT_CMR_02,
	OPT_CMR_03,
	OPT_CMR_04,
	OPT_CMR_05,
	OPT_PUSH_ON,
	OPT_PUSH_OFF,
	OPT_EFF_SMP,
	/// <summary>
	/// C# allows the trailing comma after the last member, and it adds no member.
	/// </summary>
	OPT_EFF_ALL,
};

// エフェクト用番号
enum GEIGEKI_TYPE
{
	/// <summary>
	/// Internal enum with explicit values 0 to 42 and no gaps; numbered and descriptive names share
	/// one sequence, e.g. GGT_PATORI follows GGT_014 at 15.
	/// </summary>
	GGT_NOP	= 0,
	GGT_001	= 1,
	GGT_002	= 2,
	GGT_003	= 3,
	GGT_004	= 4,
	GGT_005	= 5,
	GGT_006	= 6,
	GGT_007	= 7,
	GGT_008	= 8,
	GGT_009	= 9,
	GGT_010	= 10,
	GGT_011	= 11,
	GGT_012	= 12,
	GGT_013	= 13,
	GGT_014	= 14,
	GGT_PATORI	= 15,
	GGT_GOGON	= 16,
	GGT_EGIS	= 17,
	GGT_BARUKAN	= 18,
	GGT_BEEM	= 19,
	GGT_DENGEKI	= 20,
	GGT_021	= 21,
	GGT_BARUKAN_MAN	= 22,
	GGT_BEEM_MAN	= 23,
	GGT_DENGEKI_MAN	= 24,
	GGT_BARIA	= 25,
	GGT_YAIBA	= 26,
	GGT_BLADE	= 27,
	GGT_TEPPEKI	= 28,
	GGT_29	= 29,
	GGT_30	= 30,
	GGT_31	= 31,
	GGT_DENGEKI_ALL	= 32,	/// カルヴァリオ
	GGT_PANDA	= 33,
	GGT_DOLL	= 34,
	GGT_35	= 35,
	GGT_36	= 36,
	GGT_37	= 37,
	GGT_38	= 38,
	GGT_39	= 39,
	GGT_40	= 40,
	GGT_41	= 41,
	GGT_ROGA = 42
}

enum GEIGEKI_HANI
{
	/// <summary>
	/// Internal, with only 0 and 1 named; C# still accepts any other integer cast to this type
	/// without error.
	/// </summary>
	G_ONE	= 0,
	G_ALL	= 1
}

// キャラ間合い
public enum EMC_HANI
{
	/// <summary>
	/// Explicit values run from 0 to 60 without gaps, so each name keeps its number if lines are
	/// reordered.
	/// </summary>
	RNG_ENEMY_1	= 0,
	RNG_ENEMY_2	= 1,
	RNG_ENEMY_3	= 2,
	RNG_ENEMY_4	= 3,
	RNG_ENEMY_8	= 4,
	RNG_ENEMY_12	= 5,
	RNG_RENSYA_2	= 6,
	RNG_RENSYA_3	= 7,
	RNG_RENSYA_4	= 8,
	RNG_RENSYA_5	= 9,
	RNG_RENSYA_6	= 10,
	RNG_OGI_S	= 11,
	RNG_OGI_L	= 12,
	RNG_OGI_C	= 13,
	RNG_OGI_S2	= 14,
	RNG_OGI_L2	= 15,
	RNG_OGI_L3	= 16,
	RNG_EN_S	= 17,
	RNG_EN_L	= 18,
	RNG_EN_C	= 19,
	RNG_EN_LL	= 20,
	RNG_EN_LL2	= 21,
	RNG_EN_3	= 22,
	RNG_EN_4	= 23,
	RNG_EN_5	= 24,
	RNG_EN_6	= 25,
	RNG_EN_7	= 26,
	RNG_EN_8	= 27,
	RNG_EN_10	= 28,
	RNG_KANTU_S	= 29,
	RNG_KANTU_L	= 30,
	RNG_KANTU_C	= 31,
	RNG_KANTU_S2	= 32, 
	RNG_ENEMY_ALL	= 33, 
	RNG_ENEMY_ALL_R	= 34, 
	RNG_ENEMY_ALL_O	= 35, 
	RNG_ENEMY_ALL2	= 36, 
	RNG_ENEMY_ALL3	= 37,
	RNG_ENEMY_ALL4	= 38, 
	RNG_ENEMY_ALL_A = 39, 
	RNG_GEIGEKI	= 40,
	RNG_CAR	= 41,
	RNG_ALL	= 42,
	RNG_SIDE_1	= 43,
	RNG_SIDE_SELF = 44,
	RNG_SIDE_OTHER = 45,
	RNG_SIDE_ALL = 46,
	RNG_JIBUN_IGAI	= 47,
	RNG_JIBUN_IGAI_1 = 48,
	RNG_TONARI	= 49,
	RNG_ALL_SYANAI	= 50,
	RNG_ENEMY_ALL_RAND = 51,
	RNG_CAR_SELF = 52,
	RNG_HANSYA  = 53,
	RNG_SIDE_ALL2 = 54,
	RNG_HEN_NA = 55,
	RNG_ENEMY_ALL_M = 56,
	RNG_MMS_DMY1 = 57,
	RNG_MMS_DMY2 = 58,
	RNG_MMS_DMY3 = 59,
	RNG_MMS_LVUP_SE = 60,
	/// <summary>
	/// Given no value, it becomes 60 + 1 = 61, the number of members before it, and it must stay
	/// last to keep that meaning.
	/// </summary>
	RNG_MAX,  
};

// キャラモーション番号
enum CA : short
{
	/// <summary>
	/// The base type is short, so every member must fit between -32768 and 32767; the values 16 to
	/// 99 and 114 to 399 are unnamed.
	/// </summary>
	CA_TAIKI	= 0,		// 待機
	CA_WALK	= 1 ,		// 歩行
	CA_DEAD	= 2,		// 死んだ
	CA_SLEEP	= 3,		// 眠り
	CA_JUMP	= 4,		// ジャンプ
	CA_RUN	= 5,			// 走り
	CA_HASIGO	= 6,		// はしご
	CA_ROPE	= 7,			// ロープ
	CA_SUBERI	= 8,		// すべり
	CA_FALL	= 9,			// 落ちる
	CA_PUSH	= 10, 		// 右押す
	CA_HIMA	= 11,		// 暇
	CA_ISU	= 12,		// 椅子
	CA_YOBI1	= 13, 		// 予備1
	CA_YOBI2	= 14,		// 予備2
	CA_YOBI3	= 15,		// 予備3
	
	/// <summary>
	/// Shares 100 with CA_BNOP. BEGIN and END bound a half-open range, so 100 &lt;= value &lt; 113
	/// covers the 13 entries from CA_BNOP to CA_ITEM_USE.
	/// </summary>
	CA_BATTLE_BEGIN	= 100,// バトルモーション開始情報
	
	CA_BNOP	= 100,		// 空
	CA_BTAIKI	= 101,		// 待機
	CA_BWIN	= 102, 		// 勝ち
	CA_BDEAD	= 103,		// 死ぬ
	CA_BRIDE	= 104,		// 乗車
	CA_DYING	= 105, 		// 瀕死
	CA_GARD	= 106,		// 防ぐ
	CA_BWIN_LOOP = 107,	// 勝ちもループ
	CA_KABAU = 108,		// 敵を攻撃している人がやられた時にかばう
	CA_NIGERU	= 109	,	// 逃げる
	CA_GEIGEKI = 110,		// 迎撃
	CA_CYUSYA = 111, 		// 注射（回復）
	CA_ITEM_USE = 112, 	// 注射（蘇生）
	CA_BATTLE_END	= 113,	// バトルモーション終了情報
	
	/// <summary>
	/// Shares 400 with CA_SUDE. Each CA_WEAPON_nn equals 400 + nn, so 400 &lt;= value &lt; 440
	/// covers 40 motions: bare hands plus 39 weapons.
	/// </summary>
	CA_WEPON_BEGIN = 400,		// 装備モーション開始
	
	CA_SUDE	= 400,			// 素手
	CA_WEAPON_01	= 401,	// 武器1
	CA_WEAPON_02	= 402,	// 武器2
	CA_WEAPON_03	= 403,	// 武器3
	CA_WEAPON_04	= 404,	// 武器4
	CA_WEAPON_05	= 405,
	CA_WEAPON_06	= 406,
	CA_WEAPON_07	= 407,
	CA_WEAPON_08	= 408,
	CA_WEAPON_09	= 409,
	CA_WEAPON_10	= 410,
	CA_WEAPON_11	= 411,
	CA_WEAPON_12	= 412,
	CA_WEAPON_13	= 413,
	CA_WEAPON_14	= 414,
	CA_WEAPON_15	= 415,
	CA_WEAPON_16	= 416,
	CA_WEAPON_17	= 417,
	CA_WEAPON_18	= 418,
	CA_WEAPON_19	= 419,
	CA_WEAPON_20	= 420,
	CA_WEAPON_21	= 421,
	CA_WEAPON_22	= 422,
	CA_WEAPON_23	= 423,
	CA_WEAPON_24	= 424,
	CA_WEAPON_25	= 425,
	CA_WEAPON_26	= 426,
	CA_WEAPON_27	= 427,
	CA_WEAPON_28	= 428,
	CA_WEAPON_29	= 429,
	CA_WEAPON_30	= 430,
	CA_WEAPON_31	= 431,
	CA_WEAPON_32	= 432,
	CA_WEAPON_33	= 433,
	CA_WEAPON_34	= 434,
	CA_WEAPON_35	= 435,
	CA_WEAPON_36	= 436,
	CA_WEAPON_37	= 437,
	CA_WEAPON_38	= 438,
	CA_WEAPON_39	= 439,
	/// <summary>
	/// A new CA_WEAPON_40 would take 440, so this end marker has to move up with it for the range
	/// to include the new entry.
	/// </summary>
	CA_WEAPON_END	= 440		// 装備モーション終了
}

public enum FACILITY_TYPE
{
	/// <summary>
	/// Only the first member has an explicit value; the rest follow as 1 to 5.
	/// </summary>
	FUEL_PLANT = 0 ,	// 燃料プラント
	LOVE_MACHINE,		// ラブラブマシン
	PARKING,			// 駐車場
	WAREHOUSE,			// 倉庫
	FACTORY,			// 工場
	GYM,				// ジム
	/// <summary>
	/// NUM is 6, the count of facility kinds above it, and it must stay last to keep that meaning.
	/// </summary>
	NUM,
};

public enum EPLCMD
{
	/// <summary>
	/// Values are explicit, 0 to 7 with no gaps, so each name keeps its number if lines are moved.
	/// </summary>
	EPLC_KILL			= 0,
	EPLC_NIGERU		= 1	,						// 逃げる
	EPLC_NORU 		= 2,						// 乗る--- 仮の部分__格納庫
	EPLC_NORU2 			= 3,						// 乗る--- 仮の部分
	EPLC_ORIRU		= 4,							// 降りる
	EPLC_ORIRU2		= 5,							// 降りる
	EPLC_ORIRU3		= 6,							// 降りる
	EPLC_ORIRU4		= 7,							// 降りる
}
