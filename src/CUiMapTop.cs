/// <summary>
/// 地図トップ用UI
/// </summary>
public class CUiMapTop : CUiPrefab
{
    /// <summary>
    /// Indexes m_num; the metal detector count is its only entry.
    /// </summary>
    enum eNUM_ID
    {
        /// <summary>メタル探知機数</summary>
        NUM_METAL = 0,

        MAX
    }

    TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];

    /// <summary>オブジェクトの番号を格納</summary>
    /// <summary>
    /// Touch ids of the map buttons (MAP01 = 16 is the detector).
    /// </summary>
    public enum OBJECT_ID
    {
        CMD_SEARCH = (int)BTN_ID.MAP02,
        CMD_KIRIFUDA = (int)BTN_ID.CARD01,
    }

    /// <summary>
    /// Indexes menu_object; create pairs each value with a child object name, so the list and the
    /// enum must stay in step.
    /// </summary>
    enum eOBJECT_ID
    {
        /// <summary>メニューボタン</summary>
        BUTTON_MENU = 0,
        /// <summary>探知機ボタン</summary>
        BUTTON_TANCHIKI,
        /// <summary>探知機下</summary>
        TANCHIKI_SHITA,
        /// <summary>現在の車マーク</summary>
        CURRENT_LDC,
        /// <summary>次の車マーク</summary>
        NEXT_LDC,

        //ここは画面ないエフェクト(できれば同じ数に)
        MAP_START,    //地図開始
        /// <summary>
        /// The effect entries are hidden or stopped in create and started only by the map_ methods
        /// below.
        /// </summary>
        MAP_CLEAR,    //地図クリア
        FEVER_PLAY,   //ふぃーばー残演出
        FEVER_EFF,    //芽で
        FEVER_BACK,   //ふぃーばー
        PAR_01,
        PAR_02,
        PAR_03,
        PAR_04,
        PAR_05,

        MAX
    }

    /// <summary>コンストラクタ</summary>
    public CUiMapTop()
    {
    }

    /// <summary>初期化</summary>
    public override void initialize()
    {
        // Only registers the panel with the manager; the asset is loaded in load and built in
        // create.
        CUiManager.add_prefab(this);//マネージャに登録
    }

    /// <summary>ロード</summary>
    public override void load()
    {
        CUiManager.load_file("mapui");
    }

    /// <summary>作成</summary>
    public override void create()
    {
        menu_prefab = CUiManager.create_object("mapui");

        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        FindList[] list = new FindList[]
        {
            new FindList((int)eOBJECT_ID.BUTTON_MENU, "btn_tn_menu"),
            new FindList((int)eOBJECT_ID.BUTTON_TANCHIKI, "btn_tanchiki"),
            new FindList((int)eOBJECT_ID.TANCHIKI_SHITA, "tanchiki_shita"),
            new FindList((int)eOBJECT_ID.CURRENT_LDC, "ui_currentloc"),
            new FindList((int)eOBJECT_ID.NEXT_LDC, "ui_nextloc"),

            //演出
            new FindList((int)eOBJECT_ID.MAP_START, "eff_mapstart" ),
            new FindList((int)eOBJECT_ID.MAP_CLEAR, "eff_mapclear" ),
            new FindList((int)eOBJECT_ID.FEVER_PLAY,"eff_mapfever_loop"),
            new FindList((int)eOBJECT_ID.FEVER_EFF, "eff_mapfever" ),
            new FindList((int)eOBJECT_ID.FEVER_BACK,"fever_black_back" ),

            new FindList((int)eOBJECT_ID.PAR_01,"Particle_top" ),
            new FindList((int)eOBJECT_ID.PAR_02,"Particle_left" ),
            new FindList((int)eOBJECT_ID.PAR_03,"Particle_right" ),
            new FindList((int)eOBJECT_ID.PAR_04,"Particle_kira" ),
            new FindList((int)eOBJECT_ID.PAR_05,"Particle_mozi" ),
        };
        FindList.Set(menu_prefab, ref menu_object, list);

        // Outside the tutorial, the detector button's child T_btn_tnchi is moved to z = -100 when
        // it is found.
        if (!Menu.IsTutorial())
        {
            UnityEngine.GameObject button_info = menu_object[(int)eOBJECT_ID.BUTTON_TANCHIKI].FindObject("T_btn_tnchi");
            if(button_info != null)
            UT.SetPosZ(button_info,-100);
        }
        
        //数値（テクスチャ）
        m_num[(int)eNUM_ID.NUM_METAL] = TextureNum.Find(menu_prefab, "tanchiki_nokori");
         
        
        // エフェクト類
        menu_object[(int)eOBJECT_ID.NEXT_LDC].SetVisible(false);
        // Effects are hidden and every particle system stopped, so nothing plays until a map_
        // method asks for it.
        menu_object[(int)eOBJECT_ID.MAP_START].SetVisible(false);
        menu_object[(int)eOBJECT_ID.MAP_CLEAR].SetVisible(false);
        menu_object[(int)eOBJECT_ID.FEVER_PLAY].SetVisible(false);
        menu_object[(int)eOBJECT_ID.FEVER_EFF].SetVisible(false);
        menu_object[(int)eOBJECT_ID.FEVER_BACK].SetVisible(false);

        menu_object[(int)eOBJECT_ID.PAR_01].GetParticleSystem().Stop(); 
        menu_object[(int)eOBJECT_ID.PAR_02].GetParticleSystem().Stop(); 
        menu_object[(int)eOBJECT_ID.PAR_03].GetParticleSystem().Stop(); 
        menu_object[(int)eOBJECT_ID.PAR_04].GetParticleSystem().Stop(); 
        menu_object[(int)eOBJECT_ID.PAR_05].GetParticleSystem().Stop(); 

        // Passing -1 reads the current count from the inventory.
        update_metal_detector(-1);
    }

    /// <summary>解放された後に呼ばれます</summary>
    public override void release_after()
    {
        CUiManager.remove_prefab(this);//マネージャから外す
        CUiManager.release_file("mapui");//フォルダ名
        menu_prefab.Delete();
    }

    public override void start_in_before()
    {
        // Effect animations are stopped before the panel animates in.
        menu_object[(int)eOBJECT_ID.MAP_START].StopAnim();
        menu_object[(int)eOBJECT_ID.MAP_CLEAR].StopAnim();
        menu_object[(int)eOBJECT_ID.FEVER_PLAY].StopAnim();
        menu_object[(int)eOBJECT_ID.FEVER_EFF].StopAnim();
        menu_object[(int)eOBJECT_ID.FEVER_BACK].StopAnim();

    }

    /// <summary>更新</summary>
    public override void update()
    {
        // m_tutorial_btn is a one-shot request: each branch resets it to NONE, so its change is
        // applied on one frame only.
        if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_MENU)
        {
            Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
            InputManager.SetTouchObjChk(menu_object[(int)eOBJECT_ID.BUTTON_MENU].m_obj);
        }
        else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_MENU2)
        {
            // MAP_MENU2 also moves the menu button to USER_2 at z = -1300; MAP_MENU3 later puts it
            // back on USER_1 at z = -100.
            Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
            GameObject2 obj = menu_object[(int)eOBJECT_ID.BUTTON_MENU];
            InputManager.SetTouchObjChk(obj.m_obj);
            obj.SetLayer(LAYER.USER_2);
            obj.SetPosZ(-1300);
        }
        else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_MENU3)
        {
            Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
            GameObject2 obj = menu_object[(int)eOBJECT_ID.BUTTON_MENU];
            obj.SetLayer(LAYER.USER_1);
            obj.SetPosZ(-100);
        }
    }

    /// <summary>
    /// メタル探知機の数を更新する
    /// </summary>
    /// <param name="num">数(-1なら入力してある数を使う)</param>
    public void update_metal_detector(int num)
    {
        // -1 works as a flag for "read the count"; any other value, including 0, is shown as
        // given.
        if (num == -1)
        {
            num = UserWork.GetItemNum((int)eTOWN_SERIAL.ITEM_METAL);
        }

        m_num[(int)eNUM_ID.NUM_METAL].SetNum(num);
    }

    /// <summary>
    /// 次の地図をセットします
    /// </summary>
    public void set_next_piece(bool unlock)
    {
        GameObject2 obj = menu_object[(int)eOBJECT_ID.NEXT_LDC];
        // Unlocking plays 001, queues 002 after it and shows the mark. Otherwise only clip 003 is
        // set and visibility is left unchanged.
        if (unlock)
        {
            obj.SetAnimClip("001");
            obj.AddAnimClip("002");
            obj.SetVisible(true);
        }
        else
        {
            obj.SetAnimClip("003");
        }
    }


    /// <summary>指定したオブジェクトを探す</summary>
    /// <param name="str">オブジェクトの名前</param>
    public UnityEngine.GameObject find_object(string str)
    {
        // Searches only inside this panel's instantiated prefab.
        return menu_prefab.FindObject(str);
    }

    public void in_menu()
    {
        // Plays the entry clips and enables touch on the menu and detector buttons; out_menu plays
        // the exit clips and disables both.
        menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetAnimClip("001");
        menu_object[(int)eOBJECT_ID.BUTTON_TANCHIKI].SetAnimClip("001");
        menu_object[(int)eOBJECT_ID.TANCHIKI_SHITA].SetAnimClip("001");

        menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetTouchEnabled(true);
        menu_object[(int)eOBJECT_ID.BUTTON_TANCHIKI].SetTouchEnabled(true);
    }

    public void out_menu()
    {
        menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetAnimClip("004");
        menu_object[(int)eOBJECT_ID.BUTTON_TANCHIKI].SetAnimClip("005");
        menu_object[(int)eOBJECT_ID.TANCHIKI_SHITA].SetAnimClip("003");

        menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetTouchEnabled(false);
        menu_object[(int)eOBJECT_ID.BUTTON_TANCHIKI].SetTouchEnabled(false);
    }

    /// <summary>
    /// メニューボタンが使えるか設定する
    /// </summary>
    /// <param name="set">使えるか</param>
    public void set_enable_search_menu(bool set)
    {
        // Enabled means full white and touchable; disabled means half grey and untouchable. The
        // detector button is not affected.
        if (set)
        {
            menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetColorRGB(new UnityEngine.Color(1, 1, 1, 1));
            menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetTouchEnabled(true);
        }
        if (!set)
        {
            menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1));
            menu_object[(int)eOBJECT_ID.BUTTON_MENU].SetTouchEnabled(false);
        }

    }
    /// <summary>
    /// MAP　地図開始
    /// </summary>
    public void map_start()
    {
        // Plays at double speed; callers can poll is_end_map_start to see when it finishes.
        menu_object[(int)eOBJECT_ID.MAP_START].SetVisible(true);
        menu_object[(int)eOBJECT_ID.MAP_START].SetAnimClip(null);
        menu_object[(int)eOBJECT_ID.MAP_START].SetAnimSpeed(2.0f);
    }
    /// <summary>
    /// MAP　地図クリア
    /// </summary>
    public void map_clear()
    {
        menu_object[(int)eOBJECT_ID.MAP_CLEAR].SetVisible(true);
        menu_object[(int)eOBJECT_ID.MAP_CLEAR].SetAnimClip(null);
    }
    /// <summary>
    /// MAP　フィーバー
    /// </summary>
    public void map_fever()
    {
        // Shows the effect and its dark background together, but is_end_map_fever tracks only
        // FEVER_EFF.
        menu_object[(int)eOBJECT_ID.FEVER_EFF].SetVisible(true);
        menu_object[(int)eOBJECT_ID.FEVER_EFF].SetAnimClip(null);

        menu_object[(int)eOBJECT_ID.FEVER_BACK].SetVisible(true);
        menu_object[(int)eOBJECT_ID.FEVER_BACK].SetAnimClip(null);
    }
    /// <summary>
    /// MAP　フィーバー連鎖
    /// </summary>
    public void map_fever_small(bool set = false)
    {
        // true shows and plays the loop; false hides it and stops its animation.
        if (set)
        {
            menu_object[(int)eOBJECT_ID.FEVER_PLAY].SetVisible(true);
            menu_object[(int)eOBJECT_ID.FEVER_PLAY].SetAnimClip(null);
        }
        if (!set)
        {
            menu_object[(int)eOBJECT_ID.FEVER_PLAY].SetVisible(false);
            menu_object[(int)eOBJECT_ID.FEVER_PLAY].StopAnim();
        }
    }

    /// <summary>
    /// MAP　地図開始終ったか
    /// </summary>
    public bool is_end_map_start()
    {
        // These checks only read animation state, so they are meant to be polled after the
        // matching map_ call.
        return menu_object[(int)eOBJECT_ID.MAP_START].IsAnimEnd();
    }
    /// <summary>
    /// MAP　地図クリア終ったか
    /// </summary>
    public bool is_end_map_clear()
    {
        return menu_object[(int)eOBJECT_ID.MAP_CLEAR].IsAnimEnd();
    }
    /// <summary>
    /// MAP　フィーバー終ったか
    /// </summary>
    public bool is_end_map_fever()
    {
        return menu_object[(int)eOBJECT_ID.FEVER_EFF].IsAnimEnd();
    }

}
