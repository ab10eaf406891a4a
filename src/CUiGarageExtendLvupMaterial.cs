/// <summary>
/// Shows a level-up popup on its own UI layer and camera, with one star per item up to item_max,
/// where stars past max_rank use another UV offset. initialize must run before create, because it
/// sizes the star array. The stars stay hidden until start_in_after shows them, and a release input
/// hides them again and sets mode to 9.
/// </summary>
public class CUiGarageExtendLvupMaterial : CUiPrefab
{
  private GameObject2[] m_star;
  private int m_max_rank;
  private int m_item_max;
  /// <summary>
  /// X positions indexed [item_max - 1, slot]. Only rows 4 and 9 are filled, for item_max 5 or 10.
  /// </summary>
  private float[,] m_star_pos;
  private UnityEngine.Camera m_camera;

  public CUiGarageExtendLvupMaterial()
  {
    float[,] numArray = new float[10, 10];
    numArray[4, 0] = -178f;
    numArray[4, 1] = -149f;
    numArray[4, 2] = -120f;
    numArray[4, 3] = -91f;
    numArray[4, 4] = -62f;
    numArray[9, 0] = -262f;
    numArray[9, 1] = -233f;
    numArray[9, 2] = -204f;
    numArray[9, 3] = -175f;
    numArray[9, 4] = -146f;
    numArray[9, 5] = -116f;
    numArray[9, 6] = -87f;
    numArray[9, 7] = -58f;
    numArray[9, 8] = -29f;
    this.m_star_pos = numArray;
  }

  public void initialize(int max_rank = 1, int item_max = 1)
  {
    CUiManager.add_prefab((CUiPrefab) this);
    this.m_max_rank = max_rank;
    this.m_item_max = item_max;
    this.m_star = new GameObject2[item_max];
  }

  public override void load()
  {
    CUiManager.load_file("garage_kakutyo_muLvUP", (string) null);
  }

  public override void create()
  {
    this.menu_prefab = CUiManager.create_object("garage_kakutyo_muLvUP");
    this.menu_prefab.SetLayer(LAYER.USER_1);
    this.menu_object = new GameObject2[3];
    this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("muyou_kakutyou"));
    this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("bg_gkakucyouo_grey"));
    this.menu_object[2] = new GameObject2(this.menu_prefab.FindObject("sistmmess_gkakucyou_lvelup"));
    // The prefab holds ten stars, kakutyo_star61 to kakutyo_star70. Slots below item_max are kept
    // and positioned, and the rest are hidden at once. Example: item_max 5 and max_rank 3 keep
    // stars 61–65 at X -178 to -62 and give 64 and 65 UV offset (0, 1).
    for (int index = 0; index < 10; ++index)
    {
      if (this.m_item_max > index)
      {
        string str = string.Format("{0:D2}", (object) (61 + index));
        this.m_star[index] = new GameObject2(this.menu_prefab.FindObject("kakutyo_star" + str));
        float pos = this.m_star_pos[this.m_item_max - 1, index];
        this.m_star[index].SetLocalPosX(pos);
        if (index >= this.m_max_rank)
          this.m_star[index].SetUV(0.0f, 1f);
      }
      else
        new GameObject2(this.menu_prefab.FindObject("kakutyo_star" + (61 + index))).SetVisible(false, false);
    }
    // Kept stars are also hidden here; they become visible only in start_in_after.
    for (int index = 0; index < this.m_star.Length; ++index)
      this.m_star[index].SetVisible(false, false);
    // The camera renders LAYER.USER_1, the layer the prefab was moved to, and release_after
    // deletes it.
    this.m_camera = GL.AddCameraUiEx(" for LvupMaterial", LAYER.USER_1);
  }

  public override void release_after()
  {
    CUiManager.remove_prefab((CUiPrefab) this);
    CUiManager.release_file("garage_kakutyo_muLvUP");
    this.menu_prefab.Delete();
    GL.DeleteCameraEx(this.m_camera);
  }

  public override void update()
  {
    if (!InputManager.IsRelease(true))
      return;
    for (int index = 0; index < this.m_star.Length; ++index)
      this.m_star[index].SetVisible(false, false);
    this.mode = 9;
  }

  public override void create_after()
  {
    this.menu_object[0].SetVisible(false, false);
  }

  public override void start_in_before()
  {
    this.menu_object[0].StopAnim(false);
    this.menu_object[1].SetAnimClip("002", false);
    this.menu_object[2].SetAnimClip("001", false);
  }

  public override void start_in_after()
  {
    this.menu_object[0].SetVisible(true, false);
    this.menu_object[0].SetAnimClip("001", false);
    // Clip 002 is queued after 001, and the background moves on from clip 002, set in
    // start_in_before, to 003.
    this.menu_object[0].AddAnimClip("002", false);
    SoundManager.RawPlaySE((SPKG_L) 106);
    this.menu_object[1].SetAnimClip("003", false);
    for (int index = 0; index < this.m_star.Length; ++index)
      this.m_star[index].SetVisible(true, false);
  }

  private enum eOBJECT_ID
  {
    LVUP,
    BACK,
    WINDOW,
    MAX,
  }
}
