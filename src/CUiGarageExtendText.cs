/*
 * Drives the header of the extension screen, showing the player's Tetukuzu, HiTeckScrap and Lumber
 * stocks next to one facility's tetukuzu, scrap, mokuzai and gold cost from UserWork. create loads
 * the prefab, binds seven text fields and fills them with FUEL_PLANT figures, and start_in_after
 * repeats that through set_text_fuel. Each set_text_* method switches the header to another
 * facility by rewriting the title, description and cost. set_syozi_material refreshes only the
 * owned amounts, and release_after unregisters and deletes the prefab.
 */
using UnityEngine;

public class CUiGarageExtendText : CUiPrefab
{
  /// <summary>
  /// Slots 0 to 2 hold owned amounts and 3 to 6 the shown facility's cost; the size 7 matches
  /// eTEXT_ID.MAX.
  /// </summary>
  private Text[] texts = new Text[7];

  public override void initialize() => CUiManager.add_prefab((CUiPrefab) this);

  public override void load() => CUiManager.load_file("garage_kakutyo_upper", "textmesh");

  public override void create()
  {
    this.menu_prefab = CUiManager.create_object("garage_kakutyo_upper");
    this.menu_object = new GameObject2[7];
    // Slot 0 is the window, and slots 1 to 6 hold one title object per facility in eOBJECT_ID
    // order.
    FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[] { new FindList(0, "window_gkakucyou_top"), new FindList(1, "toptext_NennryouKoujou"), new FindList(2, "toptext_LoveMachine"), new FindList(3, "toptext_Chushajou"), new FindList(4, "toptext_NanndemoSouko"), new FindList(5, "toptext_SeibiShisetsu"), new FindList(6, "toptext_SkillDoujou") });
    FindList.Text(this.menu_prefab, ref this.texts, new FindList[] { new FindList(0, "syoji_tetsu"), new FindList(1, "syoji_hitc"), new FindList(2, "syoji_moku"), new FindList(3, "hitsu_tetsu"), new FindList(4, "hitsu_hitc"), new FindList(5, "hitsu_moku"), new FindList(6, "hitsu_hiyo_num") });
    this.texts[0].SetText(UserWork.Tetukuzu.ToString());
    this.texts[1].SetText(UserWork.HiTeckScrap.ToString());
    this.texts[2].SetText(UserWork.Lumber.ToString());
    // The cost comes from GetFacilityData with no level argument. This is the same record
    // CUiGarageExtendMaterial compares against owned amounts to gate its upgrade buttons.
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.FUEL_PLANT);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  public override void release_after()
  {
    CUiManager.remove_prefab((CUiPrefab) this);
    CUiManager.release_file("garage_kakutyo_upper");
    this.menu_prefab.Delete();
  }

  public override void start_in_after() => this.set_text_fuel();

  public override void update()
  {
  }

  /// <summary>
  /// Toggles title objects 1 to 6 and leaves the window in slot 0 alone.
  /// </summary>
  private void set_titles_visible(bool visible)
  {
    this.menu_object[1].SetVisible(visible, false);
    this.menu_object[2].SetVisible(visible, false);
    this.menu_object[3].SetVisible(visible, false);
    this.menu_object[4].SetVisible(visible, false);
    this.menu_object[5].SetVisible(visible, false);
    this.menu_object[6].SetVisible(visible, false);
  }

  public void set_text_fuel()
  {
    // Every set_text_* method hides all six title objects and then shows object 1 only. It writes
    // the facility's title and description into the two text children found by name under object
    // 1.
    this.set_titles_visible(false);
    this.menu_object[1].SetVisible(true, false);
    this.menu_object[1].FindText("garage_kakutyou_chuushajou").SetText("燃料工場");
    this.menu_object[1].FindText("garage_kakutyou_chuushajou_setsumei").SetText("拡張すると、燃料の上限が少し上昇します。");
    // Cost fields follow the shown facility; the owned amounts in slots 0 to 2 are not refreshed
    // here.
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.FUEL_PLANT);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  /// <summary>
  /// Leaves the cost fields from the last set_text_* call unchanged.
  /// </summary>
  public void set_syozi_material()
  {
    this.texts[0].SetText(UserWork.Tetukuzu.ToString());
    this.texts[1].SetText(UserWork.HiTeckScrap.ToString());
    this.texts[2].SetText(UserWork.Lumber.ToString());
  }

  /// <summary>
  /// Same steps as set_text_fuel, using LOVE_MACHINE data.
  /// </summary>
  public void set_text_love()
  {
    this.set_titles_visible(false);
    this.menu_object[1].SetVisible(true, false);
    this.menu_object[1].FindText("garage_kakutyou_chuushajou").SetText("LOVEマシン");
    this.menu_object[1].FindText("garage_kakutyou_chuushajou_setsumei").SetText("拡張すると、戦闘時に得られる、\r\nキャラクター経験値と、お金が少し上昇します。");
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.LOVE_MACHINE);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  /// <summary>
  /// Same steps as set_text_fuel, using PARKING data.
  /// </summary>
  public void set_text_parking()
  {
    this.set_titles_visible(false);
    this.menu_object[1].SetVisible(true, false);
    this.menu_object[1].FindText("garage_kakutyou_chuushajou").SetText("駐車場");
    this.menu_object[1].FindText("garage_kakutyou_chuushajou_setsumei").SetText("拡張すると、登録できるクルマ台数が増えます。\r\n※プラチナコインでも拡張可能");
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.PARKING);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  /// <summary>
  /// Same steps as set_text_fuel, using WAREHOUSE data.
  /// </summary>
  public void set_text_ware_house()
  {
    this.set_titles_visible(false);
    this.menu_object[1].SetVisible(true, false);
    this.menu_object[1].FindText("garage_kakutyou_chuushajou").SetText("何でも倉庫");
    this.menu_object[1].FindText("garage_kakutyou_chuushajou_setsumei").SetText("拡張すると、倉庫の収納数が増えます。\r\n※プラチナコインでも拡張可能");
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.WAREHOUSE);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  /// <summary>
  /// Same steps as set_text_fuel, using FACTORY data.
  /// </summary>
  public void set_text_repair()
  {
    this.set_titles_visible(false);
    this.menu_object[1].SetVisible(true, false);
    this.menu_object[1].FindText("garage_kakutyou_chuushajou").SetText("整備施設");
    this.menu_object[1].FindText("garage_kakutyou_chuushajou_setsumei").SetText("拡張すると、戦闘時のクルマの性能が\r\n全体的に少し上昇します。");
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.FACTORY);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  /// <summary>
  /// Same steps as set_text_fuel, using GYM data.
  /// </summary>
  public void set_text_skill()
  {
    this.set_titles_visible(false);
    this.menu_object[1].SetVisible(true, false);
    this.menu_object[1].FindText("garage_kakutyou_chuushajou").SetText("スキル道場");
    this.menu_object[1].FindText("garage_kakutyou_chuushajou_setsumei").SetText("拡張すると、戦闘時の特技の発動率が少し上昇します。");
    _FACILITIES_EXTEND facilityData = UserWork.GetFacilityData(FACILITY_TYPE.GYM);
    this.texts[3].SetText(facilityData.tetukuzu.ToString());
    this.texts[4].SetText(facilityData.scrap.ToString());
    this.texts[5].SetText(facilityData.mokuzai.ToString());
    this.texts[6].SetText(facilityData.gold.ToString());
  }

  /// <summary>
  /// Names the seven menu_object slots; the set_text_* methods only ever show FUEL (slot 1).
  /// </summary>
  private enum eOBJECT_ID
  {
    WINDOW,
    FUEL,
    _LOVE,
    _PARKING,
    _WARE_HOUSE,
    _REPAIR,
    _SKILL,
    MAX,
  }

  /// <summary>
  /// Names the seven text slots: owned amounts first, then costs, with TEXT_HITUYOU_HIYOU holding
  /// gold.
  /// </summary>
  private enum eTEXT_ID
  {
    TEXT_SHOZI_TETU,
    TEXT_SHOZI_HITC,
    TEXT_SHOZI_MOKU,
    TEXT_HITUYOU_TETU,
    TEXT_HITUYOU_HITC,
    TEXT_HITUYOU_MOKU,
    TEXT_HITUYOU_HIYOU,
    MAX,
  }
}
