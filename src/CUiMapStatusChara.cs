/// <summary>
/// Shows the status of one team slot's character and that slot's vehicle number and name.
/// initialize registers the panel with CUiManager, stores the slot index, sets up the face header,
/// and resolves the large character image path. load requests the power_chara asset, and create
/// instantiates it, binds named child objects, numbers and texts into arrays indexed by the enums,
/// and calls SetStatus to fill them from the slot's member id and tank slot. set_chara_skill fills
/// the three skill rows, either from SetStatus when is_anim_end reports true or from
/// start_in_after. release_after unregisters the panel, frees the asset and releases the header.
/// </summary>
public class CUiMapStatusChara : CUiPrefab
{
    private CUiGarageCharaTopFullUp m_charaUpTopUI;

    /// <summary>
    /// Set in initialize and turned into a texture in SetStatus for the icon.
    /// </summary>
    private string m_filePath;

    /// <summary>表示するチーム番号</summary>
    private int m_team_serial;

    /// <summary>
    /// Indexes m_num; MAX sizes the array.
    /// </summary>
    enum eNUM_ID
    {
        NUM_TANK = 0,
        NUM_SKILL_01,
        NUM_SKILL_02,
        NUM_SKILL_03,

        MAX,
    }

    private TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];

    /// <summary>元データID</summary>
    enum eOBJECT_ID
    {
        WINDOW = 0,
        LOCK_KEY,
        ICON,
        ICON_BG,
        ICON_FL,
        EXP_GAUGE,

        SKILL_01,
        SKILL_02,
        SKILL_03,
        SKILL_LV_01,
        SKILL_LV_02,
        SKILL_LV_03,
        BTN_CHARA,

        MAX,
    }

    /// <summary>
    /// Indexes m_text; the TEXT_SKILL entries are driven by set_chara_skill and the rest by
    /// SetStatus.
    /// </summary>
    enum eTEXT_ID
    {
        TEXT_TANK_NAME = 0,
        TEXT_SKILL_01,
        TEXT_SKILL_02,
        TEXT_SKILL_03,

        TEXT_KATAGAKI,
        TEXT_NAME,
        TEXT_JOB_NAME,
        TEXT_RARTY,
        TEXT_LV_NUM,
        TEXT_EXP_NUM,
        TEXT_NEXT_EXP,
        TEXT_WAN_NUM,
        TEXT_SOU_NUM,
        TEXT_OTOKO_NUM,
        TEXT_SENN_NUM,
        TEXT_UNN_NUM,
        TEXT_BUKI_NUM,

        MAX
    }

    private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

    /// <summary>コンストラクタ</summary>
    public CUiMapStatusChara()
    {
    }

    /// <summary>初期化</summary>
    public void initialize(int num, LAYER lay = LAYER.UI)
    {
        CUiManager.add_prefab(this);

        m_team_serial = num;

        m_charaUpTopUI = new CUiGarageCharaTopFullUp();
        m_charaUpTopUI.initialize(LAYER.USER_3, 7);
        // The header is set up on USER_3 and then moved to USER_9 at depth 10, which replaces the
        // layer it was initialized with.
        m_charaUpTopUI.set_layer_and_depth(LAYER.USER_9 ,10);

        // The member id at the slot gives the big image path. The lay parameter is not used in
        // this method.
        int charaID = UserWork.CurrentTeam.member[m_team_serial];
        m_filePath = UT.GetCharaBigPath(charaID);
    }

    /// <summary>ロード</summary>
    public override void load()
    {
        CUiManager.load_file("power_chara", "textmesh");
    }

    /// <summary>作成</summary>
    public override void create()
    {
        menu_prefab = CUiManager.create_object("power_chara");

        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        FindList[] listObj = new FindList[]
        {
            new FindList((int)eOBJECT_ID.WINDOW, "win_rental_char_tab01"),
            new FindList((int)eOBJECT_ID.LOCK_KEY, "keyL_big_ui"),
            new FindList((int)eOBJECT_ID.ICON, "waku_chara01"),
            new FindList((int)eOBJECT_ID.ICON_BG, "waku_char_bg"),
            new FindList((int)eOBJECT_ID.ICON_FL, "waku_char_fuchi"),
            new FindList((int)eOBJECT_ID.EXP_GAUGE, "expber_02"),

            new FindList((int)eOBJECT_ID.SKILL_01, "btn_char_skill01"),
            new FindList((int)eOBJECT_ID.SKILL_02, "btn_char_skill02"),
            new FindList((int)eOBJECT_ID.SKILL_03, "btn_char_skill03"),
            new FindList((int)eOBJECT_ID.SKILL_LV_01, "text_skilllevel_right01"),
            new FindList((int)eOBJECT_ID.SKILL_LV_02, "text_skilllevel_right02"),
            new FindList((int)eOBJECT_ID.SKILL_LV_03, "text_skilllevel_right03"),
            new FindList((int)eOBJECT_ID.BTN_CHARA, "btn_char_plus"),
        };
        // Binds each eOBJECT_ID slot to the child with the paired name, so the list and the enum
        // must stay in step.
        FindList.Set(menu_prefab, ref menu_object, listObj);

        FindList[] listNum = new FindList[]
        {
            new FindList((int)eNUM_ID.NUM_TANK, "kuruma_number"),
            new FindList((int)eNUM_ID.NUM_SKILL_01, "rental_skillLv01"),
            new FindList((int)eNUM_ID.NUM_SKILL_02, "rental_skillLv02"),
            new FindList((int)eNUM_ID.NUM_SKILL_03, "rental_skillLv03"),
        };
        FindList.TextureNum(menu_prefab, ref m_num, listNum);
        // Every number starts at 1. SetStatus then overwrites the tank number, and set_chara_skill
        // overwrites or hides the skill numbers.
        m_num[(int)eNUM_ID.NUM_TANK           ].SetNum(1);
        m_num[(int)eNUM_ID.NUM_SKILL_01].SetNum(1);
        m_num[(int)eNUM_ID.NUM_SKILL_02].SetNum(1);
        m_num[(int)eNUM_ID.NUM_SKILL_03].SetNum(1);

        FindList[] listtext = new FindList[]
        {
            new FindList((int)eTEXT_ID.TEXT_TANK_NAME, "rental_kurumaname"),
            new FindList((int)eTEXT_ID.TEXT_SKILL_01, "rental_skillname01"),
            new FindList((int)eTEXT_ID.TEXT_SKILL_02, "rental_skillname02"),
            new FindList((int)eTEXT_ID.TEXT_SKILL_03, "rental_skillname03"),

            new FindList((int)eTEXT_ID.TEXT_KATAGAKI, "rental_chara_katagaki"),
            new FindList((int)eTEXT_ID.TEXT_NAME, "rental_chara_name"),
            new FindList((int)eTEXT_ID.TEXT_JOB_NAME, "rental_chara_jobname"),
            new FindList((int)eTEXT_ID.TEXT_RARTY, "rental_chara_rarty"),
            new FindList((int)eTEXT_ID.TEXT_LV_NUM, "rental_chara_Lvnum"),
            new FindList((int)eTEXT_ID.TEXT_EXP_NUM, "rental_exp_num"),
            new FindList((int)eTEXT_ID.TEXT_NEXT_EXP, "charapage_UpExpnum"),
            new FindList((int)eTEXT_ID.TEXT_WAN_NUM, "rental_power_num"),
            new FindList((int)eTEXT_ID.TEXT_SOU_NUM, "rental_speed_num"),
            new FindList((int)eTEXT_ID.TEXT_OTOKO_NUM, "rental_man_num"),
            new FindList((int)eTEXT_ID.TEXT_SENN_NUM, "rental_fightlv_num"),
            new FindList((int)eTEXT_ID.TEXT_UNN_NUM, "rental_drivelv_num"),
            new FindList((int)eTEXT_ID.TEXT_BUKI_NUM, "rental_weaponlv_num"),
        };
        FindList.Text(menu_prefab, ref m_text, listtext);

        // Skill buttons start on UV (0, 5) and the level badges start hidden until set_chara_skill
        // decides what each slot shows.
        menu_object[(int)eOBJECT_ID.SKILL_01].SetUV(0, 5);
        menu_object[(int)eOBJECT_ID.SKILL_02].SetUV(0, 5);
        menu_object[(int)eOBJECT_ID.SKILL_03].SetUV(0, 5);
        menu_object[(int)eOBJECT_ID.SKILL_LV_01].SetVisible(false);
        menu_object[(int)eOBJECT_ID.SKILL_LV_02].SetVisible(false);
        menu_object[(int)eOBJECT_ID.SKILL_LV_03].SetVisible(false);

        // Called last because it writes into all three arrays bound above.
        SetStatus();
    }

    /// <summary>解放</summary>
    public override void release_after()
    {
        // Unregisters first, then releases the asset and deletes the instance; the header is
        // released only if it was created.
        CUiManager.remove_prefab(this);
        CUiManager.release_file("power_chara");//フォルダ名
        menu_prefab.Delete();

        if (m_charaUpTopUI != null)
        {
            m_charaUpTopUI.release();
        }
    }

    public override void start_in_before()
    {
        // Skill buttons and the plus button get a null clip, and the level badges are stopped
        // before the panel animates in.
        menu_object[(int)eOBJECT_ID.SKILL_01].SetAnimClip(null);
        menu_object[(int)eOBJECT_ID.SKILL_02].SetAnimClip(null);
        menu_object[(int)eOBJECT_ID.SKILL_03].SetAnimClip(null);

        menu_object[(int)eOBJECT_ID.SKILL_LV_01].StopAnim();
        menu_object[(int)eOBJECT_ID.SKILL_LV_02].StopAnim();
        menu_object[(int)eOBJECT_ID.SKILL_LV_03].StopAnim();

        menu_object[(int)eOBJECT_ID.BTN_CHARA].SetAnimClip(null);
    }

    public override void start_in_after()
    {
        // Re-reads the slot's member id and refills the skills, since SetStatus only does so if
        // the animation had already ended.
        int charaID = UserWork.CurrentTeam.member[m_team_serial];
        set_chara_skill(charaID);

        // When the slot holds the rental character, the tank number is hidden.
        if (charaID == UserWork.RentalCharaSerial)
        {
            m_num[(int)eNUM_ID.NUM_TANK].SetVisible(false);
        }
    }

    public override void update()
    {
        // Only polls the touch id; 0 is ignored and no other id is handled.
        int touchBtnId = InputManager.GetTouchBtnId();
        switch (touchBtnId)
        {
            case 0: break;
        }
    }

    private void SetStatus()
    {
        //車のスロット番号
        int no = UserWork.CurrentTeam.tank[m_team_serial];
        //女キャラのシリアル番号
        int id = UserWork.CurrentTeam.member[m_team_serial];

        //顔
        m_charaUpTopUI.set_texture_chara_serial(id);

        // Every text below is read from this one GDChara built from the member id.
        valnetor.GDChara c_tank_data = new valnetor.GDChara(id);

        m_num[(int)eNUM_ID.NUM_TANK].SetNum(no + 1);

        m_text[(int)eTEXT_ID.TEXT_TANK_NAME].SetText(UserWork.GetTank(no).name);//戦闘機の名前
        m_text[(int)eTEXT_ID.TEXT_KATAGAKI].SetText(c_tank_data.Title + c_tank_data.Name);
        //キャラクターの船内での名前
        m_text[(int)eTEXT_ID.TEXT_NAME].SetText("");
        m_text[(int)eTEXT_ID.TEXT_NAME].SetVisible(false);
        m_text[(int)eTEXT_ID.TEXT_JOB_NAME].SetText(c_tank_data.JobName());//戦闘機の職業
        m_text[(int)eTEXT_ID.TEXT_RARTY].SetText(c_tank_data.RareName());//戦闘機のレアリティー
        m_text[(int)eTEXT_ID.TEXT_LV_NUM].SetText((int)c_tank_data.Level);//戦闘機のレベル
        m_text[(int)eTEXT_ID.TEXT_EXP_NUM].SetText(c_tank_data.CalcCumulativeExp().ToString());//戦闘機の現在の経験値
        m_text[(int)eTEXT_ID.TEXT_NEXT_EXP].SetText(c_tank_data.CalcNextExp().ToString());//戦闘機の次のレベルまでの経験値

      //戦闘機の経験値（現在の値÷次のレベルまでの値）
        float next_exp_time = 0;
        int nowexp = 0;
        // Gauge fill is Experience divided by the table's exp for the current level, as a whole
        // percent; for example, 30 of 120 gives 25, so the scale is 0.25. At level 99 or above it
        // stays 0, and the % 100 wraps 100 to 0 and 130 to 30.
        if (c_tank_data.Level < 99)
            nowexp = (int)(((float)c_tank_data.Experience / (float)DATA.CHARACTER_EXP[(int)c_tank_data.Level].exp) * 100.0f);//数値処理
        nowexp %= 100;//数字表示過多
        next_exp_time = nowexp * 0.01f;


        menu_object[(int)eOBJECT_ID.EXP_GAUGE].SetSclX(next_exp_time);//経験値ゲージ

        m_text[(int)eTEXT_ID.TEXT_WAN_NUM].SetText((int)c_tank_data.CalcAttack());//戦闘機の攻撃力
        m_text[(int)eTEXT_ID.TEXT_SOU_NUM].SetText((int)c_tank_data.CalcAgility());//戦闘機の速さ
        m_text[(int)eTEXT_ID.TEXT_OTOKO_NUM].SetText((int)c_tank_data.Manliness);//戦闘機の男度
        m_text[(int)eTEXT_ID.TEXT_SENN_NUM].SetText((int)c_tank_data.CalcBattleLv());
        m_text[(int)eTEXT_ID.TEXT_UNN_NUM].SetText((int)c_tank_data.CalcDriveLv());//戦闘機の運転指数
        m_text[(int)eTEXT_ID.TEXT_BUKI_NUM].SetText((int)c_tank_data.CalcWeaponLv());//戦闘機の武器指数

        // Skills are filled here only when is_anim_end reports true; otherwise start_in_after
        // fills them.
        if (is_anim_end())
        {
            set_chara_skill(id);
        }

        // The lock key uses UV (0, 0) when HasPossessFlag2 is set and (0, 1) when it is not.
        _ST_ITEM parts = UserWork.GetParts(id);
        if (parts.HasPossessFlag2)
        {
            menu_object[(int)eOBJECT_ID.LOCK_KEY].SetUV(0, 0);
        }
        else
        {
            menu_object[(int)eOBJECT_ID.LOCK_KEY].SetUV(0, 1);
        }

        //アイコン画像
        menu_object[(int)eOBJECT_ID.ICON].SetTexture(CUiManager.create_texture(m_filePath));
        //アイコン背景
        menu_object[(int)eOBJECT_ID.ICON_BG].SetUV(c_tank_data.Rarity, 0);
        //アイコンフチ
        menu_object[(int)eOBJECT_ID.ICON_FL].SetUV(c_tank_data.Rarity, 0);
    }

    /// <summary>
    /// スキル情報を設定します
    /// </summary>
    /// <param name="chara">キャラのシリアル番号</param>
    public void set_chara_skill(int chara)
    {
        // Four parallel arrays map skill slot i to its text, number, button and level badge, so
        // slot i uses element i of each.
        int[] text_p = new int[] { (int)eTEXT_ID.TEXT_SKILL_01, (int)eTEXT_ID.TEXT_SKILL_02, (int)eTEXT_ID.TEXT_SKILL_03 };
        int[] num_p = new int[] { (int)eNUM_ID.NUM_SKILL_01, (int)eNUM_ID.NUM_SKILL_02, (int)eNUM_ID.NUM_SKILL_03 };
        int[] skill_btn = new int[] { (int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03 };
        int[] skill_lv = new int[] { (int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02, (int)eOBJECT_ID.SKILL_LV_03 };

        // A chara of -1 blanks all three rows: texts, numbers and badges are hidden, and the
        // buttons are greyed to UV (0, 4) and made untouchable.
        if (chara == -1)
        {
            for (int i = 0; i < text_p.Length; i++)
            {
                m_text[text_p[i]].SetVisible(false);
                m_num[num_p[i]].SetVisible(false);
                menu_object[skill_btn[i]].SetUV(0, 4);
                menu_object[skill_btn[i]].SetTouchEnabled(false);
                menu_object[skill_lv[i]].SetVisible(false,false);
            }
            return;
        }


        valnetor.GDChara cha = new valnetor.GDChara(chara);
        _CHARACTER_T.Skill[] skills = cha.Skills;
        // One row per entry in cha.Skills.
        for (int i = 0; i < skills.Length; i++)
        {
            // A skill id of 0 marks an empty slot, labelled by its one-based number; i = 1 reads
            // "スロット2".
            if (skills[i].id != 0)
            {
                m_text[text_p[i]].SetText(DATA.SKIL_DATA[(int)skills[i].id].name);
                // The button's UV column comes from the skill type. Buttons stay untouchable in
                // every branch, so the rows are display only.
                menu_object[skill_btn[i]].SetUV(0, skills[i].GetSkillType());
                m_text[text_p[i]].SetVisible(true);
                menu_object[skill_btn[i]].SetTouchEnabled(false);
                menu_object[skill_lv[i]].SetVisible(true, false);
                // Level 10 hides the number and uses badge UV (0, 1); any other level shows the
                // number with badge UV (0, 0).
                if (skills[i].lv == 10)
                {
                    m_num[num_p[i]].SetVisible(false);
                    menu_object[skill_lv[i]].SetUV(0,1);
                }
                else
                {
                    m_num[num_p[i]].SetNum(skills[i].lv);
                    m_num[num_p[i]].m_obj.SetVisible(true,false);
                    menu_object[skill_lv[i]].SetUV(0, 0);
                }
            }
            else
            {
                m_text[text_p[i]].SetText("スロット" + (i+1));
                m_num[num_p[i]].SetVisible(false);
                menu_object[skill_btn[i]].SetUV(0, 4);
                menu_object[skill_btn[i]].SetTouchEnabled(false);
                menu_object[skill_lv[i]].SetVisible(false, false);
            }
        }
    }

}
