/*
 * Shows the outcome of one or more draws as an animation, then as a touchable list of the items
 * obtained. The inputs are either serials of owned parts (garage draw) or item numbers (map
 * result). initialize or initialize_map builds one GachaData per result and drops repeated
 * first-get flags; load requests the prefabs, texture packs, per-result textures and chassis
 * models those results need; create instantiates the objects hidden and fills m_model_obj by
 * matching child names. update then advances the integer step once per call, through launch,
 * layout, reveal with a showcase for new items, and the list. Callers poll is_end_sell and
 * is_end_get, and release_after deletes what create and initialize_map made and releases what load
 * requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers with CUiManager.add_prefab in both initialize methods and unregisters in
/// release_after. update only logs until the inherited is_create check passes.
/// </summary>
public class CUiGarageGachaResult : CUiPrefab
{
    private const LAYER LAYER_MAP = LAYER.USER_4;
    private const LAYER LAYER_MAP_SUB = LAYER.USER_5;

    public CUiGarageGachaResult()
    {

    }

    /// <summary>
    /// Builds every display object for the results stored by initialize or initialize_map, using
    /// prefabs and textures that load requested, so it is meant to follow both. Objects start
    /// hidden and update decides when each appears. In map mode (is_create_map) it uses map
    /// prefabs, puts objects on LAYER.USER_4 instead of LAYER.USER_TUTORIAL and leaves the
    /// teleporter slots empty. Without store_mode it also adds the failure screen. It ends by
    /// setting need_create, which IsCreateEnd reports.
    /// </summary>
    public override void create()
    {
        // Only the garage screen hides the surrounding garage menu, status bar and return button
        // here. Step 50 calls set_enable_garage(true) to bring them back when the list appears.
        if (!is_create_map)
        {
            set_enable_garage(false);
        }

        // Eleven or more results add the bonus overlay. load requests "gacha_ensyutu_bonus" under
        // the same condition, and the same threshold sets need_bonus_anim below.
        if (gacha_num >= 11)
        {
            obj_bonus = CUiManager.create_object("gacha_ensyutu_bonus");
            obj_bonus.SetLayer(LAYER.UI);
        }

        // The result list differs by mode: the garage list goes on LAYER.UI, and the map result
        // list goes on LAYER.USER_4 together with the other map objects.
        if (!is_create_map)
        {
            obj_garhca_ichiran = CUiManager.create_object("gacha_item_ichiran");
            obj_garhca_ichiran.SetLayer(LAYER.UI);
        }
        else
        {
            obj_garhca_ichiran = CUiManager.create_object("map_tanchiki_kekka");
            obj_garhca_ichiran.SetLayer(LAYER.USER_4);
        }
        // Stays hidden and untouchable through the whole animation. Step 50 shows it and enables
        // touch, and steps 51 and 57 toggle it while a detail page is open.
        obj_garhca_ichiran.SetTouchEnabled(false);
        obj_garhca_ichiran.SetVisible(false);


        // Each FindList entry carries its target array index, so objs[0] is the cutin, objs[1] the
        // bonus image and objs[2] the effect. All three start hidden. Step 11 plays the cutin
        // before the last ball launch, and step 20 shows the image and the effect at the bonus
        // slot.
        if (gacha_num >= 11)
        {
            need_bonus_anim = true;
            GameObject[] objs = new GameObject[3];
            FindList.Set(obj_bonus, ref objs, new FindList[]
                {
                    new FindList(0,"bonus_cutin"),
                    new FindList(1,"bonus"),
                    new FindList(2,"bonus_item_effect")
                });

            obj_bonus_cutin = new GameObjectUI(objs[0]);
            obj_bonus_cutin.SetVisible(false);
            
            obj_bonus_img = new GameObjectUI(objs[1]);
            obj_bonus_img.SetVisible(false);

            obj_bonus_effect = new GameObjectUI(objs[2]);
            obj_bonus_effect.SetVisible(false);
        }

        // cam_gacha keeps the camera returned by GL.AddCameraEx. Step 40 switches it off while a
        // showcase model is on screen, step 44 switches it back on, and release_after hands it to
        // GL.DeleteCameraEx.
        Camera cam =GL.AddCameraEx();
        cam.transform.position = new Vector3(0, 24.0f, -70);
        cam.fieldOfView = 15.5f;
        cam.farClipPlane = 10000.0f;
        // Adds Unity layer 8 to whatever mask the camera already has. Map mode later overwrites
        // the whole mask with layer 12 alone.
        cam.cullingMask |= (1 << 8);
        cam.orthographic = true;
        this.cam_gacha = cam.gameObject.GetComponent<Camera>();

        // Holds the teleporter, rank titles, flashes and sparkle effects, which the child-name
        // scan below stores into m_model_obj. Step 20 hides this root again when the launch phase
        // ends.
        this.obj_gacha_ensyutu = CUiManager.create_object("gacha_ensyutu");
        this.obj_gacha_ensyutu.SetLayer(LAYER.UI);
        this.obj_gacha_ensyutu.SetVisible(false);

        //ガチャ演出
        this.m_model_obj = new GameObject2[(int)OBJ_ID.MAX];
        //光の玉セットアップ
        this.obj_gacha_blight_ball = new GameObject2[this.gacha_num];
        // One light_vanish object per result, indexed like gacha_data_list. Step 10 animates balls
        // inside obj_gacha_ensyutu instead. Step 20 places and shows these as the per-result
        // slots, and step 30 opens them one by one.
        for (int i = 0, num = this.obj_gacha_blight_ball.Length; i < num; i++)
        {
            this.obj_gacha_blight_ball[i] = CUiManager.create_object("light_vanish");
            this.obj_gacha_blight_ball[i].SetLayer(is_create_map ? LAYER.USER_4 : LAYER.USER_TUTORIAL);
            this.obj_gacha_blight_ball[i].SetVisible(false);
        }
        //結果アイコン準備
        this.obj_gacha_result_icon = new GameObject2[this.gacha_num];
        // One icon per result, in result order. Each icon's frame button stores its index j in
        // m_sub_id, and step 51 reads it back to find which result a touch belongs to.
        for (int j = 0, num = this.obj_gacha_result_icon.Length; j < num; j++)
        {
            this.obj_gacha_result_icon[j] = CUiManager.create_object("gacha_item_ichiran_iconf");
            this.obj_gacha_result_icon[j].SetLayer(is_create_map ? LAYER.USER_4 : LAYER.USER_TUTORIAL);
            this.obj_gacha_result_icon[j].SetVisible(false);

            this.obj_gacha_result_icon[j].FindObject("chara_select_icon_flame").GetComponent<ControlButton>().m_sub_id = j;
            GameObject img = this.obj_gacha_result_icon[j].FindObject("icon_chara");
            if (img != null)
            {
                // Reads the texture path that load_file_list added for result j, so that list is
                // expected to hold exactly one entry per result, in result order.
                GachaLoadList list = gacha_load_file_list[j];
                Texture2D texture = CUiManager.create_texture(list.m_name);
                if (texture != null)
                {
                    GameObject2 obj = new GameObject2(img);
                    obj.SetTexture(texture);
                    obj.SetColor(Color.white);
                }
            }
        }

        // Maps child names in obj_gacha_ensyutu to m_model_obj slots. The optional third value is
        // a visibility action applied when the child is found: 0 (the default) leaves visibility
        // as authored, -1 hides the child, and 1 would show it.
        GachaVisibleList[] vis_list =
        {
            new GachaVisibleList("kakimozi_item_rank01",OBJ_ID.RANK_NAME),
            new GachaVisibleList("kakimozi_item_rank02",OBJ_ID.RANK_NAME2),
            new GachaVisibleList("kakimozi_item_rank03",OBJ_ID.RANK_NAME3),
            new GachaVisibleList("kakimozi_item_rank04",OBJ_ID.RANK_NAME4),

            new GachaVisibleList("ef_flash_launch",OBJ_ID.FLASH),

            new GachaVisibleList("window_text_gacha",OBJ_ID.TEXT_WINDOW,-1),
            new GachaVisibleList("itemframe_back",OBJ_ID.ITEM_FRAME_BACK,-1),
            
            new GachaVisibleList("BG_item_get",OBJ_ID.BG_ITEM_GET,-1),
            new GachaVisibleList("item_get_flash_a",OBJ_ID.ITEM_GET_FLASH_A,-1),

            new GachaVisibleList("item_get_flash_b",OBJ_ID.ITEM_GET_FLASH_B,-1),
            new GachaVisibleList("item_get_flash_c",OBJ_ID.ITEM_GET_FLASH_C,-1),
            new GachaVisibleList("font_item_name",OBJ_ID.FONT_ITEM_NAME,-1),
            new GachaVisibleList("systemfont_back",OBJ_ID.FONT_BACK,-1),

            new GachaVisibleList("effect_particle_gacha_kira_01",OBJ_ID.KIRA),
            new GachaVisibleList("effect_particle_gacha_kira_02",OBJ_ID.KIRA2),
            new GachaVisibleList("effect_particle_gacha_kira_03",OBJ_ID.KIRA3),
            new GachaVisibleList("effect_particle_gacha_kira_04",OBJ_ID.KIRA4),
            new GachaVisibleList("effect_particle_gacha_line",OBJ_ID.KIRA_LINE),
            new GachaVisibleList("effect_particle_gacha_hexagon_01",OBJ_ID.KIRA_HEX)
        };

        // GetComponentsInChildren without arguments returns the root and its active descendants
        // only. A child that is inactive in the prefab is therefore not found, and its m_model_obj
        // slot stays null, which the later null checks on those slots allow for.
        Transform[] pt_list = this.obj_gacha_ensyutu.m_obj.GetComponentsInChildren<Transform>();
        foreach (Transform pt in pt_list)
        {
            GameObject obj = pt.gameObject;
            string name = obj.name;
            // The background exists in both modes but is only wired up on the garage screen. In
            // map mode it is left out of m_model_obj and only its collider is touched.
            if (name == "BG_gacha_ensyutu")
            {
                if (!is_create_map)
                {
                    GameObjectUI bg = new GameObjectUI(obj);
                    bg.SetVisible(true);
                    // The background and shadow texture names were chosen by pay type in
                    // load_file_tex. The second argument names the child that receives each
                    // texture.
                    bg.SetTexture(create_texture(this.str_bg), "BG_gacha_ensyutu_obj");
                    bg.SetTexture(create_texture(this.str_telepo_shadow), "telepo_shadow_obj");
                    Texture2D telepo_b = create_texture(this.str_telepo_b);
                    Transform[] btrans_list = obj.GetComponentsInChildren<Transform>();
                    // Each descendant whose name is one of the five listed teleporter parts is
                    // passed to UT.SetTexture with the telepo_b texture. Other descendants are
                    // left alone.
                    foreach (Transform btrans in btrans_list)
                    {
                        GameObject bobj = btrans.gameObject;
                        if (bobj.name == "telepo_B_L"
                            || bobj.name == "telepo_B_R"
                            || bobj.name == "telepo_F_L01"
                            || bobj.name == "telepo_F_L02"
                            || bobj.name == "telepo_F_R"
                            )
                        {
                            UT.SetTexture(bobj, telepo_b);
                        }
                    }
                    this.m_model_obj[(int)OBJ_ID.BG] = bg;
                }
                else
                {
                    // The BG slot stays null in map mode, so the BG branches of steps 20, 40 and
                    // 44 do nothing there. The BoxCollider on T_BG_gacha_ensyutu is disabled, so
                    // raycasts no longer hit the background.
                    GameObject obj1 = new GameObject2(obj).FindObject("T_BG_gacha_ensyutu");
                    if (obj1 != null)
                    {
                        BoxCollider col = obj1.GetComponent<BoxCollider>();
                        if (col != null)
                        {
                            col.enabled = false;
                        }
                    }
                }
            }
            else if (name == "takion_teleporter")
            {
                // The teleporter model and its flash are garage-only as well. The pay-type texture
                // goes onto the five named body parts, and the model starts on clip "Take 001".
                if (!is_create_map)
                {
                    GameObjectUI takion = new GameObjectUI(obj);
                    takion.SetVisible(true);
                    takion.SetAnimClip("Take 001", false);

                    Texture2D texture = create_texture(this.str_telepo_a);
                    Transform[] btrans_list = obj.GetComponentsInChildren<Transform>();
                    foreach (Transform btrans in btrans_list)
                    {
                        GameObject bobj = btrans.gameObject;
                        if (bobj.name == "teleporter_base"
                            || bobj.name == "teleporter_base_parts"
                            || bobj.name == "teleporter_body"
                            || bobj.name == "teleporter_body_parts"
                            || bobj.name == "teleporter_roof"
                            )
                        {
                            UT.SetTexture(bobj, texture);
                        }
                    }
                    this.m_model_obj[(int)OBJ_ID.TAKION] = takion;
                }
            }
            else if (name == "takion_teleporter_flash")
            {
                if (!is_create_map)
                {
                    GameObjectUI flash = new GameObjectUI(obj);
                    flash.SetVisible(true);
                    this.m_model_obj[(int)OBJ_ID.TAKION_FLASH] = flash;
                }
            }
            else
            {
                // Any other child is matched against vis_list. The break stops at the first match,
                // so each child fills at most one slot.
                foreach (GachaVisibleList list in vis_list)
                {
                    if (list.m_name == name)
                    {
                        GameObject2 obj2 = null;
                        string[] main = {
                                            "kakimozi_item_rank01",
                                            "kakimozi_item_rank02",
                                            "kakimozi_item_rank03",
                                            "kakimozi_item_rank04"
                                        };
                        // The four rank titles are wrapped as plain GameObject2 and moved to
                        // LAYER.USER_0. Every other match is wrapped as GameObjectUI.
                        foreach (string m_name in main)
                        {
                            if (list.m_name == m_name)
                            {
                                obj2 = new GameObject2(obj);
                                obj2.SetLayer(LAYER.USER_0);
                            }
                        }
                        if (obj2 == null)
                        {
                            obj2 = new GameObjectUI(obj);
                        }
                        // Applies the vis_list action. Entries left at 0 keep the visibility the
                        // prefab gave them.
                        if (list.m_visible == 1)
                        {
                            obj2.SetVisible(true);
                        }
                        else
                        if (list.m_visible == -1)
                        {
                            obj2.SetVisible(false);
                        }

                        // If two children share a listed name, the one found later in traversal
                        // order overwrites the slot.
                        this.m_model_obj[(int)list.m_idx] = obj2;
                        break;
                    }
                }
            }
        }

        // On the garage screen the message window starts on clip "002". Step 0 plays "003" and
        // queues "004" once the player taps.
        if (!is_create_map)
        {
            if (m_model_obj[(int)OBJ_ID.TEXT_WINDOW] != null)
            {
                m_model_obj[(int)OBJ_ID.TEXT_WINDOW].SetVisible(true);
                m_model_obj[(int)OBJ_ID.TEXT_WINDOW].SetAnimClip("002", false);
            }
        }

        // Sized per result with null entries. Only store_mode fills entries, and only for results
        // still flagged first-get after initialize_pre that are not SM_DOUGU, so later code
        // null-checks each entry.
        this.obj_gacha_result_icon_first = new GameObject2[this.gacha_num];
        if (this.store_mode)
        {
            for (int l = 0, num = this.gacha_data_list.Length; l < num; l++)
            {
                // This is the same test step 40 uses to open the showcase, so exactly the results
                // that get a showcase also get a first-get marker.
                if (this.gacha_data_list[l].m_first && !this.gacha_data_list[l].m_item.IsSM_DOUGU())
                {
                    GameObject2 obj = CUiManager.create_object("icon_listicon");
                    // In map mode the marker is set to z 0 and placed on LAYER.USER_4. Step 20
                    // later positions it at z 0 in map mode and z 100 otherwise.
                    if (is_create_map) obj.SetPosZ(0.0f);
                    obj.SetLayer(is_create_map ? LAYER.USER_4 : LAYER.USER_8);
                    obj.SetVisible(false);
                    this.obj_gacha_result_icon_first[l] = obj;
                }
            }
        }


        // Holds the character artwork that steps 40, 43 and 51 fill and show for character
        // results. It starts hidden on the mode's layer.
        this.obj_kekkai01_img = CUiManager.create_object("gacha_ensyutu_kekka01_image");
        if (this.obj_kekkai01_img != null)
        {
            this.obj_kekkai01_img.SetLayer(is_create_map ? LAYER.USER_4 : LAYER.USER_TUTORIAL);
            this.obj_kekkai01_img.SetVisible(false);
        }

        // Map mode limits the camera to one layer, stretches the item frame, and moves the effect
        // root to LAYER.USER_4 with the other map objects.
        if (is_create_map)
        {
            // Clearing the mask first means the camera renders only Unity layer 12 in map mode.
            // The layer 8 bit added above no longer applies.
            this.cam_gacha.cullingMask = 0;
            this.cam_gacha.cullingMask |= (1 << 12);
            if (this.obj_gacha_ensyutu != null)
            {
                GameObject frame = this.obj_gacha_ensyutu.FindObject("itemframe_back_obj");
                if (frame != null)
                {
                    // The item frame is scaled 2 by 3 in map mode only; the garage screen keeps
                    // the prefab size.
                    new GameObject2(frame).SetScl(2.0f, 3.0f);
                }
            }
            this.obj_gacha_ensyutu.SetLayer(LAYER.USER_4);

            // Only a map result without store_mode needs the failure screen; initialize_map
            // reduces that case to a single entry. Steps 40, 47 and 48 drive these parts and check
            // each for null before use.
            if (!this.store_mode)
            {
                this.obj_map_shippai = CUiManager.create_object("map_tanchiki_shippai");
                if (this.obj_map_shippai != null)
                {
                    GameObject child = this.obj_map_shippai.FindObject("tanchi_shippai");
                    if (child != null)
                    {
                        this.obj_shippai = new GameObjectUI(child);
                    }
                    child = this.obj_map_shippai.FindObject("sistmmess_map_tanchiki");
                    if (child != null)
                    {
                        this.obj_shippai_mess = new GameObjectUI(child);
                    }
                    // The text is kept separately so step 47 can hide it while its window animates
                    // and step 48 can show it afterwards.
                    this.obj_shippai_mess_text = Text.Find(this.obj_map_shippai, "text_shippai");
                    this.obj_map_shippai.SetLayer(LAYER.USER_4);
                    this.obj_map_shippai.SetVisible(false);
                }
            }
        }

        // initialize_map clears need_create, so a map result reports unfinished through
        // IsCreateEnd until this point.
        this.need_create = true;
        // -1 matches no roll from Random.Range(1, 5), so the first launch in step 10 never
        // rerolls.
        this.last_light_ball_idx = -1;
    }

    /// <summary>
    /// Reports whether create has finished. initialize_map sets the flag false and create sets it
    /// true. initialize does not touch it, so on a fresh instance it reads false until create runs.
    /// </summary>
    public bool IsCreateEnd()
    {
        return this.need_create;
    }

    /// <summary>
    /// Every effect texture is looked up inside the "ui_tex/gacha" pack that load_file_tex
    /// requests, using the bare names stored in the str_ fields.
    /// </summary>
    public Texture2D create_texture(string name)
    {
        return CUiManager.create_texture_pack(name, "ui_tex/gacha");
    }

    /// <summary>
    /// Picks texture names by pay type and by the rarity of each result, then requests the gacha
    /// texture pack and the parts pack. create and the update steps build textures from these
    /// names. Example: a result whose GetTexIdx is 3 fills slot 2 of each rarity array with names
    /// such as "ef02_light_ball_03" and "BG_item_get_03".
    /// </summary>
    public void load_file_tex(CUiGarageGacha.eTYPE pay_type)
    {
        // Prefix for every name below. It is empty, so the stored names are the bare names inside
        // the pack.
        string sBasePath = "";

        // GOLD draws use the "_03" teleporter set and every other pay type uses the "_02" set.
        // initialize_map forces GOLD, so map results always get "_03".
        if (pay_type != CUiGarageGacha.eTYPE.GOLD)
        {
            this.str_bg = sBasePath + "BGtelepo_02";
            this.str_telepo_shadow = sBasePath + "telepo_shadow_02";
            this.str_telepo_b = sBasePath + "telepo_b_02";
            this.str_telepo_a = sBasePath + "telepo_a_02";
        }
        else
        {
            this.str_bg = sBasePath + "BGtelepo_03";
            this.str_telepo_shadow = sBasePath + "telepo_shadow_03";
            this.str_telepo_b = sBasePath + "telepo_b_03";
            this.str_telepo_a = sBasePath + "telepo_a_03";
        }

        // Only rarities present among the results get names; the other slots stay null. Every
        // later lookup indexes these arrays with GetTexIdx() - 1 of a result in the same
        // gacha_data_list, so only filled slots are read. The arrays have five entries, so
        // GetTexIdx has to return 1 to 5.
        for (int i = 0, num = gacha_data_list.Length; i < num; i++)
        {
            int idx = gacha_data_list[i].GetTexIdx();

            int idx_num = idx - 1;
            str_ef02_light_ball[idx_num] = sBasePath + "ef02_light_ball_0" + idx;
            str_ef02_light_ball_launch[idx_num] = sBasePath + "ef02_light_ball_launch_0" + idx;

            str_ef04_light_vanish_kira[idx_num] = sBasePath + "ef04_light_vanish_kira_0" + idx;
            str_ef04_light_vanish_ring[idx_num] = sBasePath + "ef04_light_vanish_ring_0" + idx;

            str_ef05_flash_b[idx_num] = sBasePath + "ef05_flash_b_0" + idx;
            str_ef05_flash_slide[idx_num] = sBasePath + "ef05_flash_slide_0" + idx;

            str_ef08_flash[idx_num] = sBasePath + "ef08_flash03_b_0" + idx;

            str_item_get[idx_num] = sBasePath + "BG_item_get_0" + idx;
        }

        // Requests the pack that create_texture reads from, plus the "parts" pack. release_after
        // releases both.
        CUiManager.load_file_tex_pack("ui_tex/gacha");
        CUiManager.load_file_pack("parts");
    }

    /// <summary>
    /// Requests one texture per result and records it in gacha_load_file_list, which create reads
    /// by result index and release_after releases. Character results also record a cutin texture.
    /// Chassis results load their tank model and record its number in gacha_load_file_tank. Every
    /// branch sets name, so each result adds one entry as long as the UT path helper returns a
    /// value.
    /// </summary>
    void load_file_list()
    {
        for (int i = 0, num = this.gacha_data_list.Length; i < num; i++)
        {
            GDCItemData item = this.gacha_data_list[i].m_item;
            string name = null;
            string name_cutin = null;
            int p_type = 0;

            Debug.Log("ガチャ取得 " + item.Name() + " " + item.ItemType + " " + item.RareLevel);
            // Parts split into chassis, engine and CUNIT; everything else falls through to the
            // GetST_HEIKI model path.
            if (item.IsParts())
            {
                if (item.IsST_SYASI())
                {
                    // The chassis model is loaded here as well as its texture. release_after walks
                    // gacha_load_file_tank and releases one entry per load, so a chassis drawn
                    // twice is loaded twice and released twice, unless the map-mode team check
                    // keeps it.
                    name = UT.GetSyasiPath2(item.GetST_SYASI().Model());
                    int syasi_model = item.GetST_SYASI().Model();
                    CUiManager.load_file_tank_direct(syasi_model);
                    this.gacha_load_file_tank.Add(syasi_model);
                }
                else
                if (item.IsST_ENGINE())
                {
                    name = UT.GetEnginePath2(item.GetST_ENGINE().model);
                }
                else
                if (item.IsST_CUNIT())
                {
                    name = UT.GetCUnitPath2(item.GetST_CUNIT().model);
                }
                else
                {
                    name = UT.GetPartsPath2(item.GetST_HEIKI().model);
                }
            }
            else
            if (item.IsCHARA())
            {
                // The large image becomes the result icon in create. The 2D artwork that steps 40
                // and 51 show is preloaded here under the same path; p_type 1 marks the entry as a
                // character.
                name = UT.GetCharaBigPath2(item.GetCHARACTER().pic);
                name_cutin = UT.GetChara2DPath(item.GetCHARACTER().pic);
                p_type = 1;
            }
            else
            if (item.GetSM_DOUGU() != null)
            {
                // SM_DOUGU items use their own icon for the three listed categories and for item
                // ids 3, 4, 13 and 14. Every other tool falls back to icon 7.
                int id = item.GetSM_DOUGU().icon;
                switch (item.ItemType)
                {
                    case ITEM_CATEGO._CATEGO_T_SCRAP:
                    case ITEM_CATEGO._CATEGO_T_TETUKUZU:
                    case ITEM_CATEGO._CATEGO_T_LUMBER:
                        name = UT.GetItemPath2(id);
                        break;
                    default:
                        switch (item.GetItemId())
                        {
                            case 3:
                            case 4:
                            case 13:
                            case 14:
                                name = UT.GetItemPath2(id);
                                break;
                            default:
                                name = UT.GetItemPath2(7);
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Results that are neither parts, characters nor SM_DOUGU use card path 7.
                name = UT.GetCardSmallPath2(7);
            }
            // Recording each requested name lets release_after release exactly the textures
            // requested here.
            if (name != null)
            {
                CUiManager.load_file_tex(name);
                this.gacha_load_file_list.Add(new GachaLoadList(name, p_type));
            }
            if (name_cutin != null)
            {
                CUiManager.load_file_tex(name_cutin);
                this.gacha_load_file_list_cutin.Add(name_cutin);
            }
        }
    }

    /// <summary>
    /// Keeps the first-get flag only on the earliest occurrence of each item id, so a repeated new
    /// item gets one marker and one showcase. Example: results A, B, A with A and B both new leave
    /// index 2 with m_first false while indexes 0 and 1 keep it.
    /// </summary>
    private void initialize_pre()
    {
        for (int p = 0, num = this.gacha_data_list.Length; p < num; p++)
        {
            GachaData data = this.gacha_data_list[p];
            if (data.m_first)
            {
                // Only later entries are scanned, so the earliest occurrence is never the one
                // cleared.
                for (int q = p + 1; q < num; q++)
                {
                    GachaData dat = this.gacha_data_list[q];
                    if (dat.m_first && dat.m_item.GetItemId() == data.m_item.GetItemId())
                    {
                        dat.m_first = false;
                        Debug.Log("初ゲット取り消し " + q + " " + dat.m_item.Name());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets up a garage draw from part serials. Each serial becomes a GachaData, duplicate
    /// first-get flags are dropped, and the info panel is prepared. store_mode becomes true, and
    /// step is left at its current value, which is 0 on a fresh instance, so update starts with the
    /// tap-to-launch stage.
    /// </summary>
    public void initialize(CUiGarageGacha.eTYPE pay_type, int[] serial_list)
    {
        // For non-GOLD draws outside the tutorial, calls GL.SendPartyTrack with one event
        // unconditionally. Three more depend on cleared quests 1-1 and 1-5 and on whether
        // FIRST_WANTED was already sent.
        if (pay_type != CUiGarageGacha.eTYPE.GOLD && !Menu.IsTutorial())
        {
            GL.SendPartyTrack(GL.PARTYTRACK_TYPE.TUTORIAL_GACHA_PGACHA);

            if (Menu.IsClearQuest(1, 1))
            {
                GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_1_CLEAR_PGACHA);
            }

            if (Menu.IsClearQuest(1, 5))
            {
                GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_5_CLEAR_PGACHA);
            }

            if (GL.IsSendPartyTrack(GL.PARTYTRACK_TYPE.FIRST_WANTED))
            {
                GL.SendPartyTrack(GL.PARTYTRACK_TYPE.WANTED_DONE_PGACHA);
            }
		}

		// Registers with CUiManager before any state is set; release_after removes it again.
		CUiManager.add_prefab(this);
        this.pay_type = pay_type;

        this.need_file_load = false;
        // gacha_num sizes every per-result array created later and selects the slot layout in step
        // 20.
        this.gacha_num = serial_list.Length;
        this.is_create_map = false;

        this.gacha_data_list = new GachaData[this.gacha_num];
        for (int i = 0, num = this.gacha_data_list.Length; i < num; i++)
        {
            // need_file_load becomes true when any result is first-get, which makes load request
            // the icon_listicon prefab used for first-get markers.
            this.gacha_data_list[i] = new GachaData(serial_list[i], this.is_create_map);
            if (this.gacha_data_list[i].m_first) this.need_file_load = true;
        }

        //初ゲットの重複をキャンセル
        initialize_pre();

        Debug.Log("ガチャ回数 " + this.gacha_num);

        // The info panel sits on LAYER.USER_TUTORIAL here because is_create_map was just set
        // false. Steps 43 and 51 fill it, and steps 44 and 57 dismiss it.
        this.info = new UiGarageGachaResultPartsInfo();
        info.initialize(is_create_map ? LAYER.USER_4 : LAYER.USER_TUTORIAL);

        this.store_mode = true;
	}

    /// <summary>
    /// Sets up a map result from item numbers. Unlike initialize, it creates a UI camera kept in
    /// cam_sell, clears need_create, and starts update at step 20, skipping the tap-to-launch and
    /// ball launch stages. With store false, the results are replaced by one entry that steps 40,
    /// 47 and 48 show through the failure screen.
    /// </summary>
    public void initialize_map(bool store, int[] item_list)
    {
        CUiManager.add_prefab(this);
        this.need_file_load = false;
        this.gacha_num = item_list.Length;
        this.is_create_map = true;

        this.gacha_data_list = new GachaData[this.gacha_num];
        for (int i = 0, num = this.gacha_data_list.Length; i < num; i++)
        {
            this.gacha_data_list[i] = new GachaData(item_list[i], this.is_create_map);
            if (this.gacha_data_list[i].m_first) this.need_file_load = true;
        }

        //初ゲットの重複をキャンセル
        initialize_pre();

        // Forcing GOLD makes load_file_tex pick the "_03" teleporter textures for map results.
        this.pay_type = CUiGarageGacha.eTYPE.GOLD;

        this.info = new UiGarageGachaResultPartsInfo();
        info.initialize(is_create_map ? LAYER.USER_4 : LAYER.USER_TUTORIAL);


        // cam_sell exists only in map mode; release_after deletes it when it is set.
        Camera cam = GL.AddCameraUiEx("", LAYER.USER_4);
        cam.farClipPlane = 12000.0f;
        this.cam_sell = cam.gameObject.GetComponent<Camera>();


        // With store false the results become a single GachaData built from 10, and gacha_num
        // becomes 1, so every per-result array in create has one slot.
        this.store_mode = store;
        if (!this.store_mode)
        {
            this.gacha_data_list = new GachaData[1];
            this.gacha_data_list[0] = new GachaData(10, this.is_create_map);
            this.gacha_num = 1;
        }

        // Stays false until create runs; IsCreateEnd reads it.
        this.need_create = false;

        // Step 20 waits for any running fade, then lays out the slots and fades in.
        this.step = 20;
	}

    /// <summary>
    /// Requests every prefab the session can show. The bonus overlay, first-get marker and failure
    /// screen are requested under the conditions create uses, so this reads gacha_num,
    /// need_file_load and store_mode and must follow initialize or initialize_map.
    /// </summary>
    public override void load()
    {
        CUiManager.load_file("gacha_ensyutu", "textmesh");
        CUiManager.load_file("gacha_item_ichiran", null);
        CUiManager.load_file("light_vanish", null);

        CUiManager.load_file("gacha_item_ichiran_iconf", null);
        CUiManager.load_file("gacha_ensyutu_kekka01_image", null);
        if (this.gacha_num >= 11)
        {
            CUiManager.load_file("gacha_ensyutu_bonus", null);
        }
        if (this.need_file_load)
        {
            CUiManager.load_file("icon_listicon", null);
        }

        if (!this.store_mode)
        {
            CUiManager.load_file("map_tanchiki_shippai", null);
        }
        CUiManager.load_file("map_tanchiki_kekka", null);

        // Both helpers read gacha_data_list. They fill the name arrays and lists that create and
        // release_after rely on.
        load_file_tex(this.pay_type);
        load_file_list();
	}

    /// <summary>
    /// Undoes create, initialize_map and load. It deletes the created objects and cameras, releases
    /// every prefab name this class may request, then releases the per-result textures and chassis
    /// models recorded during load. It walks the arrays create allocated, so it is meant to follow
    /// create.
    /// </summary>
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        this.obj_gacha_ensyutu.Delete();

        //光の玉を破棄
        for (int i = 0, num = this.obj_gacha_blight_ball.Length; i < num; i++)
        {
            this.obj_gacha_blight_ball[i].Delete();
        }
        //結果アイコン破棄
        for (int j = 0, num = this.obj_gacha_result_icon.Length; j < num; j++)
        {
            this.obj_gacha_result_icon[j].Delete();
        }
        if (obj_garhca_ichiran != null)
        {
            obj_garhca_ichiran.Delete();
        }

        if (obj_bonus != null)
        {
            obj_bonus.Delete();
        }

        for (int j = 0, num = this.obj_gacha_result_icon_first.Length; j < num; j++)
        {
            if (obj_gacha_result_icon_first[j] != null)
            {
                this.obj_gacha_result_icon_first[j].Delete();
            }
        }

        if (this.info != null)
        {
            this.info.rerease();
            this.info = null;
        }

        if (this.obj_map_shippai != null)
        {
            this.obj_map_shippai.Delete();
        }

        if (this.obj_kekkai01_img != null)
        {
            this.obj_kekkai01_img.Delete();
        }

        // This fixed list covers every optional prefab, including ones load skipped under its
        // conditions.
        CUiManager.release_file("gacha_ensyutu");
        CUiManager.release_file("gacha_item_ichiran");
        CUiManager.release_file("light_vanish");
        CUiManager.release_file("gacha_item_ichiran_iconf");
        CUiManager.release_file("gacha_ensyutu_bonus");
        CUiManager.release_file("chara_full");
        CUiManager.release_file("icon_listicon");
        CUiManager.release_file("gacha_ensyutu_kekka01_image");
        CUiManager.release_file("map_tanchiki_shippai");
        CUiManager.release_file("map_tanchiki_kekka");

        CUiManager.release_file_tex_pack("ui_tex/gacha");
        CUiManager.release_file_pack("parts");

        // Releases exactly the per-result textures load_file_list recorded, then the character
        // cutin textures.
        foreach (GachaLoadList list in this.gacha_load_file_list)
        {
            CUiManager.release_file_tex(list.m_name);
        }

        foreach (string name in this.gacha_load_file_list_cutin)
        {
            CUiManager.release_file_tex(name);
        }


        // Each chassis model loaded in load_file_list is released unless, in map mode, a tank of
        // the current team or the rental tank uses it. Outside map mode the team is not consulted.
        // Example: in map mode, drawing chassis model m while a team tank already uses m leaves m
        // loaded.
        S_TEAM team = UserWork.CurrentTeam;
        foreach (int model in this.gacha_load_file_tank)
        {
            bool no_unload = true;

            if (is_create_map)
            {
                foreach (sbyte t_tank_no in team.tank)
                {
                    // Negative team.tank entries are skipped. For the others, the chassis model of
                    // the part in soubi slot 0 is compared with the drawn model.
                    if (t_tank_no >= 0)
                    {
                        _STANK tank = UserWork.GetTank(t_tank_no);
                        _ST_ITEM parts = UserWork.GetParts(tank.soubi[0]);
                        int tank_model = new GDCItemData(parts.no).GetST_SYASI().Model();
                        if (tank_model == model) 
                        {
                            no_unload = false;
                        }
                    }
                }

                // Tank 100 is checked the same way whenever UserWork.RentalInfo is set.
                if (UserWork.RentalInfo != null)
                {
                    _STANK tank = UserWork.GetTank(100);
                    _ST_ITEM parts = UserWork.GetParts(tank.soubi[0]);
                    int tank_model = new GDCItemData(parts.no).GetST_SYASI().Model();
                    if (tank_model == model) 
                    {
                        no_unload = false;
                    }
                }
            }

            if (no_unload)
            {
                CUiManager.release_file_tank_direct(model);
            }
        }

        // The cameras made by create and initialize_map are handed to GL.DeleteCameraEx.
        if (this.cam_sell != null)
        {
            GL.DeleteCameraEx(cam_sell);
        }
        if (this.cam_gacha != null)
        {
            GL.DeleteCameraEx(cam_gacha);
        }

        if (obj_bonus_cutin != null)
        {
            obj_bonus_cutin.Delete();
        }
        if (obj_bonus_img != null)
        {
            obj_bonus_img.Delete();
        }
        if (obj_bonus_effect != null)
        {
            obj_bonus_effect.Delete();
        }

        // The tutorial message exists only if step 53 created it; the field is cleared after
        // deletion.
        if (this.obj_parts_message != null)
        {
            this.obj_parts_message.Delete();
            this.obj_parts_message = null;
        }
	}

    /// <summary>
    /// Runs one step of the presentation per call. Steps 0 to 12 launch balls, 20 and 21 lay out
    /// the slots and fade in, 30 to 46 reveal each result, and 47 and 48 show the failure screen.
    /// Steps 50 to 58 run the list and tutorial scripts. Steps 60 and 61 have no case, so the
    /// machine idles there while callers read is_end_sell or is_end_get.
    /// </summary>
    public override void update()
    {
        // is_create comes from CUiPrefab; until it reports true, nothing advances.
        if (!is_create())
        {
            Debug.Log("作成中");
            return;
        }

        switch (step)
        {
            // Garage draws start here. The first tap release starts the background, teleporter,
            // flash and message window clips.
            case 0:
                if (InputManager.IsRelease(true))
                {
                    GameObject2 obj1;

                    obj1 = m_model_obj[(int)OBJ_ID.BG];
                    if (obj1 != null)
                    {
                        obj1.SetAnimClip("001", false);
                    }
                    obj1 = m_model_obj[(int)OBJ_ID.TAKION];
                    if (obj1 != null)
                    {
                        obj1.SetAnimClip("001", false);
                        SoundManager.RawPlaySE(SPKG_L.TAKION);
                        // The MAKEOFF sound id is kept so a skip in step 5 can stop it; the TAKION
                        // sound is not tracked.
                        sound_id = SoundManager.RawPlaySE(SPKG_L.MAKEOFF);
                    }
                    obj1 = m_model_obj[(int)OBJ_ID.TAKION_FLASH];
                    if (obj1 != null)
                    {
                        obj1.SetAnimClip("001", false);
                    }
                    obj1 = m_model_obj[(int)OBJ_ID.TEXT_WINDOW];
                    if (obj1 != null)
                    {
                        // "004" is queued to follow "003" on the message window.
                        obj1.SetAnimClip("003", false);
                        obj1.AddAnimClip("004", false);
                    }

                    step = 5;
                }
                break;

            // Waits for the background clip to end, or for a skip. push_anim latches a fresh touch
            // before a release counts, so the release that ended step 0 cannot skip at once.
            // Either way the background, teleporter and flash switch to clip "002", gacha_image
            // resets to 0, and ball launching begins.
            case 5:
                bool end = false;
                GameObject2 obj2;

                obj2 = m_model_obj[(int)OBJ_ID.BG];
                if (obj2 != null)
                {
                    if (obj2.IsAnimEnd())
                    {
                        end = true;
                    }
                }

                if (!push_anim)
                {
                    if (InputManager.IsTouch())
                    {
                        push_anim = true;
                    }
                }
                else
                {
                    if (InputManager.IsRelease(true))
                    {
                        end = true;
                        // Only a skip stops the tracked sound; a natural end leaves it playing.
                        if (sound_id != -1)
                        {
                            SoundManager.StopSE(sound_id);
                            sound_id = -1;
                        }
                    }
                }

                if (end)
                {
                    push_anim = false;
                    obj2.SetAnimClip("002", false);

                    obj2 = m_model_obj[(int)OBJ_ID.TAKION];
                    if (obj2 != null)
                    {
                        obj2.SetAnimClip("002", false);
                    }
                    obj2 = m_model_obj[(int)OBJ_ID.TAKION_FLASH];
                    if (obj2 != null)
                    {
                        obj2.SetAnimClip("002", false);
                    }

                    this.gacha_image = 0;

                    step = 10;
                }
                break;

            // Launches one ball inside obj_gacha_ensyutu per visit, textured for the rarity of
            // result gacha_image, then waits 15 calls in step 11.
            case 10:
                int ball_tex_idx = gacha_data_list[this.gacha_image].GetTexIdx();

                // Random.Range with int arguments excludes the upper bound, so r_light_ball is 1
                // to 4. A repeat of the previous value is rerolled at most twice, so repeats are
                // rarer but still possible. Example: previous 3, roll 3, reroll 3, reroll 1, so 1
                // is used.
                int r_light_ball = UnityEngine.Random.Range(1, 5);
                if (this.last_light_ball_idx == r_light_ball)
                {
                    r_light_ball = UnityEngine.Random.Range(1, 5);
                    if (this.last_light_ball_idx == r_light_ball)
                    {
                        r_light_ball = UnityEngine.Random.Range(1, 5);
                    }
                }
                this.last_light_ball_idx = r_light_ball;

                // The chosen value selects child "light_ball0N". Inside it, the "light_ball0N_g"
                // ball and "light_ball_launch00N_g" launch parts take the rarity textures.
                string str_light_ball = "light_ball0" + r_light_ball;

                Transform[] ball_pt_list = this.obj_gacha_ensyutu.m_obj.GetComponentsInChildren<Transform>();
                foreach (Transform pt in ball_pt_list)
                {
                    GameObject obj = pt.gameObject;
                    if (obj.name == str_light_ball)
                    {
                        GameObject2 ball = new GameObject2(obj);
                        Texture2D texture_ball = create_texture(this.str_ef02_light_ball[ball_tex_idx - 1]);
                        Texture2D texture_flash = create_texture(this.str_ef02_light_ball_launch[ball_tex_idx - 1]);
                        ball.SetAnimClip("Take 001", false);
                        ball.SetVisible(true);

                        Transform[] btrans_list = obj.GetComponentsInChildren<Transform>();
                        foreach (Transform btrans in btrans_list)
                        {
                            GameObject bobj = btrans.gameObject;
                            if (bobj.name == ("light_ball0" + r_light_ball + "_g"))
                            {
                                UT.SetTexture(bobj, texture_ball);
                            }
                            else
                            if (bobj.name == ("light_ball_launch00" + r_light_ball + "_g"))
                            {
                                UT.SetTexture(bobj, texture_flash);
                            }
                        }

                        // The shared FLASH effect restarts on every launch.
                        ball = m_model_obj[(int)OBJ_ID.FLASH];
                        if (ball != null)
                        {
                            ball.SetAnimClip("Take 001", false);
                        }
                        SoundManager.RawPlaySE(SPKG_L.BOTHER);
                        break;
                    }
                }

                this.gacha_wait = 15;
                step = 11;
                break;

            // After the wait, moves to the next result. A launch follows only while the
            // incremented gacha_image stays below gacha_num - 1, so n results launch max(1, n - 1)
            // balls. Example: 5 results launch at gacha_image 0, 1, 2 and 3; when gacha_image
            // reaches 4 the screen whites out.
            case 11:
                if (--this.gacha_wait <= 0)
                {
                    this.gacha_image++;
                    if (this.gacha_image < this.gacha_num - 1)
                    {
                        // With the bonus overlay, the cutin plays before the last launch. Example:
                        // 11 results reach gacha_image 9 = 11 - 2, so step 12 waits for the cutin
                        // and then step 10 launches the tenth ball.
                        if (this.need_bonus_anim && this.gacha_image == (this.gacha_num - 2))
                        {
                            this.obj_bonus_cutin.SetAnimClip("Take 001", false);
                            this.obj_bonus_cutin.SetVisible(true);

                            step = 12;
                        }
                        else
                        {
                            step = 10;
                        }
                    }
                    else
                    {
                        // Step 20 waits for this white fade to finish before rebuilding the
                        // screen.
                        FadeManager.WhiteOut(15.0f);

                        step = 20;
                    }
                }
                break;

            // Returns to step 10 for the same gacha_image once the cutin clip ends.
            case 12:
                if (this.obj_bonus_cutin.IsAnimEnd())
                {
                    step = 10;
                }
                break;

            // Builds the result board behind the white screen. The effect root is hidden, the
            // background, teleporter and item frame switch clips, and each result's light ball,
            // icon and first-get marker are placed on the same slot. Map results enter update here
            // directly.
            case 20:
                if (FadeManager.IsPlay())
                {
                    break;
                }

                this.obj_gacha_ensyutu.SetVisible(false);

                obj2 = m_model_obj[(int)OBJ_ID.BG];
                if (obj2 != null)
                {
                    obj2.SetAnimClip("003", false);
                    obj2.SetVisible(true);
                }
                obj2 = m_model_obj[(int)OBJ_ID.TAKION];
                if (obj2 != null)
                {
                    obj2.SetAnimClip("004", false);
                    obj2.SetVisible(true);
                }
                obj2 = m_model_obj[(int)OBJ_ID.ITEM_FRAME_BACK];
                if (obj2 != null)
                {
                    obj2.SetAnimClip("002", false);
                    obj2.SetVisible(true);
                }

                // Only the light balls are shown now; icons stay hidden until step 40 swaps each
                // ball for its icon.
                for (int q = 0; q < this.gacha_num; q++)
                {
                    obj2 = this.obj_gacha_blight_ball[q];
                    if (obj2 != null)
                    {
                        obj2.SetAnimClip("001", false);

                        float y_pos = 0.0f;
                        float y_pos_ = 0.0f;

                        // Slot positions depend on the result count and are passed as (y_pos,
                        // y_pos_) to SetPos. Up to five results form one row: one at 0, two at
                        // -150 and 150, three at -250, 0 and 250, four at ±125 and ±375, and five
                        // at 0, ±215 and ±430.
                        switch (this.gacha_num)
                        {
                            case 1:
                                break;

                            case 2:
                                switch (q)
                                {
                                    case 0:
                                        y_pos = -150.0f;
                                        break;
                                    case 1:
                                        y_pos = 150.0f;
                                        break;
                                }
                                break;

                            case 3:
                                switch (q)
                                {
                                    case 0:
                                        y_pos = -250.0f;
                                        break;
                                    case 2:
                                        y_pos = 250.0f;
                                        break;
                                }
                                break;

                            case 4:
                                switch (q)
                                {
                                    case 0:
                                        y_pos = -375.0f;
                                        break;
                                    case 1:
                                        y_pos = -125.0f;
                                        break;
                                    case 2:
                                        y_pos = 125.0f;
                                        break;
                                    case 3:
                                        y_pos = 375.0f;
                                        break;
                                }
                                break;

                            case 5:
                                switch (q)
                                {
                                    case 0:
                                        y_pos = -430.0f;
                                        break;
                                    case 1:
                                        y_pos = -215.0f;
                                        break;
                                    case 3:
                                        y_pos = 215.0f;
                                        break;
                                    case 4:
                                        y_pos = 430.0f;
                                        break;
                                }
                                break;

                            // Six or more results use two rows keyed by q modulo 5, at -430, -215,
                            // 0, 215 and 430, with y_pos_ 105 for the first row and -105 for the
                            // second. Six to nine results leave the second row partly empty.
                            default:
                                if (!this.need_bonus_anim)
                                {
                                    y_pos_ = (q < 5) ? 105.0f : -105.0f;

                                    switch (q)
                                    {
                                        case 0:
                                        case 5:
                                            y_pos = -430.0f;
                                            break;
                                        case 1:
                                        case 6:
                                            y_pos = -215.0f;
                                            break;
                                        case 2:
                                        case 7:
                                            y_pos = 0.0f;
                                            break;
                                        case 3:
                                        case 8:
                                            y_pos = 215.0f;
                                            break;
                                        case 4:
                                        case 9:
                                            y_pos = 430.0f;
                                            break;
                                    }
                                }
                                else
                                {
                                    // With the bonus overlay, the ten normal slots shift to -455,
                                    // -275, -95, 85 and 265, 180 apart, which clears room for the
                                    // bonus slot at 465.
                                    if (q < 10)
                                    {
                                        y_pos_ = (q < 5) ? 105.0f : -105.0f;

                                        switch (q)
                                        {
                                            case 0:
                                            case 5:
                                                y_pos = -455.0f;
                                                break;
                                            case 1:
                                            case 6:
                                                y_pos = -275.0f;
                                                break;
                                            case 2:
                                            case 7:
                                                y_pos = -95.0f;
                                                break;
                                            case 3:
                                            case 8:
                                                y_pos = 85.0f;
                                                break;
                                            case 4:
                                            case 9:
                                                y_pos = 265.0f;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Every result from index 10 onward shares the bonus slot
                                        // at (465, -25). The bonus image goes to (465 - 15, -25 +
                                        // 105) = (450, 80), and the effect sits on the slot
                                        // itself.
                                        y_pos_ = -25.0f;
                                        y_pos = 465.0f;
                                        this.obj_bonus_img.SetVisible(true);
                                        this.obj_bonus_img.SetPos(y_pos - 30.0f / 2, y_pos_ + 210 / 2);
                                        this.obj_bonus_effect.SetVisible(true);
                                        this.obj_bonus_effect.SetPos(y_pos, y_pos_);
                                    }
                                }
                                break;
                        }

                        obj2.SetPos(y_pos, y_pos_);
                        obj2.SetVisible(true);

                        // Textures the ball's glow, vanish sparkle and vanish ring for the
                        // result's rarity, using the names stored by load_file_tex. StartsWith
                        // lets numbered copies of the glow and sparkle parts match too.
                        int idx = gacha_data_list[q].GetTexIdx();

                        Transform[] pt_list = obj2.m_obj.GetComponentsInChildren<Transform>();
                        Texture2D texture_ball = create_texture(this.str_ef02_light_ball[idx - 1]);
                        Texture2D texture_vanish = create_texture(this.str_ef04_light_vanish_kira[idx - 1]);
                        Texture2D texture_vanish2 = create_texture(this.str_ef04_light_vanish_ring[idx - 1]);
                        foreach (Transform pt in pt_list)
                        {
                            GameObject obj = pt.gameObject;
                            string name = obj.name;
                            if (name.StartsWith("ef02_light_ball_copy_g"))
                            {
                                UT.SetTexture(obj, texture_ball);
                            }
                            else
                            if (name.StartsWith("ef04_light_vanish_kira"))
                            {
                                UT.SetTexture(obj, texture_vanish);
                            }
                            else
                            if (name == "ef04_light_vanish_ring_g")
                            {
                                UT.SetTexture(obj, texture_vanish2);
                            }
                        }

                        // The icon shares the ball's slot so step 40 can swap them in place.
                        GameObject2 result = this.obj_gacha_result_icon[q];
                        if (result != null)
                        {
                            result.SetPos(y_pos, y_pos_);
                        }

                        if (this.obj_gacha_result_icon_first[q] != null)
                        {
                            // The first-get marker sits at z 0 in map mode and at z 100 on the
                            // garage screen.
                            if (is_create_map) this.obj_gacha_result_icon_first[q].SetPos(y_pos, y_pos_, 0.0f);
                            else this.obj_gacha_result_icon_first[q].SetPos(y_pos, y_pos_, 100.0f);
                        }

                    }
                }

                // Step 21 waits for this fade-in.
                FadeManager.WhiteIn(15.0f);

                step = 21;
                break;

            // Once the fade-in ends, reveals start at result 0.
            case 21:
                if (FadeManager.IsPlayEnd())
                {
                    this.gacha_image = 0;

                    step = 30;
                }
                break;

            // Opens the ball for result gacha_image: its frame UV is offset by the raw rarity,
            // clip "002" plays with "003" queued, and GOD_RARE gets a different sound. The wait
            // before step 40 is 15 calls with store_mode and 10 for the map failure entry.
            case 30:
                obj2 = this.obj_gacha_blight_ball[this.gacha_image];
                if (obj2 != null)
                {
                    GameObject obj = obj2.FindObject("chara_select_icon_flame");
                    if (obj != null)
                    {
                        // GetTexIdxUV returns m_rare unchanged, so the U offset equals the rarity
                        // level, for example 2 for RARE.
                        new GameObject2(obj).SetUV(gacha_data_list[this.gacha_image].GetTexIdxUV(), 0.0f);
                    }
                    obj2.SetAnimClip("002", false);
                    obj2.AddAnimClip("003", false);
                }

                if (gacha_data_list[this.gacha_image].m_rare < (int)RARE.GOD_RARE)
                {
                    SoundManager.RawPlaySE(SPKG_L.PANEL_LIGHT_02);
                }
                else
                {
                    SoundManager.RawPlaySE(SPKG_L.UP_LEVEL);
                }

                if (this.store_mode)
                {
                    this.gacha_wait = 15;
                }
                else
                {
                    this.gacha_wait = 10;
                }

                step = 40;
                break;

            // After the wait, the map failure entry switches to the failure screen through step
            // 47. Store results replace the ball with their icon and then either continue to step
            // 45 or open the showcase.
            case 40:
                if (--this.gacha_wait > 0)
                {
                    break;
                }

                if (!store_mode)
                {
                    obj2 = this.obj_gacha_blight_ball[this.gacha_image];
                    if (obj2 != null)
                    {
                        obj2.SetVisible(false);
                    }

                    obj2 = obj_shippai;
                    if (obj2 != null)
                    {
                        obj2.SetAnimClip("001", true);
                        obj2.AddAnimClip("002", true);
                        obj2.SetVisible(true);
                    }

                    step = 47;
                }
                else
                {
                    // The icon takes the ball's current position, its frame gets the same rarity
                    // UV offset, and the character image child gets UV (1, 1).
                    obj2 = this.obj_gacha_blight_ball[this.gacha_image];
                    if (obj2 != null)
                    {
                        Vector3 pos = obj2.GetPos();
                        obj2.SetVisible(false);

                        obj2 = this.obj_gacha_result_icon[this.gacha_image];
                        obj2.SetPos(pos);
                        obj2.SetVisible(true);

                        GameObject obj = obj2.FindObject("chara_select_icon_flame");
                        if (obj != null)
                        {
                            new GameObject2(obj).SetUV(gacha_data_list[this.gacha_image].GetTexIdxUV(), 0.0f);
                        }

                        obj = obj2.FindObject("icon_chara");
                        if (obj != null)
                        {
                            UT.SetUV(obj, new Vector2(1.0f, 1.0f));
                        }
                    }

                    // Repeat items and SM_DOUGU items skip the showcase; create used the same test
                    // to decide which results get a marker.
                    if (!gacha_data_list[this.gacha_image].m_first)
                    {
                        step = 45;
                    }
                    else
                    if (gacha_data_list[this.gacha_image].m_item.IsSM_DOUGU())
                    {
                        step = 45;
                    }
                    else
                    {
                        // Showcase: the board is hidden, the name backing is pulled forward to z
                        // -100, and effects are added by rarity.
                        SoundManager.RawPlaySE(SPKG_L.BOTHER_03);

                        int rare = gacha_data_list[this.gacha_image].m_rare;

                        int idx = gacha_data_list[this.gacha_image].GetTexIdx();

                        obj2 = m_model_obj[(int)OBJ_ID.BG];
                        if (obj2 != null)
                        {
                            obj2.SetVisible(false);
                        }
                        obj2 = m_model_obj[(int)OBJ_ID.TAKION];
                        if (obj2 != null)
                        {
                            obj2.SetVisible(false);
                        }
                        obj2 = m_model_obj[(int)OBJ_ID.TAKION_FLASH];
                        if (obj2 != null)
                        {
                            obj2.SetVisible(false);
                        }
                        obj2 = m_model_obj[(int)OBJ_ID.ITEM_FRAME_BACK];
                        if (obj2 != null)
                        {
                            obj2.SetVisible(false);
                        }

                        obj2 = m_model_obj[(int)OBJ_ID.FONT_BACK];
                        if (obj2 != null)
                        {
                            obj2.SetVisible(true);
                            obj2.SetPosZ(-100.0f);
                        }


                        // Flash effects by rarity level: 2 and 3 play A and C, 4 plays A, B and C,
                        // and 0 or 1 play none. Example: GEKI_RARE (3) plays A and C.
                        bool que1 = false;
                        bool que2 = false;
                        bool que3 = false;
                        switch (rare)
                        {
                            case 2:
                            case 3:
                                que1 = true;
                                que3 = true;
                                break;
                            case 4:
                                que1 = true;
                                que2 = true;
                                que3 = true;
                                break;
                        }

                        if (que1)
                        {
                            obj2 = m_model_obj[(int)OBJ_ID.ITEM_GET_FLASH_A];
                            if (obj2 != null)
                            {
                                // Flash A and flash C are textured by the result's GetTexIdx, like
                                // the other rarity textures.
                                Texture2D texture1 = create_texture(this.str_ef05_flash_b[idx - 1]);
                                Texture2D texture2 = create_texture(this.str_ef05_flash_slide[idx - 1]);

                                Transform[] pt_list = obj2.m_obj.GetComponentsInChildren<Transform>();
                                foreach (Transform pt in pt_list)
                                {
                                    GameObject obj = pt.gameObject;
                                    if (obj.name == "ef05_flash_g")
                                    {
                                        UT.SetTexture(obj, texture1);
                                    }
                                    else
                                    if (obj.name == "ef05_flash_slide_g")
                                    {
                                        UT.SetTexture(obj, texture2);
                                    }
                                }

                                obj2.SetAnimClip("Take 001", false);
                                obj2.SetVisible(true);
                            }
                        }
                        if (que2)
                        {
                            obj2 = m_model_obj[(int)OBJ_ID.ITEM_GET_FLASH_B];
                            if (obj2 != null)
                            {
                                obj2.SetAnimClip("Take 001", false);
                                obj2.SetVisible(true);
                            }
                        }

                        if (que3)
                        {
                            obj2 = m_model_obj[(int)OBJ_ID.ITEM_GET_FLASH_C];
                            if (obj2 != null)
                            {
                                Texture2D texture = create_texture(this.str_ef08_flash[idx - 1]);

                                Transform[] pt_list = obj2.m_obj.GetComponentsInChildren<Transform>();
                                foreach (Transform pt in pt_list)
                                {
                                    GameObject obj = pt.gameObject;
                                    // Matches the eleven parts "ef08_flash03_b001_g" to
                                    // "ef08_flash03_b011_g". "{0:D2}" pads t to two digits, so t =
                                    // 1 gives "01".
                                    for (int t = 1; t <= 11; t++)
                                    {
                                        if (obj.name == ("ef08_flash03_b0" + string.Format("{0:D2}", t) + "_g"))
                                        {
                                            UT.SetTexture(obj, texture);
                                        }
                                    }
                                }

                                obj2.SetAnimClip("Take 001", false);
                                obj2.SetVisible(true);
                            }
                        }

                        GameObject2 kira;
                        // Picks the rank title and sparkle pair. NORMAL and any level without its
                        // own case, such as SMALL_RARE, use the first pair; RARE, GEKI_RARE and
                        // GOD_RARE use the second, third and fourth. GOD_RARE also starts the line
                        // and hexagon particles.
                        switch (rare)
                        {
                            case (int)RARE.NORMAL:
                            default:
                                obj2 = m_model_obj[(int)OBJ_ID.RANK_NAME];
                                kira = m_model_obj[(int)OBJ_ID.KIRA];
                                break;
                            case (int)RARE.RARE:
                                obj2 = m_model_obj[(int)OBJ_ID.RANK_NAME2];
                                kira = m_model_obj[(int)OBJ_ID.KIRA2];
                                break;
                            case (int)RARE.GEKI_RARE:
                                obj2 = m_model_obj[(int)OBJ_ID.RANK_NAME3];
                                kira = m_model_obj[(int)OBJ_ID.KIRA3];
                                break;
                            case (int)RARE.GOD_RARE:
                                obj2 = m_model_obj[(int)OBJ_ID.RANK_NAME4];

                                {
                                    GameObject2 imgkira1 = m_model_obj[(int)OBJ_ID.KIRA_LINE];
                                    if (imgkira1 != null)
                                    {
                                        imgkira1.PlayParticle();
                                        imgkira1.SetVisible(true);
                                    }
                                }
                                {
                                    GameObject2 imgkira1 = m_model_obj[(int)OBJ_ID.KIRA_HEX];
                                    if (imgkira1 != null)
                                    {
                                        imgkira1.PlayParticle();
                                        imgkira1.SetVisible(true);
                                    }
                                }

                                kira = m_model_obj[(int)OBJ_ID.KIRA4];
                                break;
                        }

                        

                        if (obj2 != null)
                        {
                            obj2.SetAnimClip("Take 001", false);
                            obj2.SetVisible(true);
                        }

                        if (kira != null)
                        {
                            kira.PlayParticle();
                            kira.SetVisible(true);
                        }

                        // The item-get backdrop takes the rarity texture on its BG_item_get_obj
                        // child; the search stops at the first match.
                        obj2 = m_model_obj[(int)OBJ_ID.BG_ITEM_GET];
                        if (obj2 != null)
                        {
                            Texture2D texture = create_texture(this.str_item_get[idx - 1]);

                            Transform[] pt_list = obj2.m_obj.GetComponentsInChildren<Transform>();
                            foreach (Transform pt in pt_list)
                            {
                                GameObject obj = pt.gameObject;
                                if (obj.name == "BG_item_get_obj")
                                {
                                    UT.SetTexture(obj, texture);
                                    break;
                                }
                            }

                            obj2.SetAnimClip("Take 001", false);
                            obj2.SetVisible(true);
                        }


                        // The item name is written into the text under FONT_ITEM_NAME before the
                        // name is shown.
                        obj2 = m_model_obj[(int)OBJ_ID.FONT_ITEM_NAME];
                        if (obj2 != null)
                        {
                            Text text = obj2.FindText();
                            if (text != null)
                            {
                                text.SetText(gacha_data_list[this.gacha_image].m_item.Name());
                            }
                            obj2.SetVisible(true);
                        }

                        // Shows the result itself by kind. Characters use the 2D artwork preloaded
                        // by load_file_list, chassis build a CUiTank, and CUNIT, engine and HEIKI
                        // items build a CUiParts, all on LAYER.USER_2.
                        GDCItemData item = gacha_data_list[this.gacha_image].m_item;
                        if (item.IsCHARA())
                        {
                            Texture2D texture = CUiManager.create_texture(UT.GetChara2DPath(item.GetCHARACTER().pic));
                            this.obj_kekkai01_img.SetVisible(true);

                            GameObject2[] objs = new GameObject2[3];
                            FindList.Set(this.obj_kekkai01_img, ref objs, new FindList[]
                            {
                                new FindList(1,"chara_full_1024"),
                                new FindList(0,"chara_full_2048"),
                                new FindList(2,"chara_full"),
                            });

                            // The FindList indices put the 2048 child in objs[0] and the 1024
                            // child in objs[1]. Artwork at most 1024 wide goes to the 1024 child,
                            // wider artwork goes to the 2048 child, and the unused child is
                            // hidden.
                            if (texture.width <= 1024)
                            {
                                objs[1].SetVisible(true);
                                objs[1].SetTexture(texture);
                                objs[0].SetVisible(false);
                            }
                            else
                            {
                                objs[0].SetVisible(true);
                                objs[0].SetTexture(texture);
                                objs[1].SetVisible(false);
                            }
                            // The showcase shows the character at half scale at (0, -100); step 43
                            // moves it to (-240, -235) at full scale for the detail page.
                            objs[2].SetPos(0.0f, -100.0f);
                            objs[2].SetSclX(0.5f);
                            objs[2].SetSclZ(0.5f);
                        }
                        else
                        if (item.IsST_SYASI())
                        {
                            this.car = new CUiTank();
                            this.car.initialize(LAYER.USER_2, true, false);
                            // A positive m_serial names an owned part, and the tank is built from
                            // it. Map and early-tutorial results carry -1 and are built from the
                            // item id instead.
                            if (gacha_data_list[this.gacha_image].m_serial > 0)
                            {
                                this.car.add_tank_serial(gacha_data_list[this.gacha_image].m_serial, 0.0f, -160.0f, 0.0f, 1.8f);
                            }
                            else
                            {
                                this.car.add_tank_direct(item.GetItemId(), 0.0f, -160.0f, 0.0f, 1.8f, -1);
                            }
                            this.car.set_camera_rect(0.0f, 150.0f, 1136, 380);
                        }
                        else
                        if (item.IsST_CUNIT())
                        {
                            this.parts = new CUiParts();
                            this.parts.initialize(LAYER.USER_2, true, false, 2);
                            this.parts.add_cunit(item.GetST_CUNIT().model, 0.0f, 2.0f, 0.0f, 1.2f);
                        }
                        else
                        if (item.IsST_ENGINE())
                        {
                            this.parts = new CUiParts();
                            this.parts.initialize(LAYER.USER_2, true, false, 2);
                            this.parts.add_engine(item.GetST_ENGINE().model, 0.0f, 2.0f, 0.0f, 1.2f);
                        }
                        else
                        if (item.IsST_HEIKI())
                        {
                            this.parts = new CUiParts();
                            this.parts.initialize(LAYER.USER_2, true, false, 2);
                            this.parts.add_parts_gacha2(item.GetItemId());

                            // The weapon colour comes from the owned part when a serial exists,
                            // and otherwise from the item data for the id.
                            if (gacha_data_list[this.gacha_image].m_serial > 0)
                            {
                                this.parts.set_color(UserWork.GetParts(gacha_data_list[this.gacha_image].m_serial).HeikiColor);
                            }
                            else
                            {
                                this.parts.set_color(_ST_ITEM.FromItemId(item.GetItemId()).HeikiColor);
                            }
                        }

                        // cam_gacha is switched off while the showcase model is up; step 44
                        // switches it on again. Every slot, icon, marker and bonus part is hidden
                        // so only the showcase remains.
                        this.cam_gacha.enabled = false;
                        for (int t = 0; t < this.gacha_num; t++)
                        {
                            obj2 = this.obj_gacha_blight_ball[t];
                            if (obj2 != null)
                            {
                                obj2.SetVisible(false);
                            }
                            obj2 = this.obj_gacha_result_icon[t];
                            if (obj2 != null)
                            {
                                obj2.SetVisible(false);
                            }
                            obj2 = this.obj_gacha_result_icon_first[t];
                            if (obj2 != null)
                            {
                                obj2.SetVisible(false);
                            }
                        }

                        if (this.obj_bonus_img != null)
                        {
                            this.obj_bonus_img.SetVisible(false);
                        }
                        if (this.obj_bonus_effect != null)
                        {
                            this.obj_bonus_effect.SetVisible(false);
                        }

                        // Steps 41 and 42 hold the showcase for 5 + 55 = 60 calls before the white
                        // fade.
                        this.gacha_wait = 5;

                        step = 41;
                    }
                }
                break;

            case 41:
                if (--this.gacha_wait <= 0)
                {
                    this.gacha_wait = 55;

                    step = 42;
                }
                break;

            case 42:
                if (--this.gacha_wait <= 0)
                {
                    FadeManager.WhiteOut(15.0f);

                    step = 43;
                }
                break;

            // Behind the white screen, turns the showcase into a detail page. The character image
            // moves and grows, models are rebuilt at detail positions after the showcase ones are
            // released, the info panel is filled, and the showcase titles and flashes are hidden.
            case 43:
                if (FadeManager.IsPlay())
                {
                    break;
                }

                FadeManager.WhiteIn(15.0f);

                GameObject2 start_obj = null;
                int rare_ = gacha_data_list[this.gacha_image].m_rare;
                GDCItemData data_item = gacha_data_list[this.gacha_image].m_item;
                if (data_item.IsCHARA())
                {
                    GameObject2 image = new GameObject2(this.obj_kekkai01_img.FindObject("chara_full"));
                    image.SetPos(-240.0f, -235.0f);
                    image.SetSclX(1.0f);
                    image.SetSclZ(1.0f);
                }
                else
                if (data_item.IsST_SYASI())
                {
                    // Both holders are released first, so at most one model object exists at a
                    // time.
                    if (this.car != null)
                    {
                        this.car.release();
                        this.car = null;
                    }
                    if (this.parts != null)
                    {
                        this.parts.release();
                        this.parts = null;
                    }

                    this.car = new CUiTank();
                    this.car.initialize(LAYER.USER_2, true, false);
                    if (gacha_data_list[this.gacha_image].m_serial > 0)
                    {
                        this.car.add_tank_serial(gacha_data_list[this.gacha_image].m_serial, 0.0f, -160.0f, 0.0f, 1.8f);
                    }
                    else
                    {
                        this.car.add_tank_direct(data_item.GetItemId(), 0.0f, -160.0f, 0.0f, 1.8f, -1);
                    }
                    this.car.set_camera_rect(42.0f, 174.0f, 580, 263);
                }
                else
                if (data_item.IsST_CUNIT())
                {
                    if (this.car != null)
                    {
                        this.car.release();
                        this.car = null;
                    }
                    if (this.parts != null)
                    {
                        this.parts.release();
                        this.parts = null;
                    }

                    this.parts = new CUiParts();
                    this.parts.initialize(LAYER.USER_2, true, false, 2);
                    this.parts.add_cunit(data_item.GetST_CUNIT().model, -11.0f, 3.0f, 0.0f, 1.2f);
                }
                else
                if (data_item.IsST_ENGINE())
                {
                    if (this.car != null)
                    {
                        this.car.release();
                        this.car = null;
                    }
                    if (this.parts != null)
                    {
                        this.parts.release();
                        this.parts = null;
                    }

                    this.parts = new CUiParts();
                    this.parts.initialize(LAYER.USER_2, true, false, 2);
                    this.parts.add_engine(data_item.GetST_ENGINE().model, -11.0f, 3.0f, 0.0f, 1.2f);
                }
                else
                if (data_item.IsST_HEIKI())
                {
                    if (this.car != null)
                    {
                        this.car.release();
                        this.car = null;
                    }
                    if (this.parts != null)
                    {
                        this.parts.release();
                        this.parts = null;
                    }

                    this.parts = new CUiParts();
                    this.parts.initialize(LAYER.USER_2, true, false, 2);
                    this.parts.add_parts_gacha(data_item.GetItemId());

                    if (gacha_data_list[this.gacha_image].m_serial > 0)
                    {
                        this.parts.set_color(UserWork.GetParts(gacha_data_list[this.gacha_image].m_serial).HeikiColor);
                    }
                    else
                    {
                        this.parts.set_color(_ST_ITEM.FromItemId(data_item.GetItemId()).HeikiColor);
                    }
                }

                // The info panel is filled from the serial when one exists and from the item id
                // otherwise. The second argument is false here and true when step 51 opens a page
                // from the list.
                if (gacha_data_list[this.gacha_image].m_serial > 0)
                {
                    this.info.set_info_serial_number(gacha_data_list[this.gacha_image].m_serial, false);
                }
                else
                {
                    this.info.set_info_item_number(gacha_data_list[this.gacha_image].m_item.GetItemId(), false);
                }

                // GOD_RARE restarts the hexagon particles for the detail page.
                if (rare_ == (int)RARE.GOD_RARE)
                {
                    start_obj = m_model_obj[(int)OBJ_ID.KIRA_HEX];
                    if (start_obj != null)
                    {
                        start_obj.PlayParticle();
                        start_obj.SetVisible(true);
                    }
                }

                // These slots belong only to the showcase. The backdrop, sparkles and model stay
                // until step 44.
                int[] del_id_list = {

                    (int)OBJ_ID.RANK_NAME,
                    (int)OBJ_ID.RANK_NAME2,
                    (int)OBJ_ID.RANK_NAME3,
                    (int)OBJ_ID.RANK_NAME4,

                    (int)OBJ_ID.FONT_ITEM_NAME,
                    (int)OBJ_ID.ITEM_GET_FLASH_A,
                    (int)OBJ_ID.ITEM_GET_FLASH_B,
                    (int)OBJ_ID.ITEM_GET_FLASH_C,
                    (int)OBJ_ID.FONT_BACK,
                };
                foreach (int del1 in del_id_list)
                {
                    start_obj = m_model_obj[del1];
                    if (start_obj != null)
                    {
                        start_obj.SetVisible(false);
                    }
                }
                step = 44;
                break;

            // Closes the detail page on button 361. Background, teleporter and frame return, every
            // other model slot hides, and the board is restored with the current result's icon in
            // place.
            case 44: 
                if (InputManager.IsRelease(true))
                {
                    if (InputManager.GetTouchBtnId(true) == 361)
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                        for (int w = 0, num = m_model_obj.Length; w < num; w++)
                        {
                            if (m_model_obj[w] != null)
                            {
                                switch (w)
                                {
                                    case (int)OBJ_ID.BG:
                                    case (int)OBJ_ID.TAKION:
                                    case (int)OBJ_ID.ITEM_FRAME_BACK:
                                        m_model_obj[w].SetVisible(true);
                                        continue;
                                    default:
                                        m_model_obj[w].SetVisible(false);
                                        continue;
                                }
                            }
                        }

                        // Balls after the current result are still unopened, so they are shown
                        // again. Balls up to it stay hidden because their icons replaced them.
                        for (int y = (this.gacha_image + 1); y < this.gacha_num; y++)
                        {
                            start_obj = this.obj_gacha_blight_ball[y];
                            if (start_obj != null)
                            {
                                start_obj.SetVisible(true);
                            }
                        }

                        // Icons and markers for results 0 to gacha_image come back.
                        for (int u = 0; u < (this.gacha_image + 1); u++)
                        {
                            start_obj = this.obj_gacha_result_icon_first[u];
                            if (start_obj != null)
                            {
                                start_obj.SetVisible(true);
                            }
                            start_obj = this.obj_gacha_result_icon[u];
                            if (start_obj != null)
                            {
                                start_obj.SetVisible(true);
                            }
                        }

                        if (this.obj_bonus_effect != null)
                        {
                            this.obj_bonus_effect.SetVisible(true);
                        }
                        if (this.obj_bonus_img != null)
                        {
                            this.obj_bonus_img.SetVisible(true);
                        }

                        if (this.info != null)
                        {
                            this.info.out_info();
                        }

                        if (obj_kekkai01_img != null)
                        {
                            this.obj_kekkai01_img.SetVisible(false);
                        }
                        if (this.car != null)
                        {
                            this.car.release();
                            this.car = null;
                        }
                        if (this.parts != null)
                        {
                            this.parts.release();
                            this.parts = null;
                        }

                        this.cam_gacha.enabled = true;

                        step = 45;
                    }
                }
                break;

            // Passes through in one call before step 46 advances. Results without a showcase
            // arrive here directly from step 40.
            case 45:
                step = 46;
                break;

            // Moves to the next reveal, or to the list once every result is open.
            case 46:
                this.gacha_image++;
                if (this.gacha_image < this.gacha_num)
                {
                    step = 30;
                }
                else
                {
                    step = 50;
                }
                break;

            // Waits for the failure animation to end, then plays the message window clips "002"
            // and "003" with the text hidden. Step 48 shows the text when that window's clip ends.
            case 47:
                bool anim_end = false;

                if (this.obj_shippai != null)
                {
                    if (this.obj_shippai.IsAnimEnd())
                    {
                        anim_end = true;
                    }
                }

                if (anim_end)
                {
                    if (this.obj_shippai_mess != null)
                    {
                        this.obj_shippai_mess.SetAnimClip("002", false);
                        this.obj_shippai_mess.AddAnimClip("003", false);

                        this.obj_shippai_mess.SetVisible(true);
                    }
                    if (this.obj_shippai_mess_text != null)
                    {
                        this.obj_shippai_mess_text.SetVisible(false);
                    }
                    step = 48;
                }
                break;

            case 48:
                bool mess_anim_end = false;

                if (this.obj_shippai_mess != null)
                {
                    if (this.obj_shippai_mess.IsAnimEnd())
                    {
                        mess_anim_end = true;
                    }
                }

                if (mess_anim_end)
                {
                    if (this.obj_shippai_mess_text != null)
                    {
                        this.obj_shippai_mess_text.SetVisible(true);
                    }
                    step = 50;
                }
                break;

            // Shows the result list and turns the garage status bar and menu back on, then hides
            // the menu button and the return button. In the tutorial a script is loaded first:
            // below TutorialPoint 15 the path runs through steps 52 and 53, otherwise through step
            // 58, and both end in step 51.
            case 50:
                if (obj_garhca_ichiran != null)
                {
                    this.obj_garhca_ichiran.SetAnimClip("001", true);
                    this.obj_garhca_ichiran.AddAnimClip("002", true);
                    this.obj_garhca_ichiran.SetVisible(true);
                    this.obj_garhca_ichiran.SetTouchEnabled(true);
                }

                set_enable_garage(true);

                CUiUserStatus user_info = CUiGarage.get_user_status();
                if (user_info != null)
                {
                    user_info.set_menu_btn(false);
                }

                CUiReturn return1 = CUiGarage.get_return();
                if (return1 != null)
                {
                    return1.set_visible(false);
                    return1.set_enable_touch(false);
                }

                if (!Menu.IsTutorial())
                {
                    step = 51;
                }
                else
                {
                    if (UserWork.TutorialPoint < 15)
                    {
                        this.load_oa("scptutorial03T026");

                        step = 52;
                    }
                    else
                    {
                        this.load_oa("scptutorial06T067");

                        step = 58;
                    }
                }
                break;


            // Handles list touches. Button 362 ends in step 60, and buttons 363 and 596 end in
            // step 61. A touch on a result icon's frame opens that result's detail page.
            case 51:
                if (InputManager.IsRelease(true))
                {
                    int btn_id = InputManager.GetTouchBtnId(false);
                    if (btn_id == 362)
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                        this.obj_garhca_ichiran.SetTouchEnabled(false);

                        step = 60;
                    }
                    else
                    if (btn_id == 363)
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                        this.obj_garhca_ichiran.SetTouchEnabled(false);

                        step = 61;

                        // Only button 363 sets Menu.m_tutorial_break on the way out.
                        Menu.m_tutorial_break = true;
                    }
                    else
                    if (btn_id == 596)
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                        this.obj_garhca_ichiran.SetTouchEnabled(false);

                        step = 61;
                    }
                    else
                    {
                        // The touched objects are searched for "T_chara_select_icon_flame". Its
                        // parent holds the frame whose m_sub_id, set in create, is the result
                        // index.
                        List<GameObject> obj_list = InputManager.GetTouchObjList();

                        GameObject obj = null;
                        foreach (GameObject obj_ in obj_list)
                        {
                            if (obj_.name == "T_chara_select_icon_flame")
                            {
                                obj = obj_;
                                break;
                            }
                        }
                        if (obj != null)
                        {
                            SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                            GameObject parent = new GameObject2(obj).GetParent();
                            int num = new GameObject2(parent).FindObject("chara_select_icon_flame").GetComponent<ControlButton>().m_sub_id;

                            GDCItemData item = gacha_data_list[num].m_item;

                            // SM_DOUGU results have no detail page; the break leaves the switch,
                            // and the list keeps waiting.
                            if (item.IsSM_DOUGU())
                            {
                                break;
                            }

                            if (gacha_data_list[num].m_serial > 0)
                            {
                                // Passing true marks this page as opened from the list, unlike the
                                // false used in step 43.
                                this.info.set_info_serial_number(gacha_data_list[num].m_serial, true);
                            }
                            else
                            {
                                this.info.set_info_item_number(gacha_data_list[num].m_item.GetItemId(), true);
                            }

                            int idx = gacha_data_list[num].GetTexIdx();

                            obj2 = m_model_obj[(int)OBJ_ID.BG_ITEM_GET];
                            if (obj2 != null)
                            {
                                Texture2D texture = create_texture(this.str_item_get[idx - 1]);

                                Transform[] pt_list = obj2.m_obj.GetComponentsInChildren<Transform>();
                                foreach (Transform pt in pt_list)
                                {
                                    GameObject obj2_ = pt.gameObject;
                                    if (obj2_.name == "BG_item_get_obj")
                                    {
                                        UT.SetTexture(obj2_, texture);
                                        break;
                                    }
                                }

                                obj2.SetAnimClip("Take 001", false);
                                obj2.SetVisible(true);
                            }


                            // Characters get the showcase setup and the detail move in one call,
                            // since no showcase comes in between. The model branches use detail
                            // positions straight away.
                            if (item.IsCHARA())
                            {
                                Texture2D texture = CUiManager.create_texture(UT.GetChara2DPath(item.GetCHARACTER().pic));
                                this.obj_kekkai01_img.SetVisible(true);

                                GameObject2[] objs = new GameObject2[3];
                                FindList.Set(this.obj_kekkai01_img, ref objs, new FindList[]
                                {
                                    new FindList(1,"chara_full_1024"),
                                    new FindList(0,"chara_full_2048"),
                                    new FindList(2,"chara_full"),
                                });

                                if (texture.width <= 1024)
                                {
                                    objs[1].SetVisible(true);
                                    objs[1].SetTexture(texture);
                                    objs[0].SetVisible(false);
                                }
                                else
                                {
                                    objs[0].SetVisible(true);
                                    objs[0].SetTexture(texture);
                                    objs[1].SetVisible(false);
                                }
                                objs[2].SetPos(0.0f, -100.0f);
                                objs[2].SetSclX(0.5f);
                                objs[2].SetSclZ(0.5f);

                                GameObject2 image = new GameObject2(this.obj_kekkai01_img.FindObject("chara_full"));
                                image.SetPos(-240.0f, -235.0f);
                                image.SetSclX(1.0f);
                                image.SetSclZ(1.0f);
                            }
                            else
                            if (item.IsST_SYASI())
                            {
                                this.car = new CUiTank();
                                this.car.initialize(LAYER.USER_2, true, false);
                                if (gacha_data_list[num].m_serial > 0)
                                {
                                    this.car.add_tank_serial(gacha_data_list[num].m_serial, 0.0f, -160.0f, 0.0f, 1.8f);
                                }
                                else
                                {
                                    this.car.add_tank_direct(item.GetItemId(), 0.0f, -160.0f, 0.0f, 1.8f, -1);
                                }
                                this.car.set_camera_rect(42.0f, 174.0f, 580, 263);
                            }
                            else
                            if (item.IsST_CUNIT())
                            {
                                this.parts = new CUiParts();
                                this.parts.initialize(LAYER.USER_2, true, false, 2);
                                this.parts.add_cunit(item.GetST_CUNIT().model, -11.0f, 3.0f, 0.0f, 1.2f);
                            }
                            else
                            if (item.IsST_ENGINE())
                            {
                                this.parts = new CUiParts();
                                this.parts.initialize(LAYER.USER_2, true, false, 2);
                                this.parts.add_engine(item.GetST_ENGINE().model, -11.0f, 3.0f, 0.0f, 1.2f);
                            }
                            else
                            if (item.IsST_HEIKI())
                            {
                                this.parts = new CUiParts();
                                this.parts.initialize(LAYER.USER_2, true, false, 2);
                                this.parts.add_parts_gacha(item.GetItemId());

                                if (gacha_data_list[num].m_serial > 0)
                                {
                                    this.parts.set_color(UserWork.GetParts(gacha_data_list[num].m_serial).HeikiColor);
                                }
                                else
                                {
                                    this.parts.set_color(_ST_ITEM.FromItemId(item.GetItemId()).HeikiColor);
                                }
                            }

                            // While a detail page is open, the garage list hides its two action
                            // buttons, while the map list is hidden and made untouchable as a
                            // whole. Step 57 reverses this.
                            if (!is_create_map)
                            {
                                UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_uketotte_syuuryou"), false);
                                UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_uketotte_syuuryou"), false);
                                UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_baikyaku_mode"), false);
                                UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_baikyaku_mode"), false);
                            }
                            else
                            {
                                this.obj_garhca_ichiran.SetVisible(false);
                                this.obj_garhca_ichiran.SetTouchEnabled(false);
                            }


                            foreach (GameObject2 obj2_ in this.obj_gacha_result_icon)
                            {
                                if (obj2_ != null)
                                {
                                    obj2_.SetVisible(false);
                                }
                            }
                            foreach (GameObject2 obj2_ in this.obj_gacha_result_icon_first)
                            {
                                if (obj2_ != null)
                                {
                                    obj2_.SetVisible(false);
                                }
                            }

                            if (this.obj_bonus_img != null)
                            {
                                this.obj_bonus_img.SetVisible(false);
                            }

                            // In the tutorial the touch check is reset before the detail page
                            // waits for input.
                            if (Menu.IsTutorial())
                            {
                                InputManager.ResetTouchObjChk();
                            }

                            step = 57;
                        }
                    }
                }
                break;

                // Waits for the tutorial script to finish (check_oa false), then starts loading
                // the "ui/FIX/tutorial" object.
                case 52:
                    if (!check_oa())
                    {
                        GL.StartCoroutine(GL.m_server.LoadCacheObj("ui/FIX/tutorial", null));
                        step = 53;
                    }
                    break;

                // Polls GL.m_server.GetObj until it returns the object, keeps it as
                // obj_parts_message at (153, -180), and passes the list's btn_uketotte_syuuryou to
                // InputManager.SetTouchObjChk before returning to the list. release_after deletes
                // the message.
                case 53:
                    GameObject obj_oa = GL.m_server.GetObj();
                    if (obj_oa != null)
                    {
                        this.obj_parts_message = new GameObject2(obj_oa);
                        obj_parts_message.SetPos(153.0f, -180.0f);

                        InputManager.SetTouchObjChk(this.obj_garhca_ichiran.FindObject("btn_uketotte_syuuryou"));
                        step = 51;
                    }
                    break;

            // Closes a detail page opened from the list on button 24, reversing step 51. The info
            // panel, backdrop, artwork and model go away, and the list buttons, icons, markers and
            // bonus image return.
            case 57:
                if (InputManager.IsRelease(true))
                {
                    if (InputManager.GetTouchBtnId(true) == 24)
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);

                        this.info.out_info();

                        obj2 = m_model_obj[(int)OBJ_ID.BG_ITEM_GET];
                        if (obj2 != null)
                        {
                            obj2.SetVisible(false);
                        }
                        if (obj_kekkai01_img != null)
                        {
                            this.obj_kekkai01_img.SetVisible(false);
                        }
                        if (this.car != null)
                        {
                            this.car.release();
                            this.car = null;
                        }
                        if (this.parts != null)
                        {
                            this.parts.release();
                            this.parts = null;
                        }

                        if (!is_create_map)
                        {
                            UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_uketotte_syuuryou"), true);
                            UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_uketotte_syuuryou"), true);
                            UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_baikyaku_mode"), true);
                            UT.SetVisible(this.obj_garhca_ichiran.FindObject("btn_baikyaku_mode"), true);
                        }
                        else
                        {
                            this.obj_garhca_ichiran.SetVisible(true);
                            this.obj_garhca_ichiran.SetTouchEnabled(true);
                        }
                        for (int i = 0; i < this.gacha_num; i++)
                        {
                            obj2 = this.obj_gacha_result_icon[i];
                            if (obj2 != null)
                            {
                                obj2.SetVisible(true);
                            }
                            obj2 = this.obj_gacha_result_icon_first[i];
                            if (obj2 != null)
                            {
                                obj2.SetVisible(true);
                            }
                        }

                        if (this.obj_bonus_img != null)
                        {
                            this.obj_bonus_img.SetVisible(true);
                        }

                        step = 51;
                    }
                }
                break;

            // After the later tutorial script ends, calls InputManager.SetTouchDisableEx with
            // false for LAYER.USER_9 and USER_10, enables flicks and resets the touch check before
            // returning to the list.
            case 58:
                if (!check_oa())
                {
                    InputManager.SetTouchDisableEx(new LAYER[] { (LAYER.USER_9), (LAYER.USER_10) }, false);
                    InputManager.FlickEnable(true);

                    InputManager.ResetTouchObjChk();

                    step = 51;
                }
                break;
        }
    }

    /// <summary>
    /// Starts downloading "script/&lt;name&gt;.bytes" through GL.m_server and keeps the prefixed
    /// name for check_oa, which creates the script once the bytes arrive.
    /// </summary>
    private void load_oa(string name)
    {
        name = "script/" + name;
        GL.StartCoroutine(GL.m_server.DownloadBytes(name + ".bytes"));
        this.scp_name = name;
    }

    /// <summary>
    /// Returns true while the tutorial script is still downloading or running, and false on the
    /// call where it finishes. The Scp is created on the first call that sees bytes from
    /// GL.m_server.GetBytes and is updated on every second call after that. Example: with
    /// scp_oa_wait at 0, one call raises it to 1 and skips; the next raises it to 2, resets it and
    /// runs Update.
    /// </summary>
    private bool check_oa()
    {
        if (this.scp_oa == null)
        {
            if (GL.m_server.GetBytes() != null)
            {
                this.scp_oa = new Scp(this.scp_name, false, GL.m_camera.transform.position, null, false);
            }
        }
        else
        {
            if ((++this.scp_oa_wait) > 1)
            {
                this.scp_oa_wait = 0;
                if (!this.scp_oa.Update())
                {
                    this.scp_oa.Delete();
                    this.scp_oa = null;
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True only at step 60, which button 362 on the list reaches; update has no case there, so the
    /// state stays.
    /// </summary>
    public bool is_end_sell()
    {
        if (step == 60) return true;
        else return false;
    }

    /// <summary>
    /// True only at step 61, reached from buttons 363 or 596.
    /// </summary>
    public bool is_end_get()
    {
        if (step == 61) return true;
        else return false;
    }

    /// <summary>
    /// Switches the garage menu, the user status bar (updating, visibility and all texts) and the
    /// return button on or off together. Any of them that CUiGarage does not return is skipped.
    /// </summary>
    private void set_enable_garage(bool enable)
    {
        CUiGarageMenu menu = CUiGarage.get_garage_menu();
        if (menu != null)
        {
            menu.set_enable_menu(enable);
        }
        CUiUserStatus info = CUiGarage.get_user_status();
        if (info != null)
        {
            info.set_update(enable);
            info.set_visible(enable);
            info.set_visible_text_all(enable);
        }
        CUiReturn ret = CUiGarage.get_return();
        if (ret != null)
        {
            ret.set_visible(enable);
        }
    }

    /// <summary>
    /// One draw result: the item, its serial when it is an owned part, its rarity level, and
    /// whether the player sees it for the first time.
    /// </summary>
    class GachaData
    {
        public GDCItemData m_item;              //!< ガチャデータ
        /// <summary>
        /// Positive for owned parts and -1 when the input was an item number. update tests m_serial
        /// &gt; 0 to choose between serial and item-id lookups.
        /// </summary>
        public int m_serial;
        public int m_rare;                      //!< レア度
        public bool m_first;                    //!< 初ゲットフラグ

        /// <summary>
        /// Interprets the input by context. Outside the tutorial, a garage input is a part serial
        /// and a map input is an item number. Inside the tutorial, the input is an item number
        /// below TutorialPoint 15 and a serial from 15 on, whatever is_map says.
        /// </summary>
        public GachaData(int serial, bool is_map)
        {
            int no = 0;

            if (!Menu.IsTutorial())
            {
                if (!is_map)
                {
                    no = UserWork.GetParts(serial).no;
                    this.m_serial = serial;
                }
                else
                {
                    no = serial;
                    this.m_serial = -1;
                }
            }
            else
            if (UserWork.TutorialPoint < 15) //チュートリアル中
            {
                no = serial;
                this.m_serial = -1;
            }
            else
            {
                no = UserWork.GetParts(serial).no;
                this.m_serial = serial;
            }

            this.m_item = new GDCItemData(no);

            this.m_rare = m_item.RareLevel;
            this.m_first = true;

            // The item is first-get unless its number appears in the collection list: OldItemZukan
            // when it exists, otherwise ItemZukan.
            if (UserWork.OldItemZukan == null)
            {
                foreach (int item_no in UserWork.ItemZukan)
                {
                    if (item_no == no)
                    {
                        this.m_first = false;
                        break;
                    }
                }
            }
            else
            {
                foreach (int item_no in UserWork.OldItemZukan)
                {
                    if (item_no == no)
                    {
                        this.m_first = false;
                        break;
                    }
                }
            }

            // In the tutorial every result counts as first-get, overriding the collection check.
            // initialize_pre still clears repeats afterwards.
            if (Menu.IsTutorial())
            {
                this.m_first = true;
            }
        }

        /// <summary>
        /// Passes the rarity through UT.GetRareTexIdx. Callers subtract 1 to index the five-entry
        /// name arrays filled in load_file_tex.
        /// </summary>
        public int GetTexIdx()
        {
            return UT.GetRareTexIdx(this.m_rare);
        }

        /// <summary>
        /// Returns the raw rarity level, used as the U offset on ball and icon frames.
        /// </summary>
        public int GetTexIdxUV()
        {
            return this.m_rare;
        }
    }

    /// <summary>
    /// Wraps a TextureM and forwards visibility and deletion only when one is set.
    /// </summary>
    class GachaModelList
    {
        public TextureM m_tex;

        public GachaModelList(TextureM tex)
        {
            this.m_tex = tex;
        }

        public void SetVisible(bool enable)
        {
            if (this.m_tex != null)
            {
                m_tex.SetVisible(enable);
            }
        }

        public void Delete()
        {
            if (this.m_tex != null)
            {
                m_tex.Delete();
            }
        }
    }

    /// <summary>
    /// One row of the child-name table in create: the child name, the m_model_obj slot it fills,
    /// and the visibility action.
    /// </summary>
    class GachaVisibleList
    {
        public string m_name;
        public OBJ_ID m_idx;
        /// <summary>
        /// 0 leaves visibility unchanged, -1 hides the child and 1 shows it.
        /// </summary>
        public int m_visible;
        
        public GachaVisibleList(string name, OBJ_ID idx, int vis = 0)
        {
            this.m_name = name;
            this.m_idx = idx;
            this.m_visible = vis;
        }
    }

    /// <summary>
    /// A texture path requested by load_file_list for one result. create reads it for the icon, and
    /// release_after releases it.
    /// </summary>
    class GachaLoadList
    {
        public string m_name;
        /// <summary>
        /// 1 for character results, 0 otherwise.
        /// </summary>
        public int m_type;

        public GachaLoadList(string name, int type)
        {
            this.m_name = name;
            this.m_type = type;
        }
    }

    /// <summary>
    /// Slots of m_model_obj. MAX is the slot count, 22, and sizes the array.
    /// </summary>
    enum OBJ_ID
    {
        BG,
        TAKION,
        TAKION_FLASH,

        RANK_NAME,
        RANK_NAME2,
        RANK_NAME3,
        RANK_NAME4,

        FLASH,

        TEXT_WINDOW,
        ITEM_FRAME_BACK,

        BG_ITEM_GET,
        ITEM_GET_FLASH_A,
        ITEM_GET_FLASH_B,
        ITEM_GET_FLASH_C,
        FONT_ITEM_NAME,
        FONT_BACK,

        KIRA,
        KIRA2,
        KIRA3,
        KIRA4,
        KIRA_LINE,
        KIRA_HEX,

        MAX
    }

    /// <summary>
    /// Rarity levels compared with GachaData.m_rare, from NORMAL at 0 to GOD_RARE at 4.
    /// </summary>
    enum RARE
    {
        NORMAL,
        SMALL_RARE,
        RARE,
        GEKI_RARE,
        GOD_RARE,
    }

    /// <summary>
    /// One entry per result in display order. Its length equals gacha_num and matches every
    /// per-result array.
    /// </summary>
    private GachaData[] gacha_data_list;
    private Camera cam_gacha;
    private Camera cam_sell;

    private GameObject2 obj_gacha_ensyutu;
    
    /// <summary>
    /// Per-result slot objects: placed in step 20, opened in step 30, and replaced by the icon in
    /// step 40.
    /// </summary>
    private GameObject2[] obj_gacha_blight_ball;
    private GameObject2[] obj_gacha_result_icon;

    /// <summary>
    /// Objects found under obj_gacha_ensyutu, indexed by OBJ_ID. Slots whose child was not found,
    /// or which the mode skips, stay null.
    /// </summary>
    private GameObject2[] m_model_obj;

    

    private CUiGarageGacha.eTYPE pay_type;

    /// <summary>
    /// True when any result was first-get at initialization; load then requests the marker prefab.
    /// </summary>
    private bool need_file_load;
    private GachaModelList[] model_list;


    private GameObject2 obj_garhca_ichiran;
    private GameObject2 obj_bonus;
    /// <summary>
    /// Non-null only for store results that also get the showcase.
    /// </summary>
    private GameObject2[] obj_gacha_result_icon_first;

    private UiGarageGachaResultPartsInfo info;
    private CUiParts parts;
    private CUiTank car;

    private GameObject2 obj_parts_message;
    private GameObject2 obj_kekkai01_img;
    private GameObject2 obj_map_shippai;

    private GameObjectUI obj_shippai;
    private GameObjectUI obj_shippai_mess;
    private Text obj_shippai_mess_text;

    /// <summary>
    /// Current state of update. 60 and 61 are the end states that is_end_sell and is_end_get read.
    /// </summary>
    private int step;
    /// <summary>
    /// Index of the result being launched or revealed.
    /// </summary>
    private int gacha_image;
    private int gacha_num;
    /// <summary>
    /// Countdown, in update calls, for the timed steps.
    /// </summary>
    private int gacha_wait;
    /// <summary>
    /// Previous launch point from step 10, used to reroll immediate repeats.
    /// </summary>
    private int last_light_ball_idx;

    private bool need_bonus_anim;
    /// <summary>
    /// Set by a touch during step 5, so only a later release counts as a skip.
    /// </summary>
    private bool push_anim;
    private bool need_create;

    /// <summary>
    /// True for results set up by initialize_map; selects map prefabs, layers and positions
    /// throughout.
    /// </summary>
    private bool is_create_map;
    /// <summary>
    /// False only for a map result without store, which takes the failure path instead of icons and
    /// showcases.
    /// </summary>
    private bool store_mode;

    private GameObjectUI obj_bonus_cutin;
    private GameObjectUI obj_bonus_img;
    private GameObjectUI obj_bonus_effect;

    /// <summary>
    /// Per-rarity texture names indexed by GetTexIdx() - 1 and filled by load_file_tex.
    /// </summary>
    private string[] str_ef02_light_ball = new string[5];
    private string[] str_ef02_light_ball_launch = new string[5];
    private string[] str_ef04_light_vanish_kira = new string[5];
    private string[] str_ef04_light_vanish_ring = new string[5];
    private string[] str_ef05_flash_b = new string[5];
    private string[] str_ef05_flash_slide = new string[5];
    private string[] str_ef08_flash = new string[5];
    private string[] str_item_get = new string[5];

    private string str_bg;
    private string str_telepo_shadow;
    private string str_telepo_b;
    private string str_telepo_a;

    private List<GachaLoadList> gacha_load_file_list = new List<GachaLoadList>();
    private List<string> gacha_load_file_list_cutin = new List<string>();
    /// <summary>
    /// Chassis models loaded by load_file_list, one entry per load, so release_after can release
    /// each load.
    /// </summary>
    private List<int> gacha_load_file_tank = new List<int>();

    /// <summary>
    /// Id of the MAKEOFF sound from step 0, stopped by a skip in step 5 and then set to -1.
    /// </summary>
    private int sound_id;

    private Scp scp_oa;
    private string scp_name;
    /// <summary>
    /// Counts check_oa calls so the script updates on every second call.
    /// </summary>
    private int scp_oa_wait;
}
