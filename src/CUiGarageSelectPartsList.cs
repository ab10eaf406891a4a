/*
 * Drives a row of five slots, each showing a character or part icon with a rarity-based background
 * and frame, plus an owned selection cursor and an optional pair of left/right arrows.
 * initialize() builds and registers the cursor and stores the options. load() and create() then
 * load the prefab files and fill menu_object in a fixed five-per-group layout. After that,
 * set_material_chara and set_material_parts reach each slot by list_no through fixed offsets into
 * that array. The cursor and arrow setters store their flag first, so values set before create()
 * or before start_in_after are applied when those steps run.
 */
using valnetor;

public class CUiGarageSelectPartsList : CUiPrefab
{
    /// <summary>
    /// A separate prefab owned by this list: it is initialized here, kept on this list's layer,
    /// hidden on release and released in release_after.
    /// </summary>
    CUiGarageSelectPartsCursor cursor;

    private bool visible_cursor = true;

    private enum eOBJECT_ID
    {
        BTN_PARTS_ICON_01,
        BTN_PARTS_ICON_02,
        BTN_PARTS_ICON_03,
        BTN_PARTS_ICON_04,
        BTN_PARTS_ICON_05,
        PARTS_ICON_01,
        PARTS_ICON_02,
        PARTS_ICON_03,
        PARTS_ICON_04,
        PARTS_ICON_05,
        PARTS_BG_01,
        PARTS_BG_02,
        PARTS_BG_03,
        PARTS_BG_04,
        PARTS_BG_05,
        PARTS_FL_01,
        PARTS_FL_02,
        PARTS_FL_03,
        PARTS_FL_04,
        PARTS_FL_05,
        PARTS_NORI01,
        PARTS_NORI02,
        PARTS_NORI03,
        PARTS_NORI04,
        PARTS_NORI05,
        MAX,
    }

    private enum eARROW_CHILD_ID
    {
        RIGHT_ARROW,
        LEFT_ARROW,

        MAX,
    }

    /// <summary>
    /// Filled by index from eARROW_CHILD_ID, so element 0 is the right arrow and element 1 the left
    /// arrow. It stays null when mArrowObject is null.
    /// </summary>
    private GameObject2[] arrow_object = null;
    private GameObject2 mArrowObject;
    /// <summary>
    /// Requested arrow visibility, kept so create() can apply values set before the arrow object
    /// exists.
    /// </summary>
    private bool arrow_visible_left = true;
    private bool arrow_visible_right = true;

    /// <summary>
    /// When true, load() also loads the arrow prefab file.
    /// </summary>
    private bool mIsRoulette;

    /// <summary>
    /// When true, icons come from create_texture with a path from UT instead of from a texture
    /// pack.
    /// </summary>
    private bool mIsCaptureTex;

    /// <summary>
    /// Sets up the cursor before this list registers itself. The cursor starts hidden at slot 0
    /// while visible_cursor is true, so start_in_after shows it unless set_visible_cursor(false) is
    /// called before then.
    /// </summary>
    public void initialize(bool isItemRoulette = false, bool isCaptureTex = false)
    {
        mIsRoulette = isItemRoulette;
        cursor = new CUiGarageSelectPartsCursor();
        cursor.initialize();
        cursor.set_vibisle_cursor(false);
        cursor.set_cursor(0);
        visible_cursor = true;

        arrow_visible_left = true;
        arrow_visible_right = true;

        mIsCaptureTex = isCaptureTex;

        CUiManager.add_prefab(this);
    }

    public override void load()
    {
        CUiManager.load_file("parts_select_Lshita", null);

        // The arrow file is loaded only for the roulette variant; create() still asks for the
        // arrow object and checks the result for null.
        if (mIsRoulette)
            CUiManager.load_file("arrow_select_Lshita", null);
    }

    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("parts_select_Lshita");

        // Groups of five, indexed by slot 0 to 4: 0-4 are buttons, 5-9 icon images, 10-14
        // backgrounds, 15-19 frames and 20-24 the icon_sozaislctL objects. Slot 3 therefore uses
        // indices 3, 8, 13, 18 and 23.
        this.menu_object = new GameObject2[25];
        FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[25]
        {
            new FindList(0, "btn_sozaislctL_parts01"),
            new FindList(1, "btn_sozaislctL_parts02"),
            new FindList(2, "btn_sozaislctL_parts03"),
            new FindList(3, "btn_sozaislctL_parts04"),
            new FindList(4, "btn_sozaislctL_parts05"),

            new FindList(5, "partsL01"),
            new FindList(6, "partsL02"),
            new FindList(7, "partsL03"),
            new FindList(8, "partsL04"),
            new FindList(9, "partsL05"),

            new FindList(10, "partsL01_bg"),
            new FindList(11, "partsL02_bg"),
            new FindList(12, "partsL03_bg"),
            new FindList(13, "partsL04_bg"),
            new FindList(14, "partsL05_bg"),

            new FindList(15, "partsL01_waku"),
            new FindList(16, "partsL02_waku"),
            new FindList(17, "partsL03_waku"),
            new FindList(18, "partsL04_waku"),
            new FindList(19, "partsL05_waku"),

            new FindList(20, "icon_sozaislctL_parts01"),
            new FindList(21, "icon_sozaislctL_parts02"),
            new FindList(22, "icon_sozaislctL_parts03"),
            new FindList(23, "icon_sozaislctL_parts04"),
            new FindList(24, "icon_sozaislctL_parts05"),
        });

        // Every slot starts empty: the -1 path hides the icon and the index-20 object and sets the
        // background and frame UV to 5.
        set_material_parts(0, -1);
        set_material_parts(1, -1);
        set_material_parts(2, -1);
        set_material_parts(3, -1);
        set_material_parts(4, -1);

        this.mArrowObject = CUiManager.create_object("arrow_select_Lshita");

        // When this is null, all arrow setup is skipped, and the arrow setters afterwards only
        // record their flags.
        if (mArrowObject != null)
        {
            this.arrow_object = new GameObject2[2];
            FindList.Set(mArrowObject, ref this.arrow_object, new FindList[2]
            {
                new FindList((int) CUiGarageSelectPartsList.eARROW_CHILD_ID.LEFT_ARROW, "btn_shop_yazileft-s"),
                new FindList((int) CUiGarageSelectPartsList.eARROW_CHILD_ID.RIGHT_ARROW, "btn_shop_yaziright-s")
            });

            // Applies arrow flags that may have been changed through the setters before create().
            set_visible_left_arrow(arrow_visible_left);
            set_visible_right_arrow(arrow_visible_right);
            this.mArrowObject.SetLayer(this.m_layer);
        }

        // Keeps the cursor on this list's layer, matching the arrows set just above.
        cursor.set_layer(m_layer);
    }

    public override void start_in_before()
    {
        if (this.mArrowObject != null)
        {
            // Arrow animation clips are set only when the arrow object exists.
            this.mArrowObject.SetAnimClip("001", true);
            this.mArrowObject.AddAnimClip("002", true);
        }
    }

    public override void start_in_after()
    {
        // Applies the stored cursor visibility now, because set_visible_cursor does not reach the
        // cursor while menu_prefab is null.
        cursor.set_vibisle_cursor(visible_cursor);
    }

    public override void release()
    {
        // The cursor is its own prefab, so it is hidden explicitly before the base release runs.
        cursor.set_visible(false);
        base.release();
    }

    public override void release_after()
    {
        CUiManager.release_file("parts_select_Lshita");
        CUiManager.release_file("arrow_select_Lshita");

        CUiManager.remove_prefab(this);

        // This list's objects are deleted first; then the cursor goes through its own release
        // path.
        this.menu_prefab.Delete();
        if (this.mArrowObject != null)
            this.mArrowObject.Delete();
        cursor.release();
    }

    public override void update()
    {
    }

    public void set_material_chara(int list_no, int chara_id)
    {
        // An id of -1 clears the slot: the icon and the index-20 object are hidden, and the
        // background and frame UV are set to 5.
        if (-1 == chara_id)
        {
            this.menu_object[5 + list_no].SetVisible(false);
            this.menu_object[10 + list_no].SetUV(5f, 0.0f);
            this.menu_object[15 + list_no].SetUV(5f, 0.0f);
            this.menu_object[20 + list_no].SetVisible(false);
        }

        // Any negative id stops here. -1 has already cleared the slot, while other negative values
        // leave the slot as it was.
        if (0 > chara_id)
            return;

        // The character data supplies Picture for the texture and Rarity for the UV.
        GDChara data = new GDChara(chara_id);

        this.menu_object[5 + list_no].SetVisible(true);
        UnityEngine.Texture2D tex = null;

        if (mIsCaptureTex)
        {
            tex = CUiManager.create_texture(UT.GetCharaBigPath2(data.Picture));
        }
        else
        {
            // Picture is zero-padded to three digits, so Picture 7 loads icon_charabig007 from the
            // tex_icon_chara pack.
            string name = "icon_charabig" + string.Format("{0:D3}", data.Picture);

            tex = CUiManager.create_texture_pack(name, "ui_tex/tex_icon_chara");
        }

        this.menu_object[5 + list_no].SetTexture(tex);
        // Rarity becomes the horizontal UV value of both background and frame, the same coordinate
        // the empty case sets to 5.
        this.menu_object[10 + list_no].SetUV((float)data.Rarity, 0f);
        this.menu_object[15 + list_no].SetUV((float)data.Rarity, 0f);
        this.menu_object[20 + list_no].SetVisible(false);
    }

    public void set_material_parts(int list_no, int parts_id)
    {
        if (-1 == parts_id)
        {
            this.menu_object[5 + list_no].SetVisible(false);
            this.menu_object[10 + list_no].SetUV(5f, 0.0f);
            this.menu_object[15 + list_no].SetUV(5f, 0.0f);
            this.menu_object[20 + list_no].SetVisible(false);
        }

        // As in set_material_chara, negative values other than -1 change nothing.
        if (0 > parts_id)
            return;

        // Only the first entry of the returned array is used to build the item data.
        _ST_ITEM[] child_parts = UserWork.GetPartsWithChild(parts_id);

        GDCItemData item_data = new GDCItemData((int)child_parts[0].no);

        this.menu_object[5 + list_no].SetVisible(true);

        string model;
        UnityEngine.Texture2D tex = null;

        // The capture branch tests the Get accessors in the order cunit, engine, syasi and takes
        // the first non-null one; anything else is treated as a HEIKI item.
        if (mIsCaptureTex)
        {
            var cUnitData = item_data.GetST_CUNIT();
            var engineData = item_data.GetST_ENGINE();
            var syasiData = item_data.GetST_SYASI();
            var heikiData = item_data.GetST_HEIKI();

            if (cUnitData != null)
                tex = CUiManager.create_texture(UT.GetCUnitPath2(cUnitData.model));
            else if (engineData != null)
                tex = CUiManager.create_texture(UT.GetEnginePath2(engineData.model));
            else if (syasiData != null)
                tex = CUiManager.create_texture(UT.GetSyasiPath2(syasiData.Model()));
            else
                tex = CUiManager.create_texture(UT.GetPartsPath2(heikiData.model));
        }
        else
        {
            if (item_data.IsST_CUNIT())
            {
                // Unit, engine and HEIKI models are padded to four digits and chassis models to
                // two. So unit model 12 loads icon_cunit0012, while chassis model 3 loads
                // icon_chassis03.
                model = string.Format("{0:D4}", item_data.GetST_CUNIT().model);

                string name = "icon_cunit" + model;

                tex = CUiManager.create_texture_pack(name, "ui_tex/tex_icon_cunit");
            }
            else if (item_data.IsST_ENGINE())
            {
                model = string.Format("{0:D4}", item_data.GetST_ENGINE().model);

                string name = "icon_engine" + model;

                tex = CUiManager.create_texture_pack(name, "ui_tex/tex_icon_engine");
            }
            else if (item_data.IsST_SYASI())
            {
                model = string.Format("{0:D2}", item_data.GetST_SYASI().Model());

                string name = "icon_chassis" + model;

                tex = CUiManager.create_texture_pack(name, "ui_tex/tex_icon_chassis");
            }
            else
            {
                model = string.Format("{0:D4}", item_data.GetST_HEIKI().model);

                string name = "icon_parts" + model;
                tex = CUiManager.create_texture_pack(name, "ui_tex/tex_icon_parts");
            }
        }

        this.menu_object[5 + list_no].SetTexture(tex);
        // RareLevel drives the background and frame UV, just as Rarity does for characters.
        this.menu_object[10 + list_no].SetUV((float)(item_data.RareLevel), 0f);
        this.menu_object[15 + list_no].SetUV((float)item_data.RareLevel, 0f);
        this.menu_object[20 + list_no].SetVisible(false);
    }

    public void set_visible_left_arrow(bool is_visible)
    {
        // The flag is recorded even without arrows, so create() can apply it later.
        arrow_visible_left = is_visible;

        if (this.mArrowObject == null)
            return;

        // Index 1 is LEFT_ARROW in eARROW_CHILD_ID. Visibility and touch are switched together.
        this.arrow_object[1].SetVisible(arrow_visible_left, false);
        this.arrow_object[1].SetTouchEnabled(arrow_visible_left);
    }

    public void set_visible_right_arrow(bool is_visible)
    {
        arrow_visible_right = is_visible;

        if (this.mArrowObject == null)
            return;

        // Index 0 is RIGHT_ARROW in eARROW_CHILD_ID.
        this.arrow_object[0].SetVisible(arrow_visible_right, false);
        this.arrow_object[0].SetTouchEnabled(arrow_visible_right);
    }

    public void set_pos_cursor(int list_no)
    {
        // list_no must be 0 to 4, the range of the cursor's position table.
        cursor.set_cursor(list_no);
    }

    public void set_visible_cursor(bool is_visible)
    {
        visible_cursor = is_visible;

        // Before create() the value is only stored; start_in_after passes it on to the cursor.
        if (this.menu_prefab == null)
            return;

        cursor.set_vibisle_cursor(is_visible);
    }
}
