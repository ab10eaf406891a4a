/*
 * Drives a left-hand paint colour panel that exists in two layouts, built from the assets
 * "paint_sideLx5" and "paint_sideLx6". initialize sets the texture pack name and registers the
 * panel, load loads both layouts plus the pack, and create builds both hidden and untouchable.
 * menu_prefab points at whichever layout SetButtonNum chose, and every other method works on that
 * one. release unregisters the panel, releases the files and deletes both layouts.
 */
using System;
using UnityEngine;

public class CUiGarageCustomPaintL : CUiPrefab
{
    //============================================================
    // variable (private)
    private string texture_pack_name;
    /// <summary>
    /// Holds both layouts: SetButtonNum(5) selects index 0 and SetButtonNum(6) selects index 1.
    /// </summary>
    private GameObject2[] prefabs = new GameObject2[2];
    
    //============================================================
    // function (public)
    public CUiGarageCustomPaintL(){}
    public override void initialize()
    {
		texture_pack_name = "ui_tex/tex_paintcolor";
		CUiManager.add_prefab( this );
    }
    public override void load()
    {
		CUiManager.load_file( "paint_sideLx5", null );
		CUiManager.load_file( "paint_sideLx6", null );
		CUiManager.load_file_tex_pack( texture_pack_name );
    }
    public override void create()
    {
        prefabs[0] = CUiManager.create_object("paint_sideLx5");
        prefabs[0].SetVisible(false);
        prefabs[0].SetTouchEnabled(false);
        prefabs[1] = CUiManager.create_object("paint_sideLx6");
        prefabs[1].SetVisible(false);
        prefabs[1].SetTouchEnabled(false);
        // prefabs[0] stays the active layout until SetButtonNum picks another.
        menu_prefab = prefabs[0];
    }
    public override void release()
    {
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "paint_sideLx5" );
		CUiManager.release_file( "paint_sideLx6" );
		CUiManager.release_file_tex_pack( texture_pack_name );
        // Both layouts are deleted, not only the active one, because create built both.
        prefabs[0].Delete();
        prefabs[1].Delete();
    }
    private GameObject2 cursor_object
    {
        // Wraps a fresh lookup on each access, so the cursor always belongs to the currently
        // active layout, even after SetButtonNum switches layouts.
        get { return new GameObject2(this.menu_prefab.FindObject("active_frame02")); }
    }
    private GameObject cursor_root_object(int idx)
    {
        // idx is zero-based and the names are one-based, so idx 2 gives "T_btn_paintcolor03".
        string name = "T_btn_paintcolor0"+(idx+1);
        GameObject obj = this.menu_prefab.FindObject(name);
        return obj;
    }

    internal void SetVisible(bool bIsVisible)
    {
        if (this.menu_prefab != null)
        {
            this.menu_prefab.SetVisible(bIsVisible);
        }
    }
    internal void SlideIn()
    {
        this.SetVisible(true);
        this.cursor_object.SetVisible(false);
        this.set_anim_clip("001");
    }
    internal void SlideOut()
    {
        this.menu_prefab.SetTouchEnabled(false);
        this.cursor_object.SetVisible(false);
        // Every transform in the layout, root included, plays its last clip without looping. For
        // example, a clip count of 3 gives "002".
        foreach (Transform tr in menu_prefab.m_obj.GetComponentsInChildren<Transform>())
        {
            GameObject2 obj = new GameObject2(tr.gameObject);
            obj.SetAnimClip(String.Format("{0:D3}",(obj.GetClipCount() - 1)), false);
        }
    }
    internal void SetCursor(int idx)
    {
        this.menu_prefab.SetTouchEnabled(true);
        GameObject2 cursor = cursor_object;
        // An idx of -1 hides the cursor. Any other idx keeps its X and moves its Y to the matching
        // T_btn_paintcolor button.
        if (idx == -1 || cursor == null)
        {
            cursor.SetVisible(false);
        }
        else
        {
            cursor.SetVisible(true);
            cursor.SetPosY(this.cursor_root_object(idx).transform.position.y);
        }
    }
    internal void SetTexture(int idx)
    {
        // idx selects the pack entry, so idx 3 gives "list_paintcolor03".
        string objname = string.Format("list_paintcolor{0:D2}", idx);

        // The V offset is 0 only for entry 0 and 1 for every other entry.
        int deltaV = 0;
        if (idx != 0)
        {
            deltaV = 1;
        }

        Texture2D aTex = CUiManager.create_texture_pack(objname, this.texture_pack_name);

        foreach (Renderer renderer in menu_prefab.m_obj.GetComponentsInChildren<Renderer>())
        {
            if (renderer.gameObject.name.StartsWith("btn_paintcolor"))
            {
                renderer.material.mainTexture = aTex;
				GL.m_tex_unload = true;
            }
        }
        // Only the ControlUV components on btn_paintcolor objects are shifted; other UV-animated
        // children keep their offset.
        foreach (ControlUV cuv in menu_prefab.m_obj.GetComponentsInChildren<ControlUV>())
        {
            if (cuv.gameObject.name.StartsWith("btn_paintcolor"))
            {
                GameObject2 go = new GameObject2(cuv.gameObject);
                go.SetUV(0, deltaV);
            }
        }
    }
    internal void SetButtonNum(int num)
    {
        // The previous layout is kept so its visibility can be handed over to the new one.
        GameObject2 oldPrefab = this.menu_prefab;
        if (num == 5)
        {
            this.menu_prefab = this.prefabs[0];
        }
        else if (num == 6)
        {
            this.menu_prefab = this.prefabs[1];
        }
        else
        {
            // Any count other than 5 or 6 throws before anything changes, so the current layout
            // stays active.
            throw new System.ArgumentOutOfRangeException();
        }

        // Asking for the layout that is already active changes nothing, not even visibility.
        if (oldPrefab == this.menu_prefab)
        {
            return;
        }

        // The new layout is shown, playing clip "002", only if the old one was visible; otherwise
        // it stays hidden.
        if (oldPrefab.GetVisible())
        {
            //フレームアウトを見せるための処理
            this.menu_prefab.SetVisible(true);
            this.menu_prefab.SetAnimClip("002", true);
        }
        else
        {
            this.menu_prefab.SetVisible(false);
        }
        
        // After a real switch, the old layout is always left hidden and untouchable.
        oldPrefab.SetVisible(false);
        oldPrefab.SetTouchEnabled(false);
    }
}
