/// <summary>
/// Shows a second level-up popup with the same lifecycle as the material popup but without stars.
/// create moves the prefab to LAYER.USER_1 with its own camera. start_in_after reveals the level-up
/// object and plays its clips and a sound, and a release input sets mode to 9.
/// </summary>
public class CUiGarageExtendLvupPlatina : CUiPrefab
{
  private UnityEngine.Camera m_camera;

  public CUiGarageExtendLvupPlatina()
  {
  }

  public override void initialize()
  {
    CUiManager.add_prefab((CUiPrefab) this);
  }

  public override void load()
  {
    CUiManager.load_file("garage_kakutyo_yuLvUP", (string) null);
  }

  public override void create()
  {
    this.menu_prefab = CUiManager.create_object("garage_kakutyo_yuLvUP");
    this.menu_prefab.SetLayer(LAYER.USER_1);
    this.menu_object = new GameObject2[2];
    this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("yuyou_kakutyou"));
    this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("bg_gkakucyouo_grey"));
    // Camera for LAYER.USER_1; release_after deletes it again.
    this.m_camera = GL.AddCameraUiEx(" for LvupMaterial", LAYER.USER_1);
  }

  public override void release_after()
  {
    CUiManager.remove_prefab((CUiPrefab) this);
    CUiManager.release_file("garage_kakutyo_yuLvUP");
    this.menu_prefab.Delete();
    GL.DeleteCameraEx(this.m_camera);
  }

  public override void update()
  {
    if (!InputManager.IsRelease(true))
      return;
    this.mode = 9;
  }

  public override void create_after()
  {
    // Stays hidden until start_in_after shows it and plays clip 001, then 002.
    this.menu_object[0].SetVisible(false, false);
  }

  public override void start_in_before()
  {
    this.menu_object[0].SetAnimClip("Take 001", false);
    this.menu_object[1].SetAnimClip("002", false);
  }

  public override void start_in_after()
  {
    this.menu_object[0].SetVisible(true, false);
    this.menu_object[0].SetAnimClip("001", false);
    this.menu_object[0].AddAnimClip("002", false);
    SoundManager.RawPlaySE((SPKG_L) 106);
    this.menu_object[1].SetAnimClip("003", false);
  }

  private enum eOBJECT_ID
  {
    LVUP,
    BACK,
    MAX,
  }
}
