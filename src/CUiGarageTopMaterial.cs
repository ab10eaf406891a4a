/*
 * Shows three resource counts from UserWork, one number texture each, set in create. The public
 * setters update a single count afterwards. They need create to have run first, since the tex_num
 * slots are filled there.
 */
using UnityEngine;

public class CUiGarageTopMaterial : CUiPrefab
{
    
    public CUiGarageTopMaterial()
    {
    }
    
    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }
    
    public override void load()
    {
        CUiManager.load_file("shizai", null);
    }
    
    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("shizai");
        this.menu_object = new GameObject2[1];
        this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("shizaibn"));
        // Slots follow eNUM_ID: 0 NUM_IRON_SCRAP, 1 NUM_HIGH_SCRAP, 2 NUM_WOOD.
        this.tex_num[0] = this.menu_prefab.FindTextureNum("shizai_tetsu");
        this.tex_num[1] = this.menu_prefab.FindTextureNum("shizai_denshi");
        this.tex_num[2] = this.menu_prefab.FindTextureNum("shizai_moku");
        this.set_iron_scrap(UserWork.Tetukuzu);
        this.set_high_scrap(UserWork.HiTeckScrap);
        this.set_wood(UserWork.Lumber);
    }
    
    public override void release_after()
    {
        // Unregisters, releases the loaded file and deletes the prefab instance built in create.
        CUiManager.remove_prefab(this);
        CUiManager.release_file("shizai");
        this.menu_prefab.Delete();
    }
    
    public void set_iron_scrap(int n)
    {
        this.tex_num[0].SetNum(n, null);
    }
    
    public void set_high_scrap(int n)
    {
        this.tex_num[1].SetNum(n, null);
    }
    
    public void set_wood(int n)
    {
        this.tex_num[2].SetNum(n, null);
    }
    
    private TextureNum[] tex_num = new TextureNum[3];
    
    private enum eNUM_ID
    {
        NUM_IRON_SCRAP,
        NUM_HIGH_SCRAP,
        NUM_WOOD,
        MAX
    }
    
    private enum eOBJECT_ID
    {
        WINDOW,
        MAX
    }
}
