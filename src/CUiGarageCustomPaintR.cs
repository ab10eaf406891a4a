/*
 * Drives the right-hand paint placement panel, built from the single asset "paint_sideR". create
 * caches the list window and cursor frame in menu_object and starts with the cursor hidden. The
 * cursor, button-state and button-colour methods all look up buttons by a one-based number derived
 * from the index. In all three, index 6 is ignored and index 7 is remapped to slot 6, so a
 * caller's 7 reaches the "…07" objects.
 */
using System;
using UnityEngine;

public class CUiGarageCustomPaintR : CUiPrefab
{
    //============================================================
    // variable (private)
    private string texture_pack_name;
    /// <summary>
    /// Indexes into menu_object; MAX matches the array length of 2.
    /// </summary>
    enum eOBJECT_ID { WINDOW = 0, CURSOR = 1, MAX = 2 };

    //============================================================
    // function (public)
    public CUiGarageCustomPaintR() { }
    public override void initialize()
    {
        this.texture_pack_name = "ui_tex/tex_paintcolor";
        CUiManager.add_prefab(this);
    }
    public override void load()
    {
        CUiManager.load_file("paint_sideR", null);
        CUiManager.load_file_tex_pack(this.texture_pack_name);
    }
    public override void create()
    {
        menu_prefab = CUiManager.create_object("paint_sideR");
        this.menu_object = new GameObject2[2];
        this.menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea_R"));
        this.menu_object[(int)eOBJECT_ID.CURSOR] = new GameObject2(menu_prefab.FindObject("active_frame01"));
        // With -1 the cursor frame is hidden from the start.
        this.SetCursor(-1);
    }
    public override void release()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("paint_sideR");
        CUiManager.release_file_tex_pack(this.texture_pack_name);
        menu_prefab.Delete();
    }
    public override void create_after()
    {
        mode = 6;
    }

    public override void update()
    {
    }

    internal void SetVisible(bool bIsVisible)
    {
        if (this.menu_prefab != null)
        {
            // Touch is switched off on every call, even when showing the panel, so this never
            // makes it touchable again.
            this.menu_prefab.SetTouchEnabled(false);
            this.menu_prefab.SetVisible(bIsVisible);
        }
    }
    internal void SlideIn()
    {
        this.SetVisible(true);
        this.menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(false);
        this.set_anim_clip("001");
    }
    internal void SlideOut()
    {
        this.menu_prefab.SetTouchEnabled(false);
        this.menu_object[(int)eOBJECT_ID.CURSOR].SetVisible(false);
        // As in the left panel, each child plays its last clip: with 4 clips, "003" plays without
        // looping.
        foreach (Transform tr in menu_prefab.m_obj.GetComponentsInChildren<Transform>())
        {
            GameObject2 obj = new GameObject2(tr.gameObject);
            obj.SetAnimClip(String.Format("{0:D3}", (obj.GetClipCount() - 1)), false);
        }
    }
    internal void SetCursor(int idx)
    {
        // Index 6 has no button here; index 7 becomes 6, so it names "T_btn_paintplace07".
        if (idx == 6)
        {
            return;
        }

        if (idx == 7)
        {
            idx = 6;
        }
        GameObject2 gobj_cursor = this.menu_object[(int)eOBJECT_ID.CURSOR];

        if (idx == -1)
        {
            gobj_cursor.SetVisible(false);
        }
        else
        {
            string name = "T_btn_paintplace0" + (idx + 1);
            GameObject btn_obj = this.menu_prefab.FindObject(name);
            // If no button has that name, the cursor keeps its previous visibility and position.
            if (btn_obj != null)
            {
                gobj_cursor.SetVisible(true);
                gobj_cursor.SetPosY(btn_obj.transform.position.y);
            }
        }
    }
    internal void SetButtonEnabled(int idx, float fColor, bool bTouchEnable)
    {
        if (idx == 6)
        {
            return;
        }
        if (idx == 7)
        {
            idx = 6;
        }
        float _fColor = fColor;
        // A grey level applied to all three channels: 1 gives white, 0.5 gives mid grey.
        Color c = new Color(_fColor, _fColor, _fColor);

        // idx 0 gives "btn_paintplace01", which agrees with the "{0:D2}" name that SetButtonColor
        // builds for single-digit slots.
        GameObject2 btn = new GameObject2(this.menu_prefab.FindObject("btn_paintplace0" + (idx + 1)));
        btn.SetColorRGB(c);
        btn.SetTouchEnabled(bTouchEnable);
    }
    internal void SetButtonColor(int target,int line, int checked_index)
    {
        if (target == 6)
        {
            return;
        }
        if (target == 7)
        {
            target = 6;
        }
        string objname = string.Format("list_paintcolor{0:D2}", line);

        Texture2D aTex = CUiManager.create_texture_pack(objname, this.texture_pack_name);

        GameObject gobj = this.menu_prefab.FindObject(string.Format("btn_paintplace{0:D2}", target+ 1));
        foreach (Renderer renderer in gobj.GetComponentsInChildren<Renderer>())
        {
            // Unlike the left panel, this matches any child whose name contains "paintplace",
            // searched only under this one button.
            if (renderer.gameObject.name.Contains("paintplace"))
            {
                renderer.material.mainTexture = aTex;
				GL.m_tex_unload = true;
            }
        }

        int deltaV = 0;
        if (line != 0)
        {
            deltaV = checked_index+2;
        }
        else if(checked_index!=0)
        {
            deltaV = checked_index+1;
        }

        // Every ControlUV under the button is shifted, without any name filter.
        foreach (ControlUV cuv in gobj.GetComponentsInChildren<ControlUV>())
        {
            GameObject2 go = new GameObject2(cuv.gameObject);
            go.SetUV(0, deltaV);
        }
    }
}
