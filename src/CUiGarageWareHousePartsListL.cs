/*
 * Shows the detail pane for one stored part: a 3D preview, three label/value status rows, a
 * lock-key icon and a part-type icon whose frame is chosen by UV offset. initialize registers the
 * prefab and sets the default render layer and depth. load pulls in the screen files and the tank
 * model of every owned chassis, and create binds the scene objects and text fields; release and
 * release_after undo both. Each set_parts_data call tears down the previous preview, builds a tank
 * or parts view according to the item category, and then fills the status rows through
 * set_status_under_serial. A preview built before the opening animation ends stays hidden until
 * start_in_after shows it.
 */
using static UCSS;

public class CUiGarageWareHousePartsListL : CUiPrefab
{
    /// <summary>
    /// Indices into menu_object; MAX sizes the array built in create.
    /// </summary>
    private enum eOBJECT_ID
    {
        WINDOW,
        LOCK_KEY,
        PARTS_TYPE,

        MAX,
    }

    /// <summary>
    /// Indices into m_text; create binds each entry to a named text object in the prefab, and MAX
    /// sizes the array.
    /// </summary>
    private enum eTEXT_ID
    {
        TEXT_ST_NAME_01,
        TEXT_ST_NAME_02,
        TEXT_ST_NAME_03,
        TEXT_STATUS_01,
        TEXT_STATUS_02,
        TEXT_STATUS_03,
        TEXT_CORON_01,
        TEXT_CORON_02,
        TEXT_CORON_03,

        TEXT_GAITOU_NASI,

        MAX,
    }

    /// <summary>
    /// At most one of m_pUiParts and m_pCUiTank is set after set_parts_data, because release_parts
    /// clears both before one branch builds a preview; both stay null when the item matches none of
    /// the four categories.
    /// </summary>
    private CUiParts m_pUiParts;

    private CUiTank m_pCUiTank;

    private Text[] m_text = new Text[(int) eTEXT_ID.MAX];

    /// <summary>
    /// Layer and depth handed to each preview object when it is built, so a change made through
    /// set_parts_camera_layer_depth reaches only previews built afterwards.
    /// </summary>
    private LAYER m_Layer;
    private int m_Depth;
    /// <summary>
    /// -1 means no slot was given; create replaces it with 0.
    /// </summary>
    private int m_CurrentSlotIdx;

    public CUiGarageWareHousePartsListL()
    {
    }

    /// <summary>
    /// Must run before load and create, since it registers this prefab with CUiManager and sets the
    /// layer and depth that the previews use.
    /// </summary>
    public void initialize(int slotIdx = -1)
    {
        CUiManager.add_prefab(this);
        m_Layer = LAYER.USER_1;
        m_Depth = 2;
        m_CurrentSlotIdx = slotIdx;
    }

    public override void load()
    {
        CUiManager.load_file("soko_parts_sell",
            "textmesh");
        CUiManager.load_file_pack("parts");
        // The tank model of every owned chassis is loaded here; release_after unloads the same set
        // through UnLoadTankFromParts.
        LoadTankFromParts();
    }

    public override void create()
    {
        menu_prefab = CUiManager.create_object("soko_parts_sell");
        menu_object = new GameObject2[(int) eOBJECT_ID.MAX];
        menu_object[(int) eOBJECT_ID.WINDOW] = (new GameObject2(menu_prefab.FindObject("bg_left00_sou")));
        menu_object[(int) eOBJECT_ID.LOCK_KEY] = (new GameObject2(menu_prefab.FindObject("keyL_big")));
        menu_object[(int) eOBJECT_ID.PARTS_TYPE] = (new GameObject2(menu_prefab.FindObject("text_kuruma_kihon_top")));

        // Binds each eTEXT_ID slot to a child text object by name; all later SetText and
        // SetVisible calls index m_text by the same ids.
        FindList.Text(menu_prefab, ref m_text,
            new FindList((int) eTEXT_ID.TEXT_ST_NAME_01, "kurumapage_kihonSP"),
            new FindList((int) eTEXT_ID.TEXT_ST_NAME_02, "kurumapage_ananokazu"),
            new FindList((int) eTEXT_ID.TEXT_ST_NAME_03, "kurumapage_juuryou"),
            new FindList((int) eTEXT_ID.TEXT_STATUS_01, "kurumapage_kihonSPnum"),
            new FindList((int) eTEXT_ID.TEXT_STATUS_02, "kurumapage_ananokazunum"),
            new FindList((int) eTEXT_ID.TEXT_STATUS_03, "kurumapage_juuryounum"),
            new FindList((int) eTEXT_ID.TEXT_CORON_01, "kurumapage_coron01"),
            new FindList((int) eTEXT_ID.TEXT_CORON_02, "kurumapage_coron02"),
            new FindList((int) eTEXT_ID.TEXT_CORON_03, "kurumapage_coron03"),

            new FindList((int) eTEXT_ID.TEXT_GAITOU_NASI, "text_item_none")
        );

        // Placeholder text until set_parts_data fills the rows; the third name row keeps whatever
        // text the prefab holds.
        m_text[(int) eTEXT_ID.TEXT_ST_NAME_01].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_ST_NAME_02].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_STATUS_01].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_STATUS_02].SetText("---");
        m_text[(int) eTEXT_ID.TEXT_STATUS_03].SetText("---");

        if (m_CurrentSlotIdx == -1)
        {
            m_CurrentSlotIdx = 0;
        }
    }

    /// <summary>
    /// Previews built while the opening animation was running were hidden in set_parts_data and are
    /// shown here. The no-match message starts hidden, and set_parts_data shows it again for a
    /// negative serial.
    /// </summary>
    public override void start_in_after()
    {
        if (m_pUiParts != null)
        {
            m_pUiParts.set_visible(true);
        }

        if (m_pCUiTank != null)
        {
            m_pCUiTank.set_visible(true);
        }

        m_text[(int) eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(false);
    }

    /// <summary>
    /// Frees the preview objects and nulls the references, so a later release_parts call skips
    /// them, before the base release runs.
    /// </summary>
    public override void release()
    {
        if (m_pUiParts != null)
        {
            m_pUiParts.release();
            m_pUiParts = null;
        }

        if (m_pCUiTank != null)
        {
            m_pCUiTank.release();
            m_pCUiTank = null;
        }

        base.release();
    }

    /// <summary>
    /// Releases the screen files, unregisters the prefab, unloads every owned chassis model, and
    /// deletes the prefab instance last.
    /// </summary>
    public override void release_after()
    {
        CUiManager.release_file("soko_parts_sell");
        CUiManager.release_file_pack("parts");

        CUiManager.remove_prefab(this);

        //全戦車消去
        UnLoadTankFromParts();

        menu_prefab.Delete();
    }

    /// <summary>
    /// Rebuilds the whole pane for one serial. Trace for a chassis: the old preview is released,
    /// the no-match text is hidden, a CUiTank is built with the stored layer and depth and hidden
    /// if the animation is still running, the lock frame is chosen, and then the status rows are
    /// rewritten.
    /// </summary>
    public void set_parts_data(int serial)
    {
        _ST_ITEM item = UserWork.GetParts(serial);
        GDCItemData itemData = new GDCItemData(item.no);

        // Clears any earlier tank or parts preview so only one model is shown.
        release_parts();

        if (serial < 0)
        {
            //該当なしメッセージを表示する
            m_text[(int) eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(true);
        }
        else
        {
            //該当なしメッセージを非表示にする
            m_text[(int) eTEXT_ID.TEXT_GAITOU_NASI].SetVisible(false);
        }

        // The category picks the preview. A chassis uses the tank viewer with its own camera
        // rectangle, a weapon is shown by item number in its weapon colour, and a C unit or engine
        // loads the model taken from its item data. An item matching none of these gets no
        // preview.
        if (itemData.IsST_SYASI())
        {
            m_pCUiTank = new CUiTank();
            m_pCUiTank.initialize(m_Layer, true, true, m_Depth);
            m_pCUiTank.add_tank_serial(serial, 0, -160, 0, 1.8f);
            m_pCUiTank.set_camera_rect(12f, 174f, 550f, 263f);

            // Called before the opening animation finishes, the model stays hidden until
            // start_in_after makes it visible.
            if (!is_anim_end())
            {
                m_pCUiTank.set_visible(false);
            }
        }
        else if (itemData.IsST_HEIKI())
        {
            m_pUiParts = new CUiParts();
            m_pUiParts.initialize(m_Layer, true, true, m_Depth);
            m_pUiParts.add_parts_souko(item.no);
            m_pUiParts.set_color(item.HeikiColor);

            if (!is_anim_end())
            {
                m_pUiParts.set_visible(false);
            }
        }
        else if (itemData.IsST_CUNIT())
        {
            m_pUiParts = new CUiParts();
            m_pUiParts.initialize(m_Layer, true, true, m_Depth);
            m_pUiParts.add_cunit(itemData.GetST_CUNIT().model, -12, 3, 0, 1f);

            if (!is_anim_end())
            {
                m_pUiParts.set_visible(false);
            }
        }
        else if (itemData.IsST_ENGINE())
        {
            m_pUiParts = new CUiParts();
            m_pUiParts.initialize(m_Layer, true, true, m_Depth);
            m_pUiParts.add_engine(itemData.GetST_ENGINE().model, -12, 3, 0, 1f);

            if (!is_anim_end())
            {
                m_pUiParts.set_visible(false);
            }
        }

        // ロックボタンの表示設定
        if (item.HasPossessFlag2)
        {
            // Lock icon frame: UV row 0 when HasPossessFlag2 is set, row 1 otherwise.
            menu_object[(int) eOBJECT_ID.LOCK_KEY].SetUV(0f, 0f);
        }
        else
        {
            menu_object[(int) eOBJECT_ID.LOCK_KEY].SetUV(0f, 1f);
        }

        // ステータスなどの表示
        set_status_under_serial(serial);
    }

    /// <summary>
    /// Fills the three label/value rows and picks the part-type icon frame. Serials of 0 or below
    /// show dashes and frame 15, then return before any item lookup.
    /// </summary>
    public void set_status_under_serial(int serial)
    {
        // Set again on every call because the engine branch blanks it.
        m_text[(int) eTEXT_ID.TEXT_CORON_03].SetText("\n:");
        if (serial <= 0)
        {
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_01].SetText("----");
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_02].SetText("----");
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_03].SetText("----");
            m_text[(int) eTEXT_ID.TEXT_STATUS_01].SetText("--");
            m_text[(int) eTEXT_ID.TEXT_STATUS_02].SetText("--");
            m_text[(int) eTEXT_ID.TEXT_STATUS_03].SetText("--");
            menu_object[(int) eOBJECT_ID.PARTS_TYPE].SetUV(0f, 15f);

            return;
        }

        _ST_ITEM item = UserWork.GetParts(serial);
        GDCItemData itemData = new GDCItemData(item.no);
        // The third label is set for every item. If the item matches none of the branches below,
        // rows 1 and 2 keep the text from the previous call.
        m_text[(int) eTEXT_ID.TEXT_ST_NAME_03].SetText("重量");

        if (itemData.IsST_SYASI())
        {
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_01].SetText("基本SP");
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_02].SetText("穴の数");
            // The value is truncated to int before display.
            m_text[(int) eTEXT_ID.TEXT_STATUS_01].SetText(((int) item.CalcMaxSP()).ToString());
            m_text[(int) eTEXT_ID.TEXT_STATUS_02].SetText(((int) item.para3[0]).ToString());
            // The weight row uses the same scaling in every branch: GetWeight times 0.01 with a
            // "t" suffix, so a raw 250 becomes "2.50t" under the "f" format's usual two decimal
            // digits.
            m_text[(int) eTEXT_ID.TEXT_STATUS_03].SetText((itemData.GetWeight() * 0.01f).ToString("f") + "t");
            menu_object[(int) eOBJECT_ID.PARTS_TYPE].SetUV(0f, 0f);
        }
        else if (itemData.IsST_CUNIT())
        {
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_01].SetText("攻撃ボーナス");
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_02].SetText("守備ボーナス");
            m_text[(int) eTEXT_ID.TEXT_STATUS_01].SetText(item.CalcCUnitMeicyu());
            m_text[(int) eTEXT_ID.TEXT_STATUS_02].SetText(item.CalcCUnitKaihi());
            m_text[(int) eTEXT_ID.TEXT_STATUS_03].SetText((itemData.GetWeight() * 0.01f).ToString("f") + "t");
            // Icon frame per category: chassis 0, engine 1, C unit 4, weapon 15, which is also the
            // frame for an empty serial.
            menu_object[(int) eOBJECT_ID.PARTS_TYPE].SetUV(0f, 4f);
        }
        else if (itemData.IsST_ENGINE())
        {
            // An engine shows a single value row, so the second label, the second value and the
            // third colon text are blanked. Engine power is scaled by 0.01 with a "t" suffix, the
            // same as weight.
            m_text[(int) eTEXT_ID.TEXT_CORON_03].SetText(string.Empty);
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_01].SetText("積載量");
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_02].SetText(string.Empty);
            m_text[(int) eTEXT_ID.TEXT_STATUS_01].SetText((item.CalcEnginePower() * 0.01f).ToString("f") + "t");
            m_text[(int) eTEXT_ID.TEXT_STATUS_02].SetText(string.Empty);
            m_text[(int) eTEXT_ID.TEXT_STATUS_03].SetText((itemData.GetWeight() * 0.01f).ToString("f") + "t");
            menu_object[(int) eOBJECT_ID.PARTS_TYPE].SetUV(0f, 1f);
        }
        else if (itemData.IsST_HEIKI())
        {
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_01].SetText("戦闘力");
            m_text[(int) eTEXT_ID.TEXT_ST_NAME_02].SetText("攻撃力");
            m_text[(int) eTEXT_ID.TEXT_STATUS_01].SetText(item.CalcWeaponTotalPower());
            m_text[(int) eTEXT_ID.TEXT_STATUS_02].SetText(item.CalcWeaponAttack());
            m_text[(int) eTEXT_ID.TEXT_STATUS_03].SetText((itemData.GetWeight() * 0.01f).ToString("f") + "t");
            menu_object[(int) eOBJECT_ID.PARTS_TYPE].SetUV(0f, 15f);
        }
    }

    /// <summary>
    /// Releases and nulls whichever preview exists; does nothing when neither is set.
    /// </summary>
    public void release_parts()
    {
        if (m_pCUiTank != null)
        {
            m_pCUiTank.release();
            m_pCUiTank = null;
        }

        if (m_pUiParts != null)
        {
            m_pUiParts.release();
            m_pUiParts = null;
        }
    }

    /// <summary>
    /// Only stores the values; an existing preview keeps its layer and depth until the next
    /// set_parts_data call.
    /// </summary>
    public void set_parts_camera_layer_depth(LAYER layer, int depth)
    {
        m_Layer = layer;
        m_Depth = depth;
    }

    /// <summary>
    /// この画面で使う可能性がある戦車のプレハブを全部読み込む
    /// </summary>
    private void LoadTankFromParts()
    {
        // Queries the owned parts restricted to the chassis category, sorted by rarity. Each entry
        // whose item data passes IsST_SYASI has its tank model loaded, and any entry that fails
        // the check is skipped.
        var sortConfig = new UserWork.SortConfig();
        var Catego = new[] {ITEM_CATEGO.CATEGO_T_SYASI};
        sortConfig.SortFunc[0] = UserWork.PartsSorter.Rarity;
        var orgData = UserWork.GetPartsList(sortConfig, Catego);

        foreach (var id in orgData)
        {
            var item = UserWork.GetParts(id);
            var itd = new GDCItemData(item.no);

            // 車種セットかどうか
            if (!itd.IsST_SYASI())
            {
                continue;
            }

            CUiManager.load_file_tank_direct(itd.GetST_SYASI().Model());
        }
    }

    /// <summary>
    /// この画面で使った可能性がある戦車のプレハブを全部破棄する
    /// </summary>
    private void UnLoadTankFromParts()
    {
        // Runs the same query again instead of keeping what was loaded, so the models released are
        // those of the chassis owned at release time.
        var sortConfig = new UserWork.SortConfig();
        var Catego = new[] {ITEM_CATEGO.CATEGO_T_SYASI};
        sortConfig.SortFunc[0] = UserWork.PartsSorter.Rarity;
        var orgData = UserWork.GetPartsList(sortConfig, Catego);

        foreach (var id in orgData)
        {
            var item = UserWork.GetParts(id);
            var itd = new GDCItemData(item.no);

            // 車種セットかどうか
            if (!itd.IsST_SYASI())
            {
                continue;
            }

            CUiManager.release_file_tank_direct(itd.GetST_SYASI().Model());
        }
    }
}
