/// <summary>
/// Groups named integer constants, each one an id value. The values rise strictly from top to
/// bottom and none repeats. Because they are const, every value is copied into the code that reads
/// it at compile time, so renumbering one means rebuilding everything in the assembly that uses it.
/// The set is sparse, and a numeric suffix on a name does not always match its distance from the
/// unsuffixed entry.
/// </summary>
internal class BANI {
	/// <summary>
	/// The values are not dense: after 1 the next value is 36, and the largest is 1083, so they
	/// cannot double as positions in a short list.
	/// </summary>
	internal const int BANI_FLASH = 1;
	internal const int BANI_BEAM_SYOU = 36;
	internal const int BANI_BEAM_DAI = 38;
	/// <summary>
	/// The numbered entries _1 to _3 sit at 45, 46 and 47, and the next value, 48, continues the
	/// run under a different name.
	/// </summary>
	internal const int BANI_PLASMA_1 = 45;
	internal const int BANI_PLASMA_2 = 46;
	internal const int BANI_PLASMA_3 = 47;
	internal const int BANI_PRAZUMA_TOKUDAI = 48;
	internal const int BANI_KONRAN_GASS = 49;
	internal const int BANI_SAIMIN_GASS = 51;
	internal const int BANI_MAHI_GASS = 53;
	/// <summary>
	/// 81 to 86 form an unbroken run of six related names; 87 is taken by no constant before the
	/// pair at 88 and 89.
	/// </summary>
	internal const int BANI_KIJYU = 81;
	internal const int BANI_KIJYU_HADE = 82;
	internal const int BANI_KIJYU_HADE_E = 83;
	internal const int BANI_KIJYU_HADE2 = 84;
	internal const int BANI_KIJYURANSYA_HADE = 85;
	internal const int BANI_KIJYURANSYA_HADE2 = 86;
	internal const int BANI_JIGEN_DISPLASTER = 88;
	internal const int BANI_JIGEN_DISPLASTER2 = 89;
	internal const int BANI_TYOKUSETU_TOUSOU = 94;
	internal const int BANI_TYOKUSETU_TOUSOU2 = 95;
	internal const int BANI_HARI_KYUKETU = 98;
	internal const int BANI_TUIGEKI_SYOU = 109;
	internal const int BANI_TUIGEKI_DAI = 110;
	internal const int BANI_ATENIGE = 111;
	internal const int BANI_TOUSOU = 112;
	internal const int BANI_TOTUGEKI_JIBAKU = 113;
	internal const int BANI_TOTUGEKI_JIBAKU2 = 114;
	/// <summary>
	/// BAKU_1 to BAKU_3 take 115 to 117, directly after 113 and 114, so 109 through 117 is one
	/// unbroken block of nine values.
	/// </summary>
	internal const int BANI_BAKU_1 = 115;
	internal const int BANI_BAKU_2 = 116;
	internal const int BANI_BAKU_3 = 117;
	internal const int BANI_POCHI_DRILL = 123;
	internal const int BANI_PRISM_GUN = 126;
	internal const int BANI_SHOT_GUN_SYOU = 130;
	internal const int BANI_SHOT_GUN_DAI = 131;
	internal const int BANI_SMG_GRENADE = 132;
	internal const int BANI_SMG_GRENADE2 = 133;
	internal const int BANI_PI = 135;
	internal const int BANI_NAGENIKUI_ISHI = 150;
	internal const int BANI_MACHINGUN = 174;
	/// <summary>
	/// Four numbered entries run 192 to 195 with no gap, so suffix n here equals 191 + n, for
	/// example 3 gives 194.
	/// </summary>
	internal const int BANI_SPACE_CANON_1 = 192;
	internal const int BANI_SPACE_CANON_2 = 193;
	internal const int BANI_SPACE_CANON_3 = 194;
	internal const int BANI_SPACE_CANON_4 = 195;
	internal const int BANI_REITOU_GAS = 206;
	internal const int BANI_REITOU_GAS2 = 207;
	internal const int BANI_TAP = 209;
	internal const int BANI_TOMATO = 212;
	internal const int BANI_WDOOR_POD = 217;
	internal const int BANI_WDOOR_POD2 = 218;
	internal const int BANI_FAI_BRESS5 = 221;
	internal const int BANI_NPAM = 222;
	internal const int BANI_EKUSU = 225;
	internal const int BANI_SNBA = 227;
	internal const int BANI_IONO = 228;
	internal const int BANI_KYATA_KIMO = 231;
	internal const int BANI_ACE_FIRE = 233;
	internal const int BANI_URUTORA_ARM = 234;
	internal const int BANI_DENJI_NESSENHOU = 235;
	internal const int BANI_POCHI_SIRUDO = 244;
	internal const int BANI_GANKOU_BEAM = 257;
	/// <summary>
	/// 266, 267 and 268 form a consecutive three-step family, as do the BARUKAN entries at 287 to
	/// 289 further down.
	/// </summary>
	internal const int BANI_SYOU_BAKUHATU = 266;
	internal const int BANI_TYU_BAKUHATU = 267;
	internal const int BANI_DAI_BAKUHATU = 268;
	internal const int BANI_SEARCH_ONPA = 281;
	internal const int BANI_TANPOPO_BOMB = 284;
	internal const int BANI_BARUKAN_SYOU = 287;
	internal const int BANI_BARUKAN_TYU = 288;
	internal const int BANI_BARUKAN_DAI = 289;
	internal const int BANI_COPY = 310;
	internal const int BANI_YURUMERU = 319;
	internal const int BANI_MOTTOMO_KIKEN_SYURI = 321;
	internal const int BANI_KAITAI = 322;
	internal const int BANI_TAIFU = 326;
	internal const int BANI_NIKUKAI_GURAINDA = 332;
	internal const int BANI_SINDAFURI = 334;
	internal const int BANI_BAKUHATU_GEIJYUTU = 336;
	internal const int BANI_HOERU = 338;
	internal const int BANI_JYARERU = 339;
	internal const int BANI_TOSSIN_POCHI = 341;
	internal const int BANI_MORETU_KANGO = 342;
	internal const int BANI_KINKYUU_SYUJYUTU = 343;
	internal const int BANI_MANTAN_KANGO = 345;
	internal const int BANI_SENJYOU_AED = 346;
	internal const int BANI_ZENHOUKOU_BEAM = 348;
	internal const int BANI_GEIGEKI_BEAM_S = 349;
	internal const int BANI_GEIGEKI_SUIKOMI = 354;
	internal const int BANI_TYOKUSEN_TAIATARI = 359;
	/// <summary>
	/// No entry in this family has suffix 2: the unsuffixed name is 360, suffix 3 is 361 and suffix
	/// 4 is 362, so the suffix does not give the offset.
	/// </summary>
	internal const int BANI_KIGURUMI_GEIJYUTU = 360;
	internal const int BANI_KIGURUMI_GEIJYUTU3 = 361;
	internal const int BANI_KIGURUMI_GEIJYUTU4 = 362;
	internal const int BANI_TUIGEKI_BLADE = 363;
	internal const int BANI_GEIGEKI_KIJYU = 366;
	internal const int BANI_GEIGEKI_DENGEKI = 367;
	internal const int BANI_TAIL_INOTI = 369;
	internal const int BANI_TORI_FUN = 370;
	internal const int BANI_TAKAKU_TOBU = 371;
	internal const int BANI_SYASI_TAIATARI = 372;
	internal const int BANI_ZENHOUKOU_DENGEKI = 373;
	internal const int BANI_FIRE_BALL = 379;
	/// <summary>
	/// The numbered entries 40 to 42 map to 381 to 383, that is 341 plus the suffix, and the last
	/// member of the run is 384.
	/// </summary>
	internal const int BANI_HENSIN_40 = 381;
	internal const int BANI_HENSIN_41 = 382;
	internal const int BANI_HENSIN_42 = 383;
	internal const int BANI_HENSIN_SAISEI = 384;
	/// <summary>
	/// 406 to 410 are one consecutive run of five names, shared by the KODOMO_NAGE family and two
	/// other names.
	/// </summary>
	internal const int BANI_KODOMO_NAGE = 406;
	internal const int BANI_KODOMO_NAGE2 = 407;
	internal const int BANI_KODOMO_NAGE3 = 408;
	internal const int BANI_HARITUKI = 409;
	internal const int BANI_KINPUN_GEIJYUTU = 410;
	internal const int BANI_TAKENOKO = 413;
	internal const int BANI_ATENIGE_BAZOOKA = 414;
	internal const int BANI_RAILGUN = 424;
	internal const int BANI_THUNDER_DRILL = 425;
	internal const int BANI_TUKANDE_NAGERU = 426;
	internal const int BANI_PRAZUMA_TYU_SEN = 430;
	internal const int BANI_KAIFUKU_BAKUHATU = 431;
	internal const int BANI_TAMAKOME_SYOUMETU = 432;
	internal const int BANI_PARUSU = 433;
	internal const int BANI_DENKI_DAKITUKI = 435;
	internal const int BANI_HM_CAT = 444;
	internal const int BANI_OROCHI = 445;
	internal const int BANI_IPPATU = 447;
	internal const int BANI_STRO = 448;
	internal const int BANI_XT = 449;
	internal const int BANI_HOKUTO = 466;
	internal const int BANI_DRILL_TAIATARI = 482;
	internal const int BANI_SIPPO = 485;
	internal const int BANI_CYOU_RP = 492;
	/// <summary>
	/// Suffix 2 here is 515 while the unsuffixed name is 426, so paired names are not always
	/// adjacent. The same holds for SAIMIN_GASS at 51 against its suffixed forms at 1056 and 1057.
	/// </summary>
	internal const int BANI_TUKANDE_NAGERU2 = 515;
	internal const int BANI_NIJIIRO = 519;
	internal const int BANI_HAKUTURU = 533;
	internal const int BANI_SINKUU = 539;
	internal const int BANI_TUCHIGUMO = 540;
	internal const int BANI_UIRI = 541;
	internal const int BANI_ATS = 550;
	internal const int BANI_ATENIGE_KING = 568;
	internal const int BANI_WANIDOKU = 582;
	internal const int BANI_NOMIKOMU = 587;
	internal const int BANI_ISOGIN_JUMP = 589;
	internal const int BANI_ATENIGE_SI = 611;
	internal const int BANI_AHO_TAIKAN = 635;
	internal const int BANI_DENGEKI_BEAM = 648;
	internal const int BANI_SCAN = 655;
	internal const int BANI_TORIKOMI = 657;
	internal const int BANI_SUIKOMU = 659;
	internal const int BANI_AB_BEAM = 727;
	internal const int BANI_LOLIPOP = 747;
	internal const int BANI_LOOP_MOT = 754;
	internal const int BANI_GSM = 759;
	internal const int BANI_KUROMOGURA_SIBOU = 829;
	internal const int BANI_BERUI_HEN = 846;
	internal const int BANI_USI_TAIATARI = 926;
	internal const int BANI_SAIMIN_GASS2 = 1056;
	internal const int BANI_SAIMIN_GASS3 = 1057;
	/// <summary>
	/// These three use the prefix BAN_ rather than BANI_, and their values 1067, 1068 and 1070 skip
	/// 1069, which no constant here takes.
	/// </summary>
	internal const int BAN_CHO_TAIHO01 = 1067;
	internal const int BAN_CHO_TAIHO02 = 1068;
	internal const int BAN_CHO_TAIHO03 = 1070;
	internal const int BANI_RD = 1071;
	internal const int BANI_SP_2KAI = 1074;
	/// <summary>
	/// 1083 is the largest value in the class.
	/// </summary>
	internal const int BANI_BS_LASER = 1083;
}
