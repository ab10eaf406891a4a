/*
 * Wraps one icon prefab whose visibility, touch state and horizontal UV offset can be set before
 * or after create. The setters store each value and apply it only once menu_prefab exists. create
 * and create_after apply the stored values, so earlier settings take effect when the prefab is
 * built.
 */
using UnityEngine;

public class CUiGarageTopItemIconWindow : CUiPrefab
{
    
    public CUiGarageTopItemIconWindow()
    {
    }
    
    /// <summary>
    /// Defaults are hidden, not touchable, UV offset 0.
    /// </summary>
    public override void initialize()
    {
        CUiManager.add_prefab(this);
        this.is_visible = false;
        this.is_touch = false;
        this.up_uv = 0f;
    }
    
    public override void load()
    {
        CUiManager.load_file("icon_kouka", null);
    }
    
    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("icon_kouka");
        this.menu_object = new GameObject2[1];
        this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("icon_hatsudokoka_ui"));
        this.menu_prefab.SetVisible(this.is_visible, false);
        this.menu_prefab.SetTouchEnabled(this.is_touch);
        // Only the U offset changes; V stays 0.
        this.menu_object[0].SetUV(this.up_uv, 0f);
    }
    
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("icon_kouka");
        this.menu_prefab.Delete();
    }
    
    public override void create_after()
    {
        this.menu_prefab.SetVisible(this.is_visible, false);
        this.menu_prefab.SetTouchEnabled(this.is_touch);
        base.mode = 6;
    }
    
    /// <summary>
    /// The null check lets this run before create; the stored value is applied there.
    /// </summary>
    public override void set_visible(bool a)
    {
        this.is_visible = a;
        if (this.menu_prefab != null)
        {
            this.menu_prefab.SetVisible(this.is_visible, false);
        }
    }
    
    public void set_touch(bool a)
    {
        this.is_touch = a;
        if (this.menu_prefab != null)
        {
            this.menu_prefab.SetTouchEnabled(this.is_touch);
        }
    }
    
    public void set_uv(float a)
    {
        this.up_uv = a;
        if (this.menu_prefab != null)
        {
            this.menu_object[0].SetUV(this.up_uv, 0f);
        }
    }
    
    private bool is_visible;
    
    private bool is_touch;
    
    private float up_uv;
    
    private enum eOBJECT_ID
    {
        ICON,
        MAX
    }
}
