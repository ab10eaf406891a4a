/*
 * Builds and drives a garage screen that lists six facilities. For each one it shows the current
 * level, read from UserWork, beside a maximum level taken from the array given to initialize, plus
 * a row of up to ten stars. initialize must run before create, because create reads that array to
 * lay out the stars and texts. update marks tutorial targets and re-places the cursor every frame.
 * set_cursor_pos may be called before create, and its value is applied once the prefab exists.
 */
using UnityEngine;
public class CUiGarageExtendList : CUiPrefab
{
  private enum eTEXT_ID
  {
    TEXT_KOUJOU_CURRENT_LV = 0,
    TEXT_KOUJOU_MAX_LV = 1,
    TEXT_LOVE_CURRENT_LV = 2,
    TEXT_LOVE_MAX_LV = 3,
    TEXT_CHUSHAJOU_CURRENT_LV = 4,
    TEXT_CHUSHAJOU_MAX_LV = 5,
    TEXT_SOUKO_CURRENT_LV = 6,
    TEXT_SOUKO_MAX_LV = 7,
    TEXT_SEIBI_CURRENT_LV = 8,
    TEXT_SEIBI_MAX_LV = 9,
    TEXT_SKILLJOU_CURRENT_LV = 10,
    TEXT_SKILLJOU_MAX_LV = 11,
    MAX = 12,
  }

  private enum eOBJECT_ID
  {
    WINDOW = 0,
    CURSOR = 1,
    MAX = 2,
  }

  /// <summary>
  /// Selected slot, 0–5. It is kept between calls so that start_in_after and update can apply it
  /// again.
  /// </summary>
  private int m_cursor_pos;
  private Text[] m_texts;
  /// <summary>
  /// Sixty star objects, ten per facility in consecutive blocks; create shows which block belongs
  /// to which facility.
  /// </summary>
  private GameObject2[] m_stars;
  /// <summary>
  /// X positions indexed [maximum level - 1, star slot]. Only rows 4 and 9 are filled, for maximum
  /// levels 5 and 10; every other entry stays 0 from array initialization.
  /// </summary>
  private float[,] m_star_pos;
  /// <summary>
  /// Maximum level per facility, in the order fuel plant, love machine, parking, warehouse,
  /// factory, gym, as the text assignments in create show. The caller's array is held by reference,
  /// not copied.
  /// </summary>
  private int[] m_lv;

  public CUiGarageExtendList()
  {
    this.m_texts = new Text[12];
    this.m_stars = new GameObject2[60];
    float[,] numArray = new float[10, 10];
    numArray[4, 0] = -63f;
    numArray[4, 1] = -34f;
    numArray[4, 2] = -5f;
    numArray[4, 3] = 24f;
    numArray[4, 4] = 53f;
    numArray[9, 0] = -144f;
    numArray[9, 1] = -115f;
    numArray[9, 2] = -86f;
    numArray[9, 3] = -57f;
    numArray[9, 4] = -28f;
    numArray[9, 5] = 2f;
    numArray[9, 6] = 31f;
    numArray[9, 7] = 60f;
    numArray[9, 8] = 89f;
    numArray[9, 9] = 118f;
    this.m_star_pos = numArray;
  }

  public void initialize(int[] rankArray)
  {
    CUiManager.add_prefab((CUiPrefab) this);
    this.m_lv = rankArray;
    this.m_cursor_pos = 0;
  }

  public override void load()
  {
    CUiManager.load_file("garage_kakutyo_top", "textmesh");
  }

  public override void create()
  {
    this.menu_prefab = CUiManager.create_object("garage_kakutyo_top");
    this.menu_object = new GameObject2[2];
    this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("bg_gkakucyou_top"));
    this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("list_gkakucyou_top_select"));
    this.menu_object[1].SetVisible(false, false);
    this.visible_object = new GameObject2[1];
    this.visible_object[0] = new GameObject2(this.menu_prefab.FindObject("list_gkakucyou_top_select"));
    for (int index = 0; index < this.m_stars.Length; ++index)
    {
      // Star objects are named kakutyo_star01 to kakutyo_star60, from index + 1 padded to two
      // digits.
      string str = string.Format("{0:D2}", (object) (index + 1));
      this.m_stars[index] = new GameObject2(this.menu_prefab.FindObject("kakutyo_star" + str));
      // Blocks of ten map to facilities in an order that differs from m_lv: 0–9 fuel plant, 10–19
      // warehouse, 20–29 love machine, 30–39 factory, 40–49 parking, 50–59 gym.
      if (index < 10)
      {
        int num = this.m_lv[0] - 1;
        // Slots at or beyond the maximum are hidden, and a maximum of 0 gives num -1, which hides
        // the whole block. Example: maximum 5 and current level 3 show slots 0–4 at X -63, -34,
        // -5, 24, 53, and slots 3 and 4 get UV offset (0, 1).
        if (num < index)
        {
          this.m_stars[index].SetVisible(false, false);
        }
        else
        {
          // The maximum selects the position row, so it has to stay within 1–10 for this lookup.
          float pos = this.m_star_pos[num, index];
          this.m_stars[index].SetLocalPosX(pos);
          // A slot whose number (index + 1) is above the facility's current level switches to UV
          // offset (0, 1). Slots at or below that level keep their default UV.
          if (UserWork.GetFacilityData(FACILITY_TYPE.FUEL_PLANT).lv < index + 1)
            this.m_stars[index].SetUV(0.0f, 1f);
        }
      }
      else if (index < 20)
      {
        int num = this.m_lv[3] - 1;
        if (num < index - 10)
        {
          this.m_stars[index].SetVisible(false, false);
        }
        else
        {
          float pos = this.m_star_pos[num, index - 10];
          this.m_stars[index].SetLocalPosX(pos);
          if (UserWork.GetFacilityData(FACILITY_TYPE.WAREHOUSE).lv < index + 1 - 10)
            this.m_stars[index].SetUV(0.0f, 1f);
        }
      }
      else if (index < 30)
      {
        int num = this.m_lv[1] - 1;
        if (num < index - 20)
        {
          this.m_stars[index].SetVisible(false, false);
        }
        else
        {
          float pos = this.m_star_pos[num, index - 20];
          this.m_stars[index].SetLocalPosX(pos);
          if (UserWork.GetFacilityData(FACILITY_TYPE.LOVE_MACHINE).lv < index + 1 - 20)
            this.m_stars[index].SetUV(0.0f, 1f);
        }
      }
      else if (index < 40)
      {
        int num = this.m_lv[4] - 1;
        if (num < index - 30)
        {
          this.m_stars[index].SetVisible(false, false);
        }
        else
        {
          float pos = this.m_star_pos[num, index - 30];
          this.m_stars[index].SetLocalPosX(pos);
          if (UserWork.GetFacilityData(FACILITY_TYPE.FACTORY).lv < index + 1 - 30)
            this.m_stars[index].SetUV(0.0f, 1f);
        }
      }
      else if (index < 50)
      {
        int num = this.m_lv[2] - 1;
        if (num < index - 40)
        {
          this.m_stars[index].SetVisible(false, false);
        }
        else
        {
          float pos = this.m_star_pos[num, index - 40];
          this.m_stars[index].SetLocalPosX(pos);
          if (UserWork.GetFacilityData(FACILITY_TYPE.PARKING).lv < index + 1 - 40)
            this.m_stars[index].SetUV(0.0f, 1f);
        }
      }
      else if (index < 60)
      {
        int num = this.m_lv[5] - 1;
        if (num < index - 50)
        {
          this.m_stars[index].SetVisible(false, false);
        }
        else
        {
          float pos = this.m_star_pos[num, index - 50];
          this.m_stars[index].SetLocalPosX(pos);
          if (UserWork.GetFacilityData(FACILITY_TYPE.GYM).lv < index + 1 - 50)
            this.m_stars[index].SetUV(0.0f, 1f);
        }
      }
    }
    // Binds the twelve level texts by object name. Even indices hold current levels and odd
    // indices hold maximums.
    FindList.Text(this.menu_prefab, ref this.m_texts, new FindList(0, "NennryouKoujou_Lvnum_bunshi"), new FindList(1, "NennryouKoujou_Lvnum_bunbo"), new FindList(2, "LoveMachine_Lvnum_bunshi"), new FindList(3, "LoveMachine_Lvnum_bunbo"), new FindList(4, "Chushajou_Lvnum_bunshi"), new FindList(5, "Chushajou_Lvnum_bunbo"), new FindList(6, "NanndemoSouko_Lvnum_bunshi"), new FindList(7, "NanndemoSouko_Lvnum_bunbo"), new FindList(8, "SeibiShisetsu_Lvnum_bunshi"), new FindList(9, "SeibiShisetsu_Lvnum_bunbo"), new FindList(10, "SkillDoujou_Lvnum_bunshi"), new FindList(11, "SkillDoujou_Lvnum_bunbo"));
    // Current levels are read once here; update never rewrites these texts.
    this.m_texts[0].SetText(UserWork.GetFacilityData(FACILITY_TYPE.FUEL_PLANT).lv.ToString());
    this.m_texts[1].SetText(this.m_lv[0]);
    this.m_texts[2].SetText(UserWork.GetFacilityData(FACILITY_TYPE.LOVE_MACHINE).lv.ToString());
    this.m_texts[3].SetText(this.m_lv[1]);
    this.m_texts[4].SetText(UserWork.GetFacilityData(FACILITY_TYPE.PARKING).lv.ToString());
    this.m_texts[5].SetText(this.m_lv[2]);
    this.m_texts[6].SetText(UserWork.GetFacilityData(FACILITY_TYPE.WAREHOUSE).lv.ToString());
    this.m_texts[7].SetText(this.m_lv[3]);
    this.m_texts[8].SetText(UserWork.GetFacilityData(FACILITY_TYPE.FACTORY).lv.ToString());
    this.m_texts[9].SetText(this.m_lv[4]);
    this.m_texts[10].SetText(UserWork.GetFacilityData(FACILITY_TYPE.GYM).lv.ToString());
    this.m_texts[11].SetText(this.m_lv[5]);
  }

  public override void release_after()
  {
    // Unregisters from the manager and releases the loaded file before deleting the instantiated
    // prefab.
    CUiManager.remove_prefab((CUiPrefab) this);
    CUiManager.release_file("garage_kakutyo_top");
    this.menu_prefab.Delete();
  }

  public override void start_in_before()
  {
    // Stops the cursor animation while the screen enters; start_in_after starts it again.
    this.menu_object[1].StopAnim(false);
  }

  public override void start_in_after()
  {
    this.menu_object[1].SetAnimClip("Take 001", false);
    // Applies any position that was stored before the prefab existed.
    this.set_cursor_pos(this.m_cursor_pos);
  }

  public override void update()
  {
    // Registers tutorial highlight targets for whichever facility the tutorial points at.
    // FACILITY_N marks only its list bar; the other cases also mark the facility label and its two
    // level texts. Any other value registers nothing.
    switch (Menu.m_tutorial_btn)
    {
      case Menu.TUTORIAL_BTN.FACILITY_N:
        Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_gkakucyou_top_listbar01"), null);
        break;
      case Menu.TUTORIAL_BTN.FACILITY_L:
        Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_gkakucyou_top_listbar02"), null);
        Menu.SetTutorialObj(this.menu_prefab.FindObject("LoveMachine_shisetsumei"));
        Menu.SetTutorialObj(this.m_texts[2].m_obj.m_obj);
        Menu.SetTutorialObj(this.m_texts[3].m_obj.m_obj);
        break;
      case Menu.TUTORIAL_BTN.FACILITY_P:
        Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_gkakucyou_top_listbar03"), null);
        Menu.SetTutorialObj(this.menu_prefab.FindObject("Chushajou_shisetsumei"));
        Menu.SetTutorialObj(this.m_texts[4].m_obj.m_obj);
        Menu.SetTutorialObj(this.m_texts[5].m_obj.m_obj);
        break;
      case Menu.TUTORIAL_BTN.FACILITY_W:
        Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_gkakucyou_top_listbar04"), null);
        Menu.SetTutorialObj(this.menu_prefab.FindObject("NanndemoSouko_shisetsumei"));
        Menu.SetTutorialObj(this.m_texts[6].m_obj.m_obj);
        Menu.SetTutorialObj(this.m_texts[7].m_obj.m_obj);
        break;
      case Menu.TUTORIAL_BTN.FACILITY_A:
        Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_gkakucyou_top_listbar05"), null);
        Menu.SetTutorialObj(this.menu_prefab.FindObject("SeibiShisetsu_shisetsumei"));
        Menu.SetTutorialObj(this.m_texts[8].m_obj.m_obj);
        Menu.SetTutorialObj(this.m_texts[9].m_obj.m_obj);
        break;
      case Menu.TUTORIAL_BTN.FACILITY_S:
        Menu.SetTutorialButton(this.menu_prefab.FindObject("btn_gkakucyou_top_listbar06"), null);
        Menu.SetTutorialObj(this.menu_prefab.FindObject("SkillDoujou_shisetsumei"));
        Menu.SetTutorialObj(this.m_texts[10].m_obj.m_obj);
        Menu.SetTutorialObj(this.m_texts[11].m_obj.m_obj);
        break;
    }
    this.set_cursor_pos(this.m_cursor_pos);
  }

  public void set_cursor_pos(int pos)
  {
    // The position is stored before the null check, so a call made before create is not lost.
    this.m_cursor_pos = pos;
    if (this.menu_prefab == null)
      return;
    // Positions form a 3-by-2 grid: indices 0–2 are the top row and 3–5 the bottom row, left to
    // right. Example: pos 4 gives (0, -157). A pos outside 0–5 throws IndexOutOfRangeException.
    int[] numArray1 = new int[6]
    {
      -360,
      0,
      360,
      -360,
      0,
      360
    };
    int[] numArray2 = new int[6]
    {
      -2,
      -2,
      -2,
      -157,
      -157,
      -157
    };
    this.menu_object[1].SetPos((float) numArray1[pos], (float) numArray2[pos]);
  }
}
