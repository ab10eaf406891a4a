/*
 * Places a single selection-cursor prefab over one of five horizontal slots and shows or hides it.
 * Visibility is kept in a field, so it can be set before create() builds the prefab, and create()
 * applies it.
 */
using valnetor;

public class CUiGarageSelectPartsCursor : CUiPrefab
{
    bool visible_cursor;
    /// <summary>
    /// X positions for slots 0 to 4, used with a fixed y of -269. For example, set_cursor(2) moves
    /// the cursor to (-276, -269), and an index outside 0 to 4 throws IndexOutOfRangeException.
    /// </summary>
    float[] posx_tbl = new float[5]
    {
        -446f,
        -361f,
        -276f,
        -190f,
        -106f
    };

    private enum eOBJECT_ID
    {
        WINDOW,
        MAX,
    }

    public override void initialize()
    {
        CUiManager.add_prefab(this);

        visible_cursor = true;
    }

    public override void load()
    {
        CUiManager.load_file("Lshita_slct_cursor", null);
    }

    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("Lshita_slct_cursor");

        this.menu_object = new GameObject2[1];
        this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("Lshita_slctcursor"));

        set_vibisle_cursor(visible_cursor);
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("Lshita_slct_cursor");
        this.menu_prefab.Delete();
    }

    /* num = 0 -- 4 */
    public void set_cursor(int num)
    {
        set_pos(this.posx_tbl[num], -269f);
    }

    public void set_vibisle_cursor(bool is_visible)
    {
        visible_cursor = is_visible;

        if (this.menu_prefab == null)
            return;

        this.menu_prefab.SetVisible(visible_cursor);
    }
}
