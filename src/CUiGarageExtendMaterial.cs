/*
 * Builds the garage facility-extension panel, which shows a facility's current and next level, two
 * rows of level stars, and either a material-upgrade layout or a layout that also offers a coin
 * extension. initialize records which facility slot (0 to 5) is shown and the per-type max levels.
 * create then binds the prefab's child objects and text fields and hides the panel that slot does
 * not use, and start_in_after fills the visible one. Slots 2 and 3 go through set_material_coin_ok
 * and every other slot through set_material_coin_ng. Both map the slot to a FACILITY_TYPE, read
 * UserWork facility data and grey out any button the player cannot use.
 */
using UnityEngine;

public class CUiGarageExtendMaterial : CUiPrefab
{
  /// <summary>
  /// Sized by eTEXT_ID.MAX (23). Slots 0 to 14 are bound under the object 1 panel and 15 to 22
  /// under the object 2 panel, both in create.
  /// </summary>
  private Text[] texts = new Text[(int) CUiGarageExtendMaterial.eTEXT_ID.MAX];
  /// <summary>
  /// Twenty star objects under object 1: entries 0 to 9 draw the current level and 10 to 19 the
  /// next level.
  /// </summary>
  private GameObject2[] coinStars;
  /// <summary>
  /// The same twenty stars, looked up under the object 2 panel.
  /// </summary>
  private GameObject2[] materialStars;
  /// <summary>
  /// Star x positions, indexed [max level - 1, star column].
  /// </summary>
  private float[,] starPosX;
  /// <summary>
  /// Slot number that to_facility_type maps to a FACILITY_TYPE; slots 2 and 3 select the coin
  /// layout.
  /// </summary>
  private int facilityIndex;
  /// <summary>
  /// Max level per facility, indexed by the FACILITY_TYPE value rather than by facilityIndex.
  /// </summary>
  private int[] maxLevels;

  public CUiGarageExtendMaterial()
  {
    // Only row 4 (max level 5) and row 9 (max level 10) get values here, spaced about 29 units
    // apart. Every other entry keeps the default 0, so any other max level places all its stars at
    // x 0.
    float[,] positions = new float[10, 10];
    positions[4, 0] = -188f;
    positions[4, 1] = -160f;
    positions[4, 2] = -131f;
    positions[4, 3] = -102f;
    positions[4, 4] = -73f;
    positions[9, 0] = -262f;
    positions[9, 1] = -233f;
    positions[9, 2] = -204f;
    positions[9, 3] = -175f;
    positions[9, 4] = -146f;
    positions[9, 5] = -116f;
    positions[9, 6] = -87f;
    positions[9, 7] = -58f;
    positions[9, 8] = -29f;
    this.starPosX = positions;
  }

  /// <summary>
  /// Must run before create and start_in_after, because both branch on facilityIndex. The levels
  /// array is kept by reference.
  /// </summary>
  public void initialize(int index, int[] levels)
  {
    CUiManager.add_prefab((CUiPrefab) this);
    this.facilityIndex = index;
    this.maxLevels = levels;
  }

  public override void load() => CUiManager.load_file("garage_kakutyo_in", "textmesh");

  public override void create()
  {
    // menu_object is filled by slot number. Slots 1 to 5 come from the prefab root, 6 and 7 from
    // under object 2, and 8 to 12 from under object 1. Slot 0 is set at the end, once the layout
    // is known.
    this.menu_prefab = CUiManager.create_object("garage_kakutyo_in");
    this.menu_object = new GameObject2[13];
    FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[] { new FindList(1, "Pcoin_ari"), new FindList(2, "Pcoin_nashi"), new FindList(3, "btn_gkakucyou_middle"), new FindList(4, "btn_gkakucyou_left"), new FindList(5, "btn_gkakucyou_right") });
    this.menu_object[6] = new GameObject2(this.menu_object[2].FindObject("kakutyo_Lv_ue_plus"));
    this.menu_object[7] = new GameObject2(this.menu_object[2].FindObject("kakutyo_Lv_shita_plus"));
    FindList.Set(this.menu_object[1], ref this.menu_object, new FindList[] { new FindList(8, "kakutyo_Lv_ue_plus_L"), new FindList(9, "kakutyo_Lv_shita_plus_L"), new FindList(10, "kakutyo_Lv_ue_plus_R"), new FindList(11, "kakutyo_Lv_shita_plus_R"), new FindList(12, "kakutyou_lineR01") });
    // Slots 4 and 5 are listed out of order, but each FindList carries its own target index. Slot
    // 4 therefore holds the coin count and slot 5 the right-hand level number, matching eTEXT_ID.
    FindList.Text(this.menu_object[1], ref this.texts, new FindList[] { new FindList(0, "kakutyo_Lv_ue_bunshi_L"), new FindList(1, "kakutyo_Lv_ue_bunbo_L"), new FindList(2, "kakutyo_Lv_shita_bunshi_L"), new FindList(3, "kakutyo_Lv_shita_bunbo_L"), new FindList(5, "kakutyo_Lv_ue_num_R"), new FindList(4, "kakutyo_Pcoin_num"), new FindList(6, "kakutyo_Lv_shita_num_R"), new FindList(7, "kakutyo_up_ue_text_L"), new FindList(8, "kakutyo_up_shita_text_L"), new FindList(9, "kakutyo_up_ue_text_R"), new FindList(10, "kakutyo_up_shita_text_R"), new FindList(11, "kakutyo_up_ue_num_L"), new FindList(12, "kakutyo_up_shita_num_L"), new FindList(13, "kakutyo_up_ue_num_R"), new FindList(14, "kakutyo_up_shita_num_R") });
    FindList.Text(this.menu_object[2], ref this.texts, new FindList[] { new FindList(15, "kakutyo_Lv_ue_bunshi"), new FindList(16, "kakutyo_Lv_ue_bunbo"), new FindList(17, "kakutyo_Lv_shita_bunshi"), new FindList(18, "kakutyo_Lv_shita_bunbo"), new FindList(19, "kakutyo_up_ue_text"), new FindList(20, "kakutyo_up_shita_text"), new FindList(21, "kakutyo_up_ue_num"), new FindList(22, "kakutyo_up_shita_num") });
    this.coinStars = new GameObject2[20];
    this.materialStars = new GameObject2[20];
    for (int index = 0; index < this.coinStars.Length; ++index)
    {
      // Pads index+61 to two digits, so the loop finds kakutyo_star61 to kakutyo_star80. The same
      // names exist under both panels, and each array takes its own panel's copy. Every star
      // starts hidden until a set_material_coin_* call positions it.
      string suffix = string.Format("{0:D2}", (object) (index + 61));
      this.coinStars[index] = new GameObject2(this.menu_object[1].FindObject("kakutyo_star" + suffix));
      this.materialStars[index] = new GameObject2(this.menu_object[2].FindObject("kakutyo_star" + suffix));
      this.coinStars[index].SetVisible(false, false);
      this.materialStars[index].SetVisible(false, false);
    }
    // Slots 2 and 3 (PARKING and WAREHOUSE) keep the object 1 panel with its own background and
    // hide object 12 for now. Other slots keep object 2 and do not touch object 12.
    if (this.facilityIndex == 2 || this.facilityIndex == 3)
    {
      this.menu_object[2].SetVisible(false, false);
      this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("bg_gkakucyou_sozaiitiran_P"));
      this.menu_object[12].SetVisible(false, false);
    }
    else
    {
      this.menu_object[1].SetVisible(false, false);
      this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("bg_gkakucyou_sozaiitiran"));
    }
  }

  public override void start_in_before()
  {
  }

  public override void start_in_after()
  {
    // Repeats the layout choice made in create, also disabling touch on the hidden panel. Object
    // 12, hidden in create, is shown only here, for the coin layout.
    if (this.facilityIndex == 2 || this.facilityIndex == 3)
    {
      this.menu_object[2].SetVisible(false, false);
      this.menu_object[2].SetTouchEnabled(false);
      this.menu_object[12].SetVisible(true, false);
      this.set_material_coin_ok(this.facilityIndex, this.maxLevels);
    }
    else
    {
      this.menu_object[1].SetVisible(false, false);
      this.menu_object[1].SetTouchEnabled(false);
      this.set_material_coin_ng(this.facilityIndex, this.maxLevels);
    }
  }

  public override void release()
  {
    // Hides every star and object 12, returning to the hidden state that create sets up.
    for (int index = 0; index < this.coinStars.Length; ++index)
    {
      this.coinStars[index].SetVisible(false, false);
      this.materialStars[index].SetVisible(false, false);
    }
    this.menu_object[12].SetVisible(false, false);
    base.release();
  }

  public override void release_after()
  {
    // Deletes the instantiated prefab, so create has to run again before this panel can be shown.
    CUiManager.remove_prefab((CUiPrefab) this);
    CUiManager.release_file("garage_kakutyo_in");
    this.menu_prefab.Delete();
  }

  public override void update()
  {
  }

  /// <summary>
  /// Fills the coin layout (object 1): level texts 0 to 3, both star rows, material-upgrade figures
  /// on the left and coin-extension figures on the right. It then disables the left or right button
  /// when that button cannot be used. levels is the max-level table stored by initialize.
  /// </summary>
  public void set_material_coin_ok(int index, int[] levels)
  {
    _FACILITIES_EXTEND current = UserWork.GetFacilityData(this.to_facility_type(index));
    int maxLv = levels[(int) this.to_facility_type(index)];
    _FACILITIES_EXTEND next;
    // At max level there is no next level, so next repeats current and both rows show the same
    // values.
    if (current.lv == maxLv)
      next = current;
    else
      next = UserWork.GetFacilityData(this.to_facility_type(index), current.lv + 1);
    // Only PARKING and WAREHOUSE set a label here; the three other labels copy it.
    if (this.to_facility_type(index) == FACILITY_TYPE.PARKING)
      this.texts[7].SetText("クルマ登録台数");
    if (this.to_facility_type(index) == FACILITY_TYPE.WAREHOUSE)
      this.texts[7].SetText("倉庫収納数");
    this.texts[8].SetText(this.texts[7].GetText());
    this.texts[9].SetText(this.texts[7].GetText());
    this.texts[10].SetText(this.texts[7].GetText());
    this.texts[0].SetText(current.lv.ToString());
    this.texts[1].SetText(maxLv);
    this.texts[2].SetText(next.lv.ToString());
    this.texts[3].SetText(maxLv);
    // A star is shown only when its column is below maxLv. Its UV is (0, 0) up to the level and
    // (0, 1) above it. Example: with maxLv 5 and current.lv 2, stars 0 to 4 show at x -188 to -73,
    // and stars 0 and 1 use (0, 0). In the second row, stars 10 to 14 show, and 10 to 12 use (0,
    // 0) because next level 3 covers columns 1 to 3.
    for (int star = 0; star < this.coinStars.Length; ++star)
    {
      if (star < 10)
      {
        if (maxLv < star + 1)
        {
          this.coinStars[star].SetVisible(false, false);
        }
        else
        {
          this.coinStars[star].SetVisible(true, false);
          // maxLv must be between 1 and 10 to index starPosX.
          float posX = this.starPosX[maxLv - 1, star];
          this.coinStars[star].SetLocalPosX(posX);
          if (current.lv < star + 1)
            this.coinStars[star].SetUV(0.0f, 1f);
          else
            this.coinStars[star].SetUV(0.0f, 0.0f);
        }
      }
      else if (maxLv < star + 1 - 10)
      {
        this.coinStars[star].SetVisible(false, false);
      }
      else
      {
        this.coinStars[star].SetVisible(true, false);
        float nextPosX = this.starPosX[maxLv - 1, star - 10];
        this.coinStars[star].SetLocalPosX(nextPosX);
        // Compares against current.lv + 1 rather than next.lv. At max level every visible column
        // is at (0, 0) in both rows anyway.
        if (current.lv + 1 < star + 1 - 10)
          this.coinStars[star].SetUV(0.0f, 1f);
        else
          this.coinStars[star].SetUV(0.0f, 0.0f);
      }
    }
    int stepMax;
    int baseCount;
    int stepSize;
    int currentMax;
    int coinCost;
    // Slot 2 (PARKING) extends by 1 per step from a base of 4, with 21 steps in total. Any other
    // slot extends by 10 per step from a base of 200, with 25 steps. Both show a cost of 10.
    if (index == 2)
    {
      Debug.Log((object) ("車個数:" + UserWork.GetGarageMax().ToString()));
      stepMax = 21;
      baseCount = 4;
      stepSize = 1;
      currentMax = UserWork.GetGarageMax();
      coinCost = 10;
    }
    else
    {
      Debug.Log((object) ("何でも倉庫個数:" + UserWork.GetWarehouseMax().ToString()));
      stepMax = 25;
      baseCount = 200;
      stepSize = 10;
      currentMax = UserWork.GetWarehouseMax();
      coinCost = 10;
    }
    // Capacity above the level-based amount (effect_point + baseCount), divided by stepSize, gives
    // the steps already taken. Example for the warehouse: effect_point 50 and currentMax 290 give
    // (290 - 250) / 10 = 4 steps taken, so remainSteps is 21 and extendBonus is 40. Integer
    // division drops any remainder.
    int remainSteps = stepMax - (currentMax - (current.effect_point + baseCount)) / stepSize;
    int extendBonus = (stepMax - remainSteps) * stepSize;
    this.texts[4].SetText(coinCost);
    this.texts[5].SetText(remainSteps);
    // With steps left, texts 6 and 14 preview the state after one more step: 20 left and 50 + 40 +
    // 10 = 100 in the example. With none left, they repeat the current values.
    if (remainSteps != 0)
    {
      this.texts[6].SetText(remainSteps - 1);
      this.texts[14].SetText(current.effect_point + extendBonus + stepSize);
    }
    else
    {
      this.texts[6].SetText(remainSteps);
      this.texts[14].SetText(current.effect_point + extendBonus);
    }
    // Texts 11 and 13 show the current capacity including the bonus. Text 12 shows the next
    // level's capacity with the same bonus added.
    this.texts[11].SetText(current.effect_point + extendBonus);
    this.texts[13].SetText(current.effect_point + extendBonus);
    this.texts[12].SetText(next.effect_point + extendBonus);
    // The right button depends only on remaining steps. When none are left, its label gets UV v 2
    // and the button is disabled and tinted half grey.
    if (remainSteps == 0)
    {
      new GameObject2(this.menu_object[5].FindObject("text_gkakucyou_right")).SetUV(0.0f, 2f);
      this.menu_object[5].SetTouchEnabled(false);
      this.menu_object[5].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
    // The left button is checked in order: max level (label v 3), then any cost in current above
    // the owned amount (v 1), then gold (v 2). The first match disables and greys it. If none
    // applies, the method returns and the button is left untouched.
    if (current.lv == maxLv)
    {
      new GameObject2(this.menu_object[4].FindObject("text_gkakucyou_left")).SetUV(0.0f, 3f);
      this.menu_object[4].SetTouchEnabled(false);
      this.menu_object[4].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
    else if ((long) current.tetukuzu > (long) UserWork.Tetukuzu || (long) current.scrap > (long) UserWork.HiTeckScrap || (long) current.mokuzai > (long) UserWork.Lumber)
    {
      new GameObject2(this.menu_object[4].FindObject("text_gkakucyou_left")).SetUV(0.0f, 1f);
      this.menu_object[4].SetTouchEnabled(false);
      this.menu_object[4].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
    else
    {
      if ((long) current.gold <= (long) UserWork.Gold)
        return;
      new GameObject2(this.menu_object[4].FindObject("text_gkakucyou_left")).SetUV(0.0f, 2f);
      this.menu_object[4].SetTouchEnabled(false);
      this.menu_object[4].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
  }

  /// <summary>
  /// Fills the material layout (object 2) for slots 0, 1, 4 and 5: label and values in texts 19 to
  /// 22, levels in 15 to 18, and the materialStars rows. It uses the same level and star rules as
  /// set_material_coin_ok.
  /// </summary>
  public void set_material_coin_ng(int index, int[] levels)
  {
    _FACILITIES_EXTEND current = UserWork.GetFacilityData(this.to_facility_type(index));
    int maxLv = levels[(int) this.to_facility_type(index)];
    _FACILITIES_EXTEND next;
    if (current.lv == maxLv)
      next = current;
    else
      next = UserWork.GetFacilityData(this.to_facility_type(index), current.lv + 1);
    // Only FUEL_PLANT shows numeric current and next values. The other three types blank them and
    // hide the plus markers in objects 6 and 7. A slot that maps to PARKING or WAREHOUSE leaves
    // texts 19, 21 and 22 as loaded.
    if (this.to_facility_type(index) == FACILITY_TYPE.FUEL_PLANT)
    {
      this.texts[19].SetText("燃料");
      this.texts[21].SetText((int) current.effect_point);
      this.texts[22].SetText((int) next.effect_point);
    }
    if (this.to_facility_type(index) == FACILITY_TYPE.LOVE_MACHINE)
    {
      this.texts[19].SetText("上昇量");
      this.texts[21].SetText(string.Empty);
      this.texts[22].SetText(string.Empty);
      this.menu_object[6].SetVisible(false, false);
      this.menu_object[7].SetVisible(false, false);
    }
    if (this.to_facility_type(index) == FACILITY_TYPE.FACTORY)
    {
      this.texts[19].SetText("クルマの性能");
      this.texts[21].SetText(string.Empty);
      this.texts[22].SetText(string.Empty);
      this.menu_object[6].SetVisible(false, false);
      this.menu_object[7].SetVisible(false, false);
    }
    if (this.to_facility_type(index) == FACILITY_TYPE.GYM)
    {
      this.texts[19].SetText("特技発動率");
      this.texts[21].SetText(string.Empty);
      this.texts[22].SetText(string.Empty);
      this.menu_object[6].SetVisible(false, false);
      this.menu_object[7].SetVisible(false, false);
    }
    this.texts[20].SetText(this.texts[19].GetText());
    this.texts[15].SetText(current.lv.ToString());
    this.texts[16].SetText(maxLv);
    this.texts[17].SetText(next.lv.ToString());
    this.texts[18].SetText(maxLv);
    // Same layout as the coin stars: 0 to 9 for the current level and 10 to 19 for the next, each
    // positioned through starPosX[maxLv - 1, column].
    for (int star = 0; star < this.materialStars.Length; ++star)
    {
      if (star < 10)
      {
        if (maxLv < star + 1)
        {
          this.materialStars[star].SetVisible(false, false);
        }
        else
        {
          this.materialStars[star].SetVisible(true, false);
          float posX = this.starPosX[maxLv - 1, star];
          this.materialStars[star].SetLocalPosX(posX);
          if (current.lv < star + 1)
            this.materialStars[star].SetUV(0.0f, 1f);
          else
            this.materialStars[star].SetUV(0.0f, 0.0f);
        }
      }
      else if (maxLv < star + 1 - 10)
      {
        this.materialStars[star].SetVisible(false, false);
      }
      else
      {
        this.materialStars[star].SetVisible(true, false);
        float nextPosX = this.starPosX[maxLv - 1, star - 10];
        this.materialStars[star].SetLocalPosX(nextPosX);
        if (current.lv + 1 < star + 1 - 10)
          this.materialStars[star].SetUV(0.0f, 1f);
        else
          this.materialStars[star].SetUV(0.0f, 0.0f);
      }
    }
    // The middle button is the only one gated here, using the same order as the coin layout's left
    // button: max level, then materials, then gold.
    if (current.lv == maxLv)
    {
      new GameObject2(this.menu_object[3].FindObject("text_gkakucyou_middle")).SetUV(0.0f, 3f);
      this.menu_object[3].SetTouchEnabled(false);
      this.menu_object[3].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
    else if ((long) current.tetukuzu > (long) UserWork.Tetukuzu || (long) current.scrap > (long) UserWork.HiTeckScrap || (long) current.mokuzai > (long) UserWork.Lumber)
    {
      new GameObject2(this.menu_object[3].FindObject("text_gkakucyou_middle")).SetUV(0.0f, 1f);
      this.menu_object[3].SetTouchEnabled(false);
      this.menu_object[3].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
    else
    {
      if ((long) current.gold <= (long) UserWork.Gold)
        return;
      new GameObject2(this.menu_object[3].FindObject("text_gkakucyou_middle")).SetUV(0.0f, 2f);
      this.menu_object[3].SetTouchEnabled(false);
      this.menu_object[3].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
    }
  }

  /// <summary>
  /// Maps slots 0 to 5 to FUEL_PLANT, LOVE_MACHINE, PARKING, WAREHOUSE, FACTORY and GYM; any other
  /// value falls back to FUEL_PLANT.
  /// </summary>
  private FACILITY_TYPE to_facility_type(int index)
  {
    if (index == 0)
      return FACILITY_TYPE.FUEL_PLANT;
    if (index == 1)
      return FACILITY_TYPE.LOVE_MACHINE;
    if (index == 2)
      return FACILITY_TYPE.PARKING;
    if (index == 3)
      return FACILITY_TYPE.WAREHOUSE;
    if (index == 4)
      return FACILITY_TYPE.FACTORY;
    return index == 5 ? FACILITY_TYPE.GYM : FACILITY_TYPE.FUEL_PLANT;
  }

  /// <summary>
  /// Names the 13 menu_object slots that this class addresses by number. MAX equals the array size
  /// 13 used in create.
  /// </summary>
  private enum eOBJECT_ID
  {
    WINDOW,
    COIN_OK,
    COIN_NG,
    BTN_OK_MIDDLE,
    BTN_OK_LEFT,
    BTN_OK_RIGHT,
    UE_PLAS,
    SITA_PLAS,
    UE_PLAS_L,
    SITA_PLAS_L,
    UE_PLAS_R,
    SITA_PLAS_R,
    COIN_ICON,
    MAX,
  }

  /// <summary>
  /// Names the 23 text slots, and MAX sizes the texts array. Slots 0 to 14 belong to the coin
  /// layout and 15 to 22 to the material layout.
  /// </summary>
  private enum eTEXT_ID
  {
    TEXT_COIN_PREV_CURRENT_LV,
    TEXT_COIN_PREV_MAX_LV,
    TEXT_COIN_NEXT_CURRENT_LV,
    TEXT_COIN_NEXT_MAX_LV,
    TEXT_COIN_KAKUTYO_PLATINA_NUM,
    TEXT_COIN_PLATINA_NOKORI_NUM,
    TEXT_COIN_PLATINA_NEXT_NUM,
    TEXT_COIN_HIDARI_UE,
    TEXT_COIN_HIDARI_SITA,
    TEXT_COIN_MIGI_UE,
    TEXT_COIN_MIGI_SITA,
    TEXT_COIN_HIDARI_UE_UP,
    TEXT_COIN_HIDARI_SITA_UP,
    TEXT_COIN_MIGI_UE_UP,
    TEXT_COIN_MIGI_SITA_UP,
    TEXT_PREV_CURRENT_LV,
    TEXT_PREV_MAX_LV,
    TEXT_NEXT_CURRENT_LV,
    TEXT_NEXT_MAX_LV,
    TEXT_UE,
    TEXT_SITA,
    TEXT_UE_UP,
    TEXT_SITA_UP,
    MAX,
  }
}
