/*******************************************************
 **                                                   **
 **                                                   **
 ** System Messages                                   **
 **                                                   **
 **                                                   **
 *******************************************************/






/*
      This file has been automatically generated.
*/

internal class sysmsg_message_define
{
  /*---------------------------------------------- */
  /* GEKIHA:撤退不可ミッションを失敗したとき      */
  /*---------------------------------------------- */
  public const int SM_BUKIDAME          = 2;

  /*---------------------------------------------- */
  /* GEKIHA:"撤退モードを装備しないと～"と表示する */
  /*---------------------------------------------- */
  public const int SM_TODOKANAI         = 4;

  /*---------------------------------------------- */
  /* 電源不足でユニットの機能が使用できないとき    */
  /*---------------------------------------------- */
  public const int SM_DOLL_OFF          = 5;
  /// <summary>
  /// Pairs with SM_DOLL_OFF at 5 under the same heading. Every value in the class rises in
  /// declaration order, from 2 up to 813, so no two constants share a number. A new entry keeps
  /// that only if it takes a number no other constant uses, such as 3 or anything above 813. Being
  /// C# const values, they are copied into each referencing assembly at compile time, so
  /// renumbering one needs those assemblies rebuilt too.
  /// </summary>
  public const int SM_DOLL_LACK         = 6;

  /*---------------------------------------------- */
  /* アイテムを使用しても効果がないときに表示      */
  /*---------------------------------------------- */
  public const int SM_ITEM_NOT_EFFECT   = 7; /* ITM_SMS_ERROR_7 */

  /*---------------------------------------------- */
  /* GEKIHA:撤退条件                               */
  /*---------------------------------------------- */
  public const int SM_GEKIHA_MSG1       = 10;
  /// <summary>
  /// SM_GEKIHA_MSG1 to MSG5 take 10 to 14 with no gaps, so within this run MSGn equals
  /// SM_GEKIHA_MSG1 plus n minus 1. For example, MSG4 is 10 + 3 = 13.
  /// </summary>
  public const int SM_GEKIHA_MSG2       = 11;
  public const int SM_GEKIHA_MSG3       = 12;
  public const int SM_GEKIHA_MSG4       = 13;
  /// <summary>
  /// Ends the run at 14. The next value in the class is 69, so an offset of 5 or more from
  /// SM_GEKIHA_MSG1 gives a number (15 and up) that no constant here defines.
  /// </summary>
  public const int SM_GEKIHA_MSG5       = 14;

  /*---------------------------------------------- */
  /* 攻撃を食らったとき                            */
  /*---------------------------------------------- */
  public const int SM_KOUGEKIDAME       = 69;

  /*---------------------------------------------- */
  /* エンジン不調で走れないとき                    */
  /*---------------------------------------------- */
  public const int SM_INUNAI            = 76;

  /*---------------------------------------------- */
  /* 生体タンクのレベルが上がったとき「アップ」    */
  /*---------------------------------------------- */
  public const int SYS_MSG_BIO_TANK_LVUP = 98;

  /*---------------------------------------------- */
  /* モンスターオーソリティボーナス受領時のメッセージ */
  /*---------------------------------------------- */
  public const int SYS_MSG_BTL_MONS_OSOU_SP = 116;

  /*---------------------------------------------- */
  /* BTLIN: 挟まれた                               */
  /*---------------------------------------------- */
  public const int SYS_BTLIN_HASAMIUCHI = 117;

  /*---------------------------------------------- */
  /* BTLIN: BACKATTACK                             */
  /*---------------------------------------------- */
  public const int SYS_BTLIN_BACKATTACK = 118;

  /*---------------------------------------------- */
  /* KIGAN: 器官破壊                               */
  /*---------------------------------------------- */
  public const int SYS_KIGAN_HAKAI      = 119;

  /*---------------------------------------------- */
  /* アビリティー取得時のメッセージ                */
  /*---------------------------------------------- */
  public const int SYS_MSG_ABP_GET      = 121;

  /*---------------------------------------------- */
  /* 敵から逃げるとき                              */
  /*---------------------------------------------- */
  public const int SYS_BTL_NIGE_MSG0    = 136;

  /*---------------------------------------------- */
  /* シエル 特技（人から奪えない）                 */
  /*---------------------------------------------- */
  public const int SM_TOKUGINAI         = 140;

  /*---------------------------------------------- */
  /* シエル 道具（人から奪えない）                 */
  /*---------------------------------------------- */
  public const int SM_DOUGUNAI          = 141;

  /*---------------------------------------------- */
  /* シエル クルマ（人から奪えない）               */
  /*---------------------------------------------- */
  public const int SM_KURUMANAI         = 142;

  /*---------------------------------------------- */
  /* シエル 武器（人から奪えない）                 */
  /*---------------------------------------------- */
  public const int SM_BUKINAI           = 143;

  /*----------------------------------------------*/
  /* 戦闘を見つからずにやり過ごそうとするとき      */
  /*----------------------------------------------*/
  public const int SYS_BTL_TAOSENAI_MSG = 144;

  /*---------------------------------------------- */
  /* 敵から逃げるとき2                             */
  /*---------------------------------------------- */
  public const int SYS_BTL_NIGE_MSG1    = 145;
  /// <summary>
  /// SYS_BTL_NIGE_MSG1 to MSG3 run 145 to 147, but SYS_BTL_NIGE_MSG0 is 136. Offsets must be taken
  /// from MSG1, not MSG0: MSG0 + 1 is 137, which no constant uses, while MSG1 + 1 is 146, this
  /// entry.
  /// </summary>
  public const int SYS_BTL_NIGE_MSG2    = 146;
  /// <summary>
  /// The last NIGE number is 147. Nothing here uses 148, and the next entry, SM_KIT, is 149.
  /// </summary>
  public const int SYS_BTL_NIGE_MSG3    = 147;

  /*---------------------------------------------- */
  /* メンテ可能からにメンテキットが装備された時    */
  /*---------------------------------------------- */
  public const int SM_KIT               = 149;

  /*---------------------------------------------- */
  /* バイク２が装備された時                        */
  /*---------------------------------------------- */
  public const int SM_BIKE              = 150;

  /*---------------------------------------------- */
  /* 武器装備編集不可状態で武器を装備した時        */
  /*---------------------------------------------- */
  public const int SM_KEN               = 151;

  /*---------------------------------------------- */
  /* スキルのレベルが足りないときにスキルを装備    */
  /* しようとしたとき                              */
  /*---------------------------------------------- */
  public const int SM_SKIL_LVUP_NOT     = 152;

  /*---------------------------------------------- */
  /* ユニットが壊れているときに表示する            */
  /*---------------------------------------------- */
  public const int SM_KURUMADAME        = 156;

  /*---------------------------------------------- */
  /* クルマ             （人から奪えない）         */
  /*---------------------------------------------- */
  public const int SM_KURUMA            = 157;

  /*---------------------------------------------- */
  /* スキル DOUGU       （人から奪えない）         */
  /*---------------------------------------------- */
  public const int SM_SKILDOUGU         = 158;

  /*---------------------------------------------- */
  /* スキル TILE        （人から奪えない）         */
  /*---------------------------------------------- */
  public const int SM_SKILTILE          = 159;

  /*---------------------------------------------- */
  /* ギルドのランクアップの時                      */
  /*---------------------------------------------- */
  public const int SM_KUNSHO_MSG1       = 160;
  /// <summary>
  /// SM_KUNSHO_MSG1 to MSG6 take 160 to 165 in a row, so for n from 1 to 6, MSGn equals 159 + n.
  /// For example, MSG3 is 162.
  /// </summary>
  public const int SM_KUNSHO_MSG2       = 161;
  public const int SM_KUNSHO_MSG3       = 162;
  public const int SM_KUNSHO_MSG4       = 163;
  public const int SM_KUNSHO_MSG5       = 164;
  public const int SM_KUNSHO_MSG6       = 165;
  /// <summary>
  /// MSG8 takes 166, the number straight after MSG6, so here the suffix does not follow value
  /// order. SM_KUNSHO_MSG1 + 6 gives 166, which is MSG8, not MSG7.
  /// </summary>
  public const int SM_KUNSHO_MSG8       = 166;
  /// <summary>
  /// MSG7 is 171. Nothing here uses 167 to 170, so the KUNSHO numbers are not one block, and code
  /// that walks from MSG1 up to MSG8 by adding 1 reaches MSG8 but never MSG7.
  /// </summary>
  public const int SM_KUNSHO_MSG7       = 171;

  /*---------------------------------------------- */
  /* バトル前の会話のあと 散1(だけど行きます)      */
  /*---------------------------------------------- */
  public const int SYS_SORUO_SANSEN1    = 246;
  /// <summary>
  /// From here to SYS_EV_KETTO, entries have no headings of their own, and the heading above
  /// applies only to the first of them. Their values run from 246 to 274 with no gaps.
  /// </summary>
  public const int SYS_SORUO_SANSEN2    = 247;
  /// <summary>
  /// The RESUKO pair takes 248 and 249, mirroring the SORUO pair at 246 and 247. Each name's 2
  /// variant is its 1 variant plus one.
  /// </summary>
  public const int SYS_RESUKO_SANSEN1   = 248;
  public const int SYS_RESUKO_SANSEN2   = 249;
  /// <summary>
  /// Numbered 250. SYS_EVENT_MSG1 to MSG6 sit far from here, at 314 to 319.
  /// </summary>
  public const int SYS_EVENT_TAMAGON    = 250;
  /// <summary>
  /// SYS_KARIN_HELP is 251, but SYS_KARIN_HELP2 and HELP3 are 260 and 261. HELP + 1 is 252, which
  /// is SYS_SANSEN_MSG1, not HELP2.
  /// </summary>
  public const int SYS_KARIN_HELP       = 251;
  /// <summary>
  /// SYS_SANSEN_MSG1 and MSG2 are 252 and 253. The NPC variants follow at 254 to 256.
  /// </summary>
  public const int SYS_SANSEN_MSG1      = 252;
  public const int SYS_SANSEN_MSG2      = 253;
  /// <summary>
  /// The NPC SANSEN run covers MSG1 to MSG3 at 254 to 256. The fourth NPC SANSEN constant,
  /// SYS_NPC_SANSEN_MSG3b, is further on at 270.
  /// </summary>
  public const int SYS_NPC_SANSEN_MSG1  = 254;
  public const int SYS_NPC_SANSEN_MSG2  = 255;
  public const int SYS_NPC_SANSEN_MSG3  = 256;
  public const int SYS_HACHI_NUGEN      = 257;
  public const int SYS_NINJIN_BTL_IN    = 258;
  public const int SYS_KABE_HAKAI       = 259;
  /// <summary>
  /// HELP2 and HELP3 sit next to each other at 260 and 261, so HELP3 is HELP2 + 1, but neither is
  /// next to SYS_KARIN_HELP at 251.
  /// </summary>
  public const int SYS_KARIN_HELP2      = 260;
  public const int SYS_KARIN_HELP3      = 261;
  public const int SYS_BIGSWORD_BTL     = 262;
  /// <summary>
  /// SYS_EV_RUBI1 to RUBI6 fill 263 to 268, so RUBIn equals 262 + n. For example, RUBI4 is 266.
  /// </summary>
  public const int SYS_EV_RUBI1         = 263;
  public const int SYS_EV_RUBI2         = 264;
  public const int SYS_EV_RUBI3         = 265;
  public const int SYS_EV_RUBI4         = 266;
  public const int SYS_EV_RUBI5         = 267;
  public const int SYS_EV_RUBI6         = 268;
  /// <summary>
  /// SYS_EV_EARUSAN is 269. Adding 1 gives 270, which is SYS_NPC_SANSEN_MSG3b, not SYS_EV_EARUSAN1
  /// (271).
  /// </summary>
  public const int SYS_EV_EARUSAN       = 269;
  /// <summary>
  /// Placed between the EARUSAN entries. It takes 270 even though its sibling SYS_NPC_SANSEN_MSG3
  /// is 256.
  /// </summary>
  public const int SYS_NPC_SANSEN_MSG3b = 270;
  /// <summary>
  /// SYS_EV_EARUSAN1 to EARUSAN3 take 271 to 273 in a row, so EARUSANn equals 270 + n for n from 1
  /// to 3.
  /// </summary>
  public const int SYS_EV_EARUSAN1      = 271;
  public const int SYS_EV_EARUSAN2      = 272;
  public const int SYS_EV_EARUSAN3      = 273;
  /// <summary>
  /// Ends the unbroken run of 29 numbers from 246 to 274. The next constant is SM_TAMANAI at 280.
  /// </summary>
  public const int SYS_EV_KETTO         = 274;

  /*---------------------------------------------- */
  /* 珠が足りない（回復時）                        */
  /*---------------------------------------------- */
  public const int SM_TAMANAI           = 280;

  /*---------------------------------------------- */
  /* 戦闘不能（回復時）                            */
  /*---------------------------------------------- */
  public const int SM_TAIHA             = 281;

  /*---------------------------------------------- */
  /* 散乱戦闘                                      */
  /*---------------------------------------------- */
  public const int SYS_MSG_NPC_VS_NPC_1 = 294;

  /*---------------------------------------------- */
  /* ユニットが壊れている＋「道具と合成／強化」    */
  /*---------------------------------------------- */
  public const int SM_KURUMA_DOUGU      = 300;
  /// <summary>
  /// These follow SM_KURUMA_DOUGU (300) with no heading of their own, so the heading above
  /// describes only the entry at 300. The PANDA entries take 311 to 313.
  /// </summary>
  public const int SYS_EV_PANDA1        = 311;
  public const int SYS_EV_PANDA2        = 312;
  public const int SYS_EV_PANDA3        = 313;
  /// <summary>
  /// SYS_EVENT_MSG1 to MSG6 are 314 to 319, so MSGn equals 313 + n. For example, MSG5 is 318.
  /// </summary>
  public const int SYS_EVENT_MSG1       = 314;
  public const int SYS_EVENT_MSG2       = 315;
  public const int SYS_EVENT_MSG3       = 316;
  public const int SYS_EVENT_MSG4       = 317;
  public const int SYS_EVENT_MSG5       = 318;
  public const int SYS_EVENT_MSG6       = 319;
  /// <summary>
  /// SYS_OTORIYOSE_MSG and MSG2 are 324 and 325. The SM_SK_OTORIYOSE01 to 04 entries are a separate
  /// set at 713 to 716.
  /// </summary>
  public const int SYS_OTORIYOSE_MSG    = 324;
  public const int SYS_OTORIYOSE_MSG2   = 325;

  /*---------------------------------------------- */
  /* 焼き鳥レーダー                                */
  /*---------------------------------------------- */
  public const int SM_YAKITORI_RADAR_ON = 348;
  /// <summary>
  /// OFF is ON + 1, giving 349 against 348.
  /// </summary>
  public const int SM_YAKITORI_RADAR_OFF = 349;

  /*---------------------------------------------- */
  /* BTLIN: 戦闘開始(人間)                         */
  /*---------------------------------------------- */
  public const int SYS_NINGEN_BTL_IN    = 423;

  /*---------------------------------------------- */
  /* BTLIN: 戦闘開始(ならずもの)                   */
  /*---------------------------------------------- */
  public const int SYS_NARAZUMONO_BTL_IN = 444;

  /*---------------------------------------------- */
  /* GEKIHA:撤退条件(ならずもの)                   */
  /*---------------------------------------------- */
  public const int SYS_NARAZUMONO_GEKIHA = 445;

  /*---------------------------------------------- */
  /* BTL_NIGE:戦闘から逃げる(ロリババア)           */
  /*---------------------------------------------- */
  public const int SYS_RORI_BTL_NIGE    = 446;

  /*---------------------------------------------- */
  /* GEKIHA:撤退条件(ロリババア)                   */
  /*---------------------------------------------- */
  public const int SYS_RORI_BTL_GEKIHA  = 447;

  /*---------------------------------------------- */
  /* BTLIN: 戦闘開始(ロリババア)                   */
  /*---------------------------------------------- */
  public const int SYS_RORI_BTL_IN2     = 448;

  /*---------------------------------------------- */
  /* BTLIN: 戦闘開始(ロリババア逃げる前)           */
  /*---------------------------------------------- */
  public const int SYS_RORI_BTL_IN      = 449;

  /*---------------------------------------------- */
  /* BTLIN: 戦闘開始(スワン)                       */
  /*---------------------------------------------- */
  public const int SYS_SWAN_BTL_IN      = 450;

  /*---------------------------------------------- */
  /* GEKIHA:撤退条件(スワン)                       */
  /*---------------------------------------------- */
  public const int SYS_SWAN_GEKIHA      = 451;

  /*---------------------------------------------- */
  /* GEKIHA: ボス+ラス                             */
  /*---------------------------------------------- */
  public const int SYS_LASBOSS_GEKIHA   = 452;

  /*---------------------------------------------- */
  /* GEKIHA: マルデ                                */
  /*---------------------------------------------- */
  public const int SYS_MARUDE_GEKIHA2   = 454;

  /*---------------------------------------------- */
  /* BTLIN: マルデ                                 */
  /*---------------------------------------------- */
  public const int SYS_MARUDE_BTL_IN2   = 455;

  /*---------------------------------------------- */
  /* BTLIN: ジンギ                                 */
  /*---------------------------------------------- */
  public const int SYS_JINGI_BTL_IN     = 456;

  /*---------------------------------------------- */
  /* GEKIHA: ジンギ                                */
  /*---------------------------------------------- */
  public const int SYS_JINGI_GEKIHA     = 457;

  /*---------------------------------------------- */
  /* GEKIHA: 人間                                  */
  /*---------------------------------------------- */
  public const int SYS_NINGEN_GEKIHA    = 458;

  /*---------------------------------------------- */
  /* BTLIN: マルデ                                 */
  /*---------------------------------------------- */
  public const int SYS_MARUDE_BTL_IN    = 459;

  /*---------------------------------------------- */
  /* GEKIHA: マルデ                                */
  /*---------------------------------------------- */
  public const int SYS_MARUDE_GEKIHA    = 460;

  /*---------------------------------------------- */
  /* バイオメモリが動かないRCコネクタが無い        */
  /*---------------------------------------------- */
  public const int SM_BMEM_ERROR01      = 462;

  /*---------------------------------------------- */
  /* バイオメモリが保存できない                    */
  /*---------------------------------------------- */
  public const int SM_BMEM_ERROR02      = 463;
  /// <summary>
  /// SM_BMEM_ERROR03 to 06 carry on from ERROR01 (462) and ERROR02 (463) up to 467, so ERRORn
  /// equals 461 + n for n from 1 to 6. Nothing here uses 461.
  /// </summary>
  public const int SM_BMEM_ERROR03      = 464;
  public const int SM_BMEM_ERROR04      = 465;
  public const int SM_BMEM_ERROR05      = 466;
  public const int SM_BMEM_ERROR06      = 467;
  /// <summary>
  /// The two CAMERA_SETUMEI numbers are 468 and 469. SM_CAMERA_TOUROKU (471) and SM_TK_CAMERA (672)
  /// are separate entries.
  /// </summary>
  public const int SM_CAMERA_SETUMEI    = 468;
  public const int SM_CAMERA_SETUMEI2   = 469;
  /// <summary>
  /// At 470, this sits between the CAMERA_SETUMEI pair and SM_CAMERA_TOUROKU.
  /// </summary>
  public const int SM_BOUENKYO_SETUMEI  = 470;

  /*---------------------------------------------- */
  /* カメラとトレジャーdata登録                    */
  /*---------------------------------------------- */
  public const int SM_CAMERA_TOUROKU    = 471;
  /// <summary>
  /// From SM_CAMERA_TOUROKU at 471 up to SM_QUEST_CLEAR_04 at 520, every number in the range is
  /// used exactly once.
  /// </summary>
  public const int SM_ITEM_GET1         = 472;
  /// <summary>
  /// A lowercase b suffix takes the next integer rather than a separate range. SM_ITEM_GET1b is
  /// SM_ITEM_GET1 + 1, that is 473.
  /// </summary>
  public const int SM_ITEM_GET1b        = 473;
  /// <summary>
  /// TANK_ITEMGET1 is 474 and 1b is 475. After that, 2 to 6 take 476 to 480, so for n from 2 to 6
  /// the value is 474 + n. For example, ITEMGET6 is 480.
  /// </summary>
  public const int SM_TANK_ITEMGET1     = 474;
  public const int SM_TANK_ITEMGET1b    = 475;
  public const int SM_TANK_ITEMGET2     = 476;
  public const int SM_TANK_ITEMGET3     = 477;
  public const int SM_TANK_ITEMGET4     = 478;
  public const int SM_TANK_ITEMGET5     = 479;
  public const int SM_TANK_ITEMGET6     = 480;
  /// <summary>
  /// The unsuffixed SM_TANK_SUTERU is 481, and SUTERU2 to SUTERU8 follow at 482 to 488. For n from
  /// 2 to 8 the value is 480 + n, so SUTERU5 is 485.
  /// </summary>
  public const int SM_TANK_SUTERU       = 481;
  public const int SM_TANK_SUTERU2      = 482;
  public const int SM_TANK_SUTERU3      = 483;
  public const int SM_TANK_SUTERU4      = 484;
  public const int SM_TANK_SUTERU5      = 485;
  public const int SM_TANK_SUTERU6      = 486;
  public const int SM_TANK_SUTERU7      = 487;
  public const int SM_TANK_SUTERU8      = 488;
  public const int SM_ITEM_NAKUNATTA    = 489;
  /// <summary>
  /// The letter suffixes a to d follow value order at 490 to 493. Letter a is 490 and d is 490 + 3.
  /// </summary>
  public const int SM_HITO_ITEMGET1a    = 490;
  public const int SM_HITO_ITEMGET1b    = 491;
  public const int SM_HITO_ITEMGET1c    = 492;
  public const int SM_HITO_ITEMGET1d    = 493;
  /// <summary>
  /// The IREKAE group covers 494 to 502. SM_IREKAE_RENTAL (501) sits between HITO2 (500) and HITO3
  /// (502), so HITO3 is not HITO2 + 1.
  /// </summary>
  public const int SM_IREKAE_TANK1      = 494;
  public const int SM_IREKAE_TANK2      = 495;
  public const int SM_IREKAE_TANK2b     = 496;
  public const int SM_IREKAE_TANK3      = 497;
  public const int SM_IREKAE_TANK3b     = 498;
  public const int SM_IREKAE_HITO1      = 499;
  public const int SM_IREKAE_HITO2      = 500;
  public const int SM_IREKAE_RENTAL     = 501;
  public const int SM_IREKAE_HITO3      = 502;
  /// <summary>
  /// SM_NIMOTU_FULL (503) and SM_ITEM_FULL (515) are separate numbers.
  /// </summary>
  public const int SM_NIMOTU_FULL       = 503;
  public const int SM_KOTEIBUKI         = 504;
  public const int SM_SASYA_CUNIT       = 505;
  public const int SM_CANNOT_EQUIP      = 506;
  public const int SM_TK_NOT            = 507;
  public const int SM_TK_GAID           = 508;
  public const int SM_OBJ_POWEROFF      = 509;
  public const int SM_OBJ_BROKEN        = 510;
  public const int SM_MONEY_GET         = 511;
  public const int SM_MONEY_GET2        = 512;
  public const int SM_JIHANKI_FAIL1     = 513;
  public const int SM_JIHANKI_FAIL2     = 514;
  public const int SM_ITEM_FULL         = 515;
  /// <summary>
  /// SM_QUEST_START is 516 and CLEAR is 517. CLEAR_02 to _04 take 518 to 520.
  /// </summary>
  public const int SM_QUEST_START       = 516;
  public const int SM_QUEST_CLEAR       = 517;
  public const int SM_QUEST_CLEAR_02    = 518;
  public const int SM_QUEST_CLEAR_03    = 519;
  public const int SM_QUEST_CLEAR_04    = 520;
  /// <summary>
  /// SM_QUEST_CLEAR_05 is 522 while _04 is 520. Nothing here uses 521, so CLEAR_04 + 1 matches no
  /// constant.
  /// </summary>
  public const int SM_QUEST_CLEAR_05    = 522;
  public const int SM_TK_SYS_MSG01      = 523;
  /// <summary>
  /// SM_TK_KEY01 to 03 take 524 to 526, so KEYn equals 523 + n.
  /// </summary>
  public const int SM_TK_KEY01          = 524;
  public const int SM_TK_KEY02          = 525;
  public const int SM_TK_KEY03          = 526;
  public const int SM_TK_SAIFU_MSG01    = 527;
  public const int SM_TK_SAIFU_MSG02    = 528;
  public const int SM_RANDOM_SEARCH     = 529;
  public const int SM_RANDOM_SEARCH2    = 530;
  public const int SM_TBOX_EMPTY        = 531;
  public const int SM_BENRI_EMPTY       = 532;
  public const int SM_BENRI_TOUROKU01   = 533;
  public const int SM_BENRI_TOUROKU02   = 534;
  /// <summary>
  /// SM_NORIORI_KENIN is 535 and NORIORI_NOT is 536. ERR1 to ERR6 take 537 to 542, so ERRn equals
  /// 536 + n. For example, ERR4 is 540.
  /// </summary>
  public const int SM_NORIORI_KENIN     = 535;
  public const int SM_NORIORI_NOT       = 536;
  public const int SM_NORIORI_ERR1      = 537;
  public const int SM_NORIORI_ERR2      = 538;
  public const int SM_NORIORI_ERR3      = 539;
  public const int SM_NORIORI_ERR4      = 540;
  public const int SM_NORIORI_ERR5      = 541;
  public const int SM_NORIORI_ERR6      = 542;
  /// <summary>
  /// The JISO entries run from 543 to 549. Within them, CUNIT, CUNIT2, ENGINE and ENGINE2 are 544
  /// to 547.
  /// </summary>
  public const int SM_JISO_SYASI        = 543;
  public const int SM_JISO_CUNIT        = 544;
  public const int SM_JISO_CUNIT2       = 545;
  public const int SM_JISO_ENGINE       = 546;
  public const int SM_JISO_ENGINE2      = 547;
  public const int SM_JISO_WEIGHT_OVER  = 548;
  public const int SM_JISO_SP_OVER      = 549;
  /// <summary>
  /// The HAZUSU pair, 550 and 551, uses the CUNIT then ENGINE order also seen in the JISO entries.
  /// </summary>
  public const int SM_HAZUSU_CUNIT      = 550;
  public const int SM_HAZUSU_ENGINE     = 551;
  public const int SM_RENTAL_ERR01      = 552;
  /// <summary>
  /// The TILE messages fill 553 to 559. HARU takes 01 and 02, and HAGASU takes 01 to 05 (555 to
  /// 559).
  /// </summary>
  public const int SM_TILE_HARU_MSG01   = 553;
  public const int SM_TILE_HARU_MSG02   = 554;
  public const int SM_TILE_HAGASU_MSG01 = 555;
  public const int SM_TILE_HAGASU_MSG02 = 556;
  public const int SM_TILE_HAGASU_MSG03 = 557;
  public const int SM_TILE_HAGASU_MSG04 = 558;
  public const int SM_TILE_HAGASU_MSG05 = 559;
  public const int SM_BENRI_MOTTENAI    = 560;
  public const int SM_ITEM_TUKAU        = 561;
  /// <summary>
  /// The HP_KAIHUKU entries are not adjacent: SINDERU and NO_EFFECT are 562 and 563, while plain
  /// KAIHUKU and MANTAN are 565 and 566, with SM_NO_ITEM at 564 between them.
  /// </summary>
  public const int SM_HP_KAIHUKU_SINDERU = 562;
  public const int SM_HP_KAIHUKU_NO_EFFECT = 563;
  public const int SM_NO_ITEM           = 564;
  public const int SM_HP_KAIHUKU        = 565;
  public const int SM_HP_KAIHUKU_MANTAN = 566;
  public const int SM_TANK_ITEM_TUKAU   = 567;
  public const int SM_TANK_ITEM_SP_FULL = 568;
  public const int SM_TANK_ITEM_SP_HATTA = 569;
  public const int SM_ITEM_KAIHUKU_SINI = 570;
  public const int SM_ITEM_KAIHUKU_MAHI = 571;
  public const int SM_ITEM_KAIHUKU_SAN  = 572;
  /// <summary>
  /// The WANWAN entries take 573 to 581. Here 01 is 573, 02a to 02f are 574 to 579, and 03a and 03b
  /// are 580 and 581.
  /// </summary>
  public const int SM_TK_WANWAN_01      = 573;
  public const int SM_TK_WANWAN_02a     = 574;
  public const int SM_TK_WANWAN_02b     = 575;
  public const int SM_TK_WANWAN_02c     = 576;
  public const int SM_TK_WANWAN_02d     = 577;
  public const int SM_TK_WANWAN_02e     = 578;
  public const int SM_TK_WANWAN_02f     = 579;
  public const int SM_TK_WANWAN_03a     = 580;
  public const int SM_TK_WANWAN_03b     = 581;
  public const int SM_NEED_TANK         = 582;
  public const int SM_TK_SYUURI         = 583;
  public const int SM_TK_FUKUBUKURO_01  = 584;
  public const int SM_TK_FUKUBUKURO_02  = 585;
  /// <summary>
  /// The OTOKO UP, DOWN and NONE entries are consecutive at 586 to 588.
  /// </summary>
  public const int SM_TK_OTOKOUP        = 586;
  public const int SM_TK_OTOKODOWN      = 587;
  public const int SM_TK_OTOKONONE      = 588;
  public const int SM_TK_BAD_TARGET     = 589;
  public const int SM_TK_IREZUMI        = 590;
  public const int SM_TK_BIHADA         = 591;
  public const int SM_TK_MAYUGE         = 592;
  public const int SM_TK_HIGE           = 593;
  public const int SM_TK_MACYO          = 594;
  public const int SM_TK_KUCHIBENI      = 595;
  public const int SM_TK_HOHOBENI       = 596;
  /// <summary>
  /// SM_TK_SAIKORO ends a run at 597. Nothing here uses 598.
  /// </summary>
  public const int SM_TK_SAIKORO        = 597;
  /// <summary>
  /// SM_TK_MSG1, 2, 4, 19, 24 and 33 take the consecutive values 599 to 604, so the suffix is not
  /// an offset. MSG19 is 602, not 599 + 18.
  /// </summary>
  public const int SM_TK_MSG1           = 599;
  public const int SM_TK_MSG2           = 600;
  public const int SM_TK_MSG4           = 601;
  public const int SM_TK_MSG19          = 602;
  public const int SM_TK_MSG24          = 603;
  public const int SM_TK_MSG33          = 604;
  public const int SM_TK_RD_MSG1        = 605;
  public const int SM_TK_RD_MSG2        = 606;
  /// <summary>
  /// In the RD group, the yes and no variants of MSG2 take 607 and 608, the two numbers right after
  /// MSG2 (606). MSG4 follows at 609.
  /// </summary>
  public const int SM_TK_RD_MSG2_yes    = 607;
  public const int SM_TK_RD_MSG2_no     = 608;
  public const int SM_TK_RD_MSG4        = 609;
  public const int SM_TK_RD_MSG5        = 610;
  /// <summary>
  /// SM_TK_SPRAY_01 to 06 are 611 to 616, but SPRAY_07 is 813. SPRAY_01 + 6 is 617, which is
  /// SM_TK_STEKER_01.
  /// </summary>
  public const int SM_TK_SPRAY_01       = 611;
  public const int SM_TK_SPRAY_02       = 612;
  public const int SM_TK_SPRAY_03       = 613;
  public const int SM_TK_SPRAY_04       = 614;
  public const int SM_TK_SPRAY_05       = 615;
  public const int SM_TK_SPRAY_06       = 616;
  public const int SM_TK_STEKER_01      = 617;
  public const int SM_TK_STEKER_02      = 618;
  public const int SM_TK_STEKER_03      = 619;
  public const int SM_TK_STEKER_04      = 620;
  /// <summary>
  /// Uses the SYS_ prefix but is numbered 621, inside the SM_ run. The prefix does not mark a
  /// separate number range.
  /// </summary>
  public const int SYS_TK_RENTAL_ERROR  = 621;
  /// <summary>
  /// The DOGSYS entries take 622 to 628 in a row.
  /// </summary>
  public const int SM_DOGSYS_01         = 622;
  public const int SM_DOGSYS_02         = 623;
  public const int SM_DOGSYS_NOCAR      = 624;
  public const int SM_DOGSYS_DUN_01     = 625;
  public const int SM_DOGSYS_DUN_02     = 626;
  public const int SM_DOGSYS_CANCEL     = 627;
  public const int SM_DOGSYS_DISABLE    = 628;
  /// <summary>
  /// Among the AS, MEISAI, CHINDON and HORN entries, each _OFF is its _ON + 1: 629/630, 631/632,
  /// 633/634 and 639/640. SOUSHOKU1_ON and SOUSHOKU2_ON (641, 642) share the one SOUSHOKU_OFF at
  /// 643.
  /// </summary>
  public const int SM_TK_AS_ON          = 629;
  public const int SM_TK_AS_OFF         = 630;
  public const int SM_TK_MEISAI_ON      = 631;
  public const int SM_TK_MEISAI_OFF     = 632;
  public const int SM_TK_CHINDON_ON     = 633;
  public const int SM_TK_CHINDON_OFF    = 634;
  public const int SM_TK_CHINDON_BOO    = 635;
  public const int SM_TK_KANKI_ON       = 636;
  public const int SM_TK_IRYO_ON        = 637;
  public const int SM_TK_SW_OFF         = 638;
  public const int SM_TK_HORN_ON        = 639;
  public const int SM_TK_HORN_OFF       = 640;
  public const int SM_TK_SOUSHOKU1_ON   = 641;
  public const int SM_TK_SOUSHOKU2_ON   = 642;
  public const int SM_TK_SOUSHOKU_OFF   = 643;
  /// <summary>
  /// SM_TK_COAT1 is 644 and COAT_DONE is 649. Nothing here uses 645 to 648.
  /// </summary>
  public const int SM_TK_COAT1          = 644;
  public const int SM_TK_COAT_DONE      = 649;
  public const int SM_TK_COAT_CHANGE    = 650;
  public const int SM_TK_COAT_ALREADY   = 651;
  public const int SM_TK_COAT_CANCEL    = 652;
  public const int SM_TK_SENSYA         = 653;
  public const int SM_TK_METAFIN        = 654;
  /// <summary>
  /// SM_NO_EFFECT and NO_EFFECT2 are 655 and 656. SM_ITEM_NOT_EFFECT at 7 is a separate number.
  /// </summary>
  public const int SM_NO_EFFECT         = 655;
  public const int SM_NO_EFFECT2        = 656;
  /// <summary>
  /// The CAMPKIT suffixes start at _00, so CAMPKIT_n equals 657 + n. For example, _03 is 660.
  /// </summary>
  public const int SM_TK_CAMPKIT_00     = 657;
  public const int SM_TK_CAMPKIT_01     = 658;
  public const int SM_TK_CAMPKIT_02     = 659;
  public const int SM_TK_CAMPKIT_03     = 660;
  public const int SM_TK_STAMP          = 661;
  public const int SM_TK_KATORU         = 662;
  public const int SM_TK_DOG_SENYO      = 663;
  public const int SM_TK_MAMONO_YOKE    = 664;
  public const int SM_TK_MAMONO_YOSE    = 665;
  public const int SM_TK_KUCHIBUE       = 666;
  public const int SM_TK_RENAME         = 667;
  public const int SM_TK_MERON          = 668;
  public const int SM_TK_INTERIA        = 669;
  public const int SM_JUKEBOX_01a       = 670;
  public const int SM_JUKEBOX_01b       = 671;
  public const int SM_TK_CAMERA         = 672;
  public const int SM_TK_KIZUKESI       = 673;
  public const int SM_SPOON_SYUTOKU01   = 674;
  public const int SM_SPOON_SYUTOKU02   = 675;
  /// <summary>
  /// SM_TK_UCYU_DOLL01 to 16 fill 676 to 691, so DOLLn equals 675 + n. For example, DOLL10 is 685.
  /// </summary>
  public const int SM_TK_UCYU_DOLL01    = 676;
  public const int SM_TK_UCYU_DOLL02    = 677;
  public const int SM_TK_UCYU_DOLL03    = 678;
  public const int SM_TK_UCYU_DOLL04    = 679;
  public const int SM_TK_UCYU_DOLL05    = 680;
  public const int SM_TK_UCYU_DOLL06    = 681;
  public const int SM_TK_UCYU_DOLL07    = 682;
  public const int SM_TK_UCYU_DOLL08    = 683;
  public const int SM_TK_UCYU_DOLL09    = 684;
  public const int SM_TK_UCYU_DOLL10    = 685;
  public const int SM_TK_UCYU_DOLL11    = 686;
  public const int SM_TK_UCYU_DOLL12    = 687;
  public const int SM_TK_UCYU_DOLL13    = 688;
  public const int SM_TK_UCYU_DOLL14    = 689;
  public const int SM_TK_UCYU_DOLL15    = 690;
  public const int SM_TK_UCYU_DOLL16    = 691;
  public const int SM_TK_LIONHEAD       = 692;
  public const int SM_TK_TAMAGO         = 693;
  public const int SM_ENC_HOSEI_OFF1    = 694;
  public const int SM_ENC_HOSEI_OFF2    = 695;
  /// <summary>
  /// SM_ITEM_SUTERU, SUTETA, SUTENAI and SUTERENAI are 696 to 699. SM_ITEM_SUTERU_DLC sits apart at
  /// 768.
  /// </summary>
  public const int SM_ITEM_SUTERU       = 696;
  public const int SM_ITEM_SUTETA       = 697;
  public const int SM_ITEM_SUTENAI      = 698;
  public const int SM_ITEM_SUTERENAI    = 699;
  public const int SM_STERU_OBUTU       = 700;
  public const int SM_SKIL_USE_EMPTY    = 701;
  public const int SM_SKIL_USE_BTLONLY  = 702;
  public const int SM_SKIL_USE_AUTOONLY = 703;
  public const int SM_SKIL_TUKAENAI     = 704;
  public const int SM_SKIL_OBOETENAI    = 705;
  public const int SM_SKIL_AED01        = 706;
  public const int SM_SKIL_AED02        = 707;
  public const int SM_KITUKE_02         = 708;
  public const int SM_HANYO_TUKATTA_MSG = 709;
  public const int SM_SK_EMONO01        = 710;
  public const int SM_SK_EMONO02        = 711;
  public const int SM_SK_EMONO03        = 712;
  public const int SM_SK_OTORIYOSE01    = 713;
  public const int SM_SK_OTORIYOSE02    = 714;
  public const int SM_SK_OTORIYOSE03    = 715;
  public const int SM_SK_OTORIYOSE04    = 716;
  public const int SM_SK_SNIPER01       = 717;
  public const int SM_SK_SNIPER02       = 718;
  public const int SM_SK_FEROMON        = 719;
  /// <summary>
  /// SM_SK_KAIZO01 to 18 take 720 to 737, so KAIZOn equals 719 + n. For example, KAIZO18 is 737.
  /// </summary>
  public const int SM_SK_KAIZO01        = 720;
  public const int SM_SK_KAIZO02        = 721;
  public const int SM_SK_KAIZO03        = 722;
  public const int SM_SK_KAIZO04        = 723;
  public const int SM_SK_KAIZO05        = 724;
  public const int SM_SK_KAIZO06        = 725;
  public const int SM_SK_KAIZO07        = 726;
  public const int SM_SK_KAIZO08        = 727;
  public const int SM_SK_KAIZO09        = 728;
  public const int SM_SK_KAIZO10        = 729;
  public const int SM_SK_KAIZO11        = 730;
  public const int SM_SK_KAIZO12        = 731;
  public const int SM_SK_KAIZO13        = 732;
  public const int SM_SK_KAIZO14        = 733;
  public const int SM_SK_KAIZO15        = 734;
  public const int SM_SK_KAIZO16        = 735;
  public const int SM_SK_KAIZO17        = 736;
  public const int SM_SK_KAIZO18        = 737;
  /// <summary>
  /// SHUURI_MSG01 to 04 are 738 to 741, and the next entries are MSG06 (742) and MSG07 (743), with
  /// no MSG05. So MSG06 is 742, not 738 + 5.
  /// </summary>
  public const int SM_SK_SHUURI_MSG01   = 738;
  public const int SM_SK_SHUURI_MSG02   = 739;
  public const int SM_SK_SHUURI_MSG03   = 740;
  public const int SM_SK_SHUURI_MSG04   = 741;
  public const int SM_SK_SHUURI_MSG06   = 742;
  public const int SM_SK_SHUURI_MSG07   = 743;
  /// <summary>
  /// SM_SK_YABAI_SHUURI_MSG01 to 08 fill 744 to 751, so MSGn equals 743 + n.
  /// </summary>
  public const int SM_SK_YABAI_SHUURI_MSG01 = 744;
  public const int SM_SK_YABAI_SHUURI_MSG02 = 745;
  public const int SM_SK_YABAI_SHUURI_MSG03 = 746;
  public const int SM_SK_YABAI_SHUURI_MSG04 = 747;
  public const int SM_SK_YABAI_SHUURI_MSG05 = 748;
  public const int SM_SK_YABAI_SHUURI_MSG06 = 749;
  public const int SM_SK_YABAI_SHUURI_MSG07 = 750;
  public const int SM_SK_YABAI_SHUURI_MSG08 = 751;
  public const int SM_TENSOU_SEL        = 752;
  public const int SM_TENSOU_01         = 753;
  public const int SM_TENSOU_JIKO       = 754;
  public const int SM_TENSOU_IMAIRU     = 755;
  /// <summary>
  /// SM_WTD_INTE_MSG01 to 10 fill 756 to 765, so MSGn equals 755 + n. For example, MSG07 is 762.
  /// </summary>
  public const int SM_WTD_INTE_MSG01    = 756;
  public const int SM_WTD_INTE_MSG02    = 757;
  public const int SM_WTD_INTE_MSG03    = 758;
  public const int SM_WTD_INTE_MSG04    = 759;
  public const int SM_WTD_INTE_MSG05    = 760;
  public const int SM_WTD_INTE_MSG06    = 761;
  public const int SM_WTD_INTE_MSG07    = 762;
  public const int SM_WTD_INTE_MSG08    = 763;
  public const int SM_WTD_INTE_MSG09    = 764;
  public const int SM_WTD_INTE_MSG10    = 765;
  public const int SM_HUNT_SUCCESS      = 766;
  public const int SM_HUNT_FAIL         = 767;
  public const int SM_ITEM_SUTERU_DLC   = 768;
  public const int SM_SEITON_AIUEO      = 769;
  public const int SM_SEITON_SHUBETU    = 770;
  public const int SM_SOUBI_IREKAE1     = 771;
  public const int SM_SOUBI_IREKAE2     = 772;
  public const int SM_MUSOU_ERR         = 773;
  public const int SM_TANK_SOUSADEKINAI = 774;
  public const int SM_ITEM_MOTTENAI     = 775;
  public const int SM_GOLDCHIME_SET     = 776;
  /// <summary>
  /// SM_BTLMODE_A to E take 777 to 781, with letter order matching value order. E is A + 4.
  /// </summary>
  public const int SM_BTLMODE_A         = 777;
  public const int SM_BTLMODE_B         = 778;
  public const int SM_BTLMODE_C         = 779;
  public const int SM_BTLMODE_D         = 780;
  public const int SM_BTLMODE_E         = 781;
  public const int SM_MERIKOMI_MSG      = 782;
  public const int SM_AP_WARIFURI       = 783;
  public const int SM_GUEST_MEMBER_LEAVE = 784;
  public const int SM_RESET_DRUM        = 785;
  /// <summary>
  /// SM_HIKITUGI_MSG01 to 13 fill 786 to 798, so MSGn equals 785 + n. SM_HIKITUGI_DLC_ERROR is not
  /// in this run; it is 807.
  /// </summary>
  public const int SM_HIKITUGI_MSG01    = 786;
  public const int SM_HIKITUGI_MSG02    = 787;
  public const int SM_HIKITUGI_MSG03    = 788;
  public const int SM_HIKITUGI_MSG04    = 789;
  public const int SM_HIKITUGI_MSG05    = 790;
  public const int SM_HIKITUGI_MSG06    = 791;
  public const int SM_HIKITUGI_MSG07    = 792;
  public const int SM_HIKITUGI_MSG08    = 793;
  public const int SM_HIKITUGI_MSG09    = 794;
  public const int SM_HIKITUGI_MSG10    = 795;
  public const int SM_HIKITUGI_MSG11    = 796;
  public const int SM_HIKITUGI_MSG12    = 797;
  public const int SM_HIKITUGI_MSG13    = 798;
  public const int SM_FILE_DELETE_MSG01 = 799;
  public const int SM_FILE_DELETE_MSG02 = 800;
  public const int SM_FILE_DELETE_MSG03 = 801;
  /// <summary>
  /// SM_TK_TETUKUZU_MSG01 to 05 take 802 to 806.
  /// </summary>
  public const int SM_TK_TETUKUZU_MSG01 = 802;
  public const int SM_TK_TETUKUZU_MSG02 = 803;
  public const int SM_TK_TETUKUZU_MSG03 = 804;
  public const int SM_TK_TETUKUZU_MSG04 = 805;
  public const int SM_TK_TETUKUZU_MSG05 = 806;
  public const int SM_HIKITUGI_DLC_ERROR = 807;
  /// <summary>
  /// The SAVE entries take 808 to 811. SM_SAVE_INITIALIZE_PRE has the highest number of the four
  /// even though its name reads as coming first.
  /// </summary>
  public const int SM_SAVE_BROKEN       = 808;
  public const int SM_SAVE_INITIALIZE   = 809;
  public const int SM_SAVE_INIT_DONE    = 810;
  public const int SM_SAVE_INITIALIZE_PRE = 811;
  public const int SM_TANK_GET_MSG1     = 812;
  /// <summary>
  /// At 813, the highest value in the class. It is not next to SPRAY_01 to 06 (611 to 616).
  /// </summary>
  public const int SM_TK_SPRAY_07       = 813;
}
