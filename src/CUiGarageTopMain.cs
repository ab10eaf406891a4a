/*
 * Runs the garage main screen: player status (class, fame, fuel, coins) in number textures and
 * gauges, plus a tank display that slides between teams. Flicks on the prefab or the arrow buttons
 * call tema_change_left or tema_change_right. These pick the next team that has any member or tank
 * and call tank_reset_start. update then moves tank_mode through slide out (3), load the new team
 * (4), slide in (5) and idle (2). Every team's tanks are loaded in load and released in
 * release_after.
 */
using System.Collections;
using UnityEngine;

public class CUiGarageTopMain : CUiPrefab
{
    
    public CUiGarageTopMain()
    {
    }
    
    /// <summary>
    /// Reports is_now_reload, which every tank_reset_start sets and only tema_change_end clears.
    /// </summary>
    public bool is_tema_chenge_now
    {
        get
        {
            return this.is_now_reload;
        }
    }
    
    /// <summary>
    /// tank_mode 0 (INIT) makes the first tank_reset_start load the team at once, with no
    /// slide-out.
    /// </summary>
    public override void initialize()
    {
        this.ui_tank = new CUiTank();
        this.ui_tank.initialize(LAYER.USER_1, true, true, 0f);
        this.ui_team_name = new CUiGarageTopTeamName();
        this.ui_team_name.initialize();
        this.ui_team_name.set_layer(LAYER.USER_2);
        this.is_drag = false;
        this.slide_total = 0f;
        this.now_team_num = UserWork.CurrentTeamId;
        this.is_direction_check = 0;
        this.tank_mode = 0;
        CUiManager.add_prefab(this);
    }
    
    public override void load()
    {
        CUiManager.load_file("garage", null);
        this.load_tank_file();
    }
    
    public override void create()
    {
        this.main_camera = GL.AddCameraUiEx(" for GarageTop", this.m_layer);
        this.menu_prefab = CUiManager.create_object("garage");
        this.menu_object = new GameObject2[7];
        FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "meisei01"),
			new FindList(1, "nenryo01"),
			new FindList(2, "nenryo02"),
			new FindList(3, "btn_syutsugeki"),
			new FindList(4, "pagetitle_textext"),
			new FindList(5, "btn_garage_yazirusi_L"),
			new FindList(6, "btn_garage_yazirusi_R")
		});
        this.menu_object[4].SetUV(0f, 1f);
        this.menu_object[4].SetAnimClip("002", false);
        FindList.TextureNum(this.menu_prefab, ref this.tn_main, new FindList[]
		{
			new FindList(0, "classlevel"),
			new FindList(1, "meisei_all"),
			new FindList(2, "meisei_next"),
			new FindList(3, "nenryo_bunshi"),
			new FindList(4, "nenryo_bunbo"),
			new FindList(5, "nenryo_next_m"),
			new FindList(6, "nenryo_next_s"),
			new FindList(7, "coin_p"),
			new FindList(8, "coin_g")
		});
        // Slot 6 holds the seconds of the fuel timer.
        this.tn_main[6].m_padding = "00";
        FindList.Text(this.menu_prefab, ref this.text_main, new FindList[]
		{
			new FindList(0, "username"),
			new FindList(1, "syogo")
		});
        this.set_player_name(UserWork.UserName);
        this.set_class(UserWork.Lv);
        this.set_title(UserWork.GetClassName(-1));
        this.set_fame_num((int)UserWork.Exp);
        // At the last level there is no next entry, so the remaining fame shows 0. Example: a next
        // threshold of 300 with Exp 150 shows 150.
        if (UserWork.Lv + 1 < DATA.USER_LEVEL.Length)
        {
            this.set_next_fame((int)(DATA.USER_LEVEL[UserWork.Lv + 1].exp - UserWork.Exp));
        }
        else
        {
            this.set_next_fame(0);
        }
        this.set_meisei_gauge(CalcExpGauge());
        int fuel = UserWork.GetFuel();
        int fuelMax = UserWork.GetFuelMax(-1);
        this.set_fuel_num(fuel);
        this.set_fuel_max(fuelMax);
        // Skipped when the maximum is not positive, which avoids dividing by zero; the gauge keeps
        // its previous scale.
        if (0 < fuelMax)
        {
            this.set_fuel_gauge((float)fuel / (float)fuelMax);
        }
        this.set_fuel_time(UserWork.GetFuelNextSecnods());
        this.set_platina_coin(UserWork.PCoinTotal);
        this.set_gold(UserWork.Gold);
        // If the current team has no member and no tank, this steps the id backwards up to five
        // times, stopping at the first team with any non-negative member or tank id.
        for (int i = 0; i < 5; i++)
        {
            bool flag = false;
            S_TEAM s_TEAM = UserWork.CurrentTeam;
            for (int j = 0; j < s_TEAM.member.Length; j++)
            {
                if (0 <= s_TEAM.member[j] || 0 <= s_TEAM.tank[j])
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                break;
            }
            UserWork.CurrentTeamId = UT.Repeat(UserWork.CurrentTeamId - 1, 0, 5);
        }
        // With tank_mode still at 0 (or at 1 after set_tutorial_mode), this loads the tanks at
        // once.
        this.tank_reset_start();
    }
    
    public override void release()
    {
        base.release();
        this.ui_team_name.release();
        this.ui_tank.release();
        this.ui_tank = null;
    }
    
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("garage");
        this.menu_prefab.Delete();
        this.release_tank();
        this.ui_team_name.release();
        GL.DeleteCameraEx(this.main_camera);
    }
    
    public override void start_in_before()
    {
        this.menu_object[5].StopAnim(false);
        this.menu_object[6].StopAnim(false);
    }
    
    public override void end_out_before()
    {
        this.menu_object[5].SetVisible(false, false);
        this.menu_object[6].SetVisible(false, false);
    }
    
    public override void update()
    {
        if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GARAGE_SORTITE)
        {
            Menu.SetTutorialButton(this.menu_object[3].m_obj, null);
        }
        this.ui_tank.update();
        // The case numbers follow TANK_MODE order: 2 NORMAL, 3 OUT, 4 NEW, 5 IN.
        switch (this.tank_mode)
        {
            case 2:
                // Restarts the switch when CurrentTeamId was changed elsewhere, including a change
                // made while an earlier slide was still running.
                if (this.now_team_num != UserWork.CurrentTeamId)
                {
                    this.tank_reset_start();
                }
                break;
            case 3:
                // Waits until both the tanks and the team name have finished sliding out.
                if (this.ui_tank.is_end_auto_pos() && !this.ui_team_name.is_move())
                {
                    this.tank_mode = 4;
                }
                break;
            case 4:
                // Reads CurrentTeamId now, so any change made during the slide-out is taken up.
                // Direction 1 (from tema_change_right) slides in from the right; direction 2
                // slides in from the left.
                this.load_tank();
                this.now_team_num = UserWork.CurrentTeamId;
                this.ui_team_name.update_team();
                this.ui_team_name.load_texture();
                if (this.is_direction_check == 1)
                {
                    this.ui_tank.move_right_to_center();
                    this.ui_team_name.move_right_to_center();
                }
                if (this.is_direction_check == 2)
                {
                    this.ui_tank.move_left_to_center();
                    this.ui_team_name.move_left_to_center();
                }
                this.ui_tank.set_camera_pos(0f, 0f, 0f, 0.2f);
                this.tank_mode = 5;
                break;
            case 5:
                if (this.ui_tank.is_end_auto_pos())
                {
                    this.tank_mode = 2;
                }
                break;
        }
        if (InputManager.IsTouch())
        {
            GameObject touchObj = InputManager.GetTouchObj();
            // A drag starts only when the touch lands on an object named garage(Clone).
            if (touchObj != null && touchObj.name == "garage(Clone)")
            {
                this.is_drag = true;
            }
        }
        else if (InputManager.IsRelease(true) && this.is_drag)
        {
            this.is_drag = false;
            bool flag = false;
            // A left flick calls tema_change_right and a right flick calls tema_change_left. The
            // early return skips the fuel refresh and the arrow check for that frame.
            switch (InputManager.GetFlick())
            {
                case InputManager.FLICK_INPUT.LEFT:
                    this.tema_change_right();
                    flag = true;
                    break;
                case InputManager.FLICK_INPUT.RIGHT:
                    this.tema_change_left();
                    flag = true;
                    break;
            }
            if (flag)
            {
                return;
            }
            // With no flick, the camera is sent back to x 0.
            this.ui_tank.set_camera_pos(0f, 0f, 0f, 0.2f);
        }
        if (this.is_drag)
        {
            Vector2 slideOffset = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD);
            // While dragging, the camera x is set to the negated slide offset.
            this.ui_tank.set_camera_pos(-slideOffset.x, 0f, 0f, 1f);
        }
        int fuel = UserWork.GetFuel();
        int fuelMax = UserWork.GetFuelMax(-1);
        this.set_fuel_num(fuel);
        this.set_fuel_max(fuelMax);
        if (0 < fuelMax)
        {
            this.set_fuel_gauge((float)fuel / (float)fuelMax);
        }
        this.set_fuel_time(UserWork.GetFuelNextSecnods());
        this.slide_total++;
        if (InputManager.IsRelease(true))
        {
            // The arrow buttons trigger the same team changes as flicks.
            switch ((BTN_ID)InputManager.GetTouchBtnId(false))
            {
                case BTN_ID.GARAGE_TEAM_LEFT:
                    this.tema_change_left();
                    break;
                case BTN_ID.GARAGE_TEAM_RIGHT:
                    this.tema_change_right();
                    break;
            }
        }
    }
    
    /// <summary>
    /// Steps CurrentTeamId forward up to five times, stopping at the first team with any
    /// non-negative member or tank id. If none qualifies, the id stays where the fifth step left
    /// it. Direction 1 makes the tanks leave to the left.
    /// </summary>
    private void tema_change_right()
    {
        SoundManager.RawPlaySE((SPKG_L)224);
        for (int i = 0; i < 5; i++)
        {
            bool flag = false;
            UserWork.CurrentTeamId = UT.Repeat(UserWork.CurrentTeamId + 1, 0, 5);
            S_TEAM s_TEAM = UserWork.CurrentTeam;
            for (int j = 0; j < s_TEAM.member.Length; j++)
            {
                if (0 <= s_TEAM.member[j] || 0 <= s_TEAM.tank[j])
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                break;
            }
        }
        this.is_direction_check = 1;
        this.tank_reset_start();
    }
    
    /// <summary>
    /// Mirror of tema_change_right: it steps backwards and uses direction 2, so the tanks leave to
    /// the right.
    /// </summary>
    private void tema_change_left()
    {
        SoundManager.RawPlaySE((SPKG_L)224);
        for (int i = 0; i < 5; i++)
        {
            bool flag = false;
            UserWork.CurrentTeamId = UT.Repeat(UserWork.CurrentTeamId - 1, 0, 5);
            S_TEAM s_TEAM = UserWork.CurrentTeam;
            for (int j = 0; j < s_TEAM.member.Length; j++)
            {
                if (0 <= s_TEAM.member[j] || 0 <= s_TEAM.tank[j])
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                break;
            }
        }
        this.is_direction_check = 2;
        this.tank_reset_start();
    }
    
    /// <summary>
    /// From INIT or TUTORIAL the team is loaded and the name slides in; only INIT also slides the
    /// tanks in. From NORMAL it starts the slide-out and moves to OUT. In states 3 to 5 only
    /// is_now_reload is set, and update picks up the new id later.
    /// </summary>
    private void tank_reset_start()
    {
        if (this.tank_mode == 0 || this.tank_mode == 1)
        {
            this.load_tank();
            this.now_team_num = UserWork.CurrentTeamId;
            this.ui_team_name.update_team();
            this.ui_team_name.load_texture();
            if (this.tank_mode == 0)
            {
                this.ui_tank.move_right_to_center();
            }
            this.ui_team_name.move_right_to_center();
            this.tank_mode = 2;
        }
        else if (this.tank_mode == 2)
        {
            if (this.is_direction_check == 1)
            {
                this.ui_tank.move_center_to_left();
                this.ui_team_name.move_center_to_left();
            }
            if (this.is_direction_check == 2)
            {
                this.ui_tank.move_center_to_right();
                this.ui_team_name.move_center_to_right();
            }
            this.tank_mode = 3;
        }
        this.is_now_reload = true;
    }
    
    /// <summary>
    /// Clears the display, then adds up to three tanks at y -100: slot 0 at x 0, slot 1 at x -340,
    /// slot 2 at x 340. A slot is skipped when its id is negative or that tank's soubi[0] is not
    /// positive.
    /// </summary>
    private void load_tank()
    {
        this.ui_tank.remove_tank_all();
        for (int i = 0; i < 3; i++)
        {
            int num = (int)UserWork.CurrentTeam.tank[i];
            if (0 <= num)
            {
                if (0 < UserWork.GetTank(num).soubi[0])
                {
                    if (i == 0)
                    {
                        this.ui_tank.add_tank((int)UserWork.CurrentTeam.tank[0], 0f, -100f, 0f, 1f);
                    }
                    if (i == 1)
                    {
                        this.ui_tank.add_tank((int)UserWork.CurrentTeam.tank[1], -340f, -100f, 0f, 1f);
                    }
                    if (i == 2)
                    {
                        this.ui_tank.add_tank((int)UserWork.CurrentTeam.tank[2], 340f, -100f, 0f, 1f);
                    }
                }
            }
        }
    }
    
    public void set_player_name(string name)
    {
        this.text_main[0].SetText(name);
    }
    
    public void set_class(int class_lv)
    {
        this.tn_main[0].SetNum(class_lv, null);
    }
    
    public void set_title(string title)
    {
        this.text_main[1].SetText(title);
    }
    
    public void set_fame_num(int fame)
    {
        this.tn_main[1].SetNum(fame, null);
    }
    
    public void set_next_fame(int fame)
    {
        this.tn_main[2].SetNum(fame, null);
    }
    
    /// <summary>
    /// Values above 999 are shown as 999.
    /// </summary>
    public void set_fuel_num(int fuel)
    {
        if (999 < fuel)
        {
            fuel = 999;
        }
        this.tn_main[3].SetNum(fuel, null);
    }
    
    public void set_fuel_max(int fuel)
    {
        this.tn_main[4].SetNum(fuel, null);
    }
    
    private void set_fuel_time_m(int m)
    {
        this.tn_main[5].SetNum(m, null);
    }
    
    private void set_fuel_time_s(int s)
    {
        this.tn_main[6].SetNum(s, null);
    }
    
    /// <summary>
    /// Example: 125 seconds gives minutes 2 and seconds 5.
    /// </summary>
    public void set_fuel_time(int sec)
    {
        int m = sec / 60;
        int s = sec % 60;
        this.set_fuel_time_m(m);
        this.set_fuel_time_s(s);
    }
    
    public void set_meisei_gauge(float gauge)
    {
        this.menu_object[0].SetSclX(gauge);
    }
    
    /// <summary>
    /// A value above 1 overflows into the second bar and tints the fuel number cyan. Example: fuel
    /// 150 of 100 gives 1.5, so bar one scales to 1 and bar two to 0.5.
    /// </summary>
    public void set_fuel_gauge(float gauge)
    {
        float sclX = gauge;
        float sclX2 = 0f;
        if (1f < gauge)
        {
            sclX = 1f;
            sclX2 = gauge - 1f;
            this.tn_main[3].SetColor(new Color(0f, 1f, 1f, 1f));
        }
        else
        {
            this.tn_main[3].SetColor(new Color(1f, 1f, 1f, 1f));
        }
        this.menu_object[1].SetSclX(sclX);
        this.menu_object[2].SetSclX(sclX2);
    }
    
    /// <summary>
    /// Capped at 9999999 for display; gold has no cap.
    /// </summary>
    public void set_platina_coin(int p_coin)
    {
        if (9999999 < p_coin)
        {
            p_coin = 9999999;
        }
        this.tn_main[7].SetNum(p_coin, null);
    }
    
    public void set_gold(int gold)
    {
        this.tn_main[8].SetNum(gold, null);
    }
    
    /// <summary>
    /// Called before the first tank_reset_start, this makes the team appear without the tanks
    /// sliding in.
    /// </summary>
    public void set_tutorial_mode()
    {
        this.tank_mode = 1;
    }
    
    public void tema_change_end()
    {
        this.is_now_reload = false;
    }
    
    /// <summary>
    /// Loads each non-negative tank id of every team, once per appearance. release_tank walks the
    /// same lists, so loads and releases pair up as long as the teams are unchanged in between.
    /// </summary>
    private void load_tank_file()
    {
        System.Collections.Generic.IEnumerable<int> teamList = UserWork.GetTeamList();
        foreach (int key in teamList)
        {
            S_TEAM s_TEAM = UserWork.GetTeam(key);
            sbyte[] tank = s_TEAM.tank;
            for (int i = 0; i < tank.Length; i++)
            {
                sbyte b = tank[i];
                if (b >= 0)
                {
                    CUiManager.load_file_tank((int)b);
                }
            }
        }
    }
    
    private void release_tank()
    {
        System.Collections.Generic.IEnumerable<int> teamList = UserWork.GetTeamList();
        foreach (int key in teamList)
        {
            S_TEAM s_TEAM = UserWork.GetTeam(key);
            sbyte[] tank = s_TEAM.tank;
            for (int i = 0; i < tank.Length; i++)
            {
                sbyte b = tank[i];
                if (b >= 0)
                {
                    CUiManager.release_file_tank((int)b);
                }
            }
        }
    }
    
    /// <summary>
    /// Fraction of the way from the current level's exp threshold to the next. Example: thresholds
    /// 100 and 300 with Exp 150 give 50 / 200 = 0.25. At the last level, or when Exp is below the
    /// current threshold, it returns 0.
    /// </summary>
    public static float CalcExpGauge()
    {
        uint num = 0u;
        uint exp = DATA.USER_LEVEL[UserWork.Lv].exp;
        if (UserWork.Lv + 1 < DATA.USER_LEVEL.Length)
        {
            num = DATA.USER_LEVEL[UserWork.Lv + 1].exp - exp;
        }
        long num2 = UserWork.Exp - exp;
        if (num2 < 0L || num == 0u)
        {
            return 0f;
        }
        return num2 / (float)num;
    }
    
    private bool is_now_reload;
    
    public CUiTank ui_tank;
    
    private CUiGarageTopTeamName ui_team_name;
    
    private TextureNum[] tn_main = new TextureNum[9];
    
    private Text[] text_main = new Text[2];
    
    private Camera main_camera;
    
    /// <summary>
    /// True from a touch on the garage prefab until release.
    /// </summary>
    private bool is_drag;
    
    private float slide_total;
    
    private int now_team_num;
    
    /// <summary>
    /// 1 after tema_change_right and 2 after tema_change_left; it picks the slide directions.
    /// </summary>
    private int is_direction_check;
    
    /// <summary>
    /// Holds a TANK_MODE value as an int.
    /// </summary>
    public int tank_mode;
    
    public enum TANK_MODE
    {
        INIT,
        TUTORIAL,
        NORMAL,
        OUT,
        NEW,
        IN
    }
    
    private enum eNUM_ID
    {
        NUM_CLASS,
        NUM_FAME_ALL,
        NUM_FAME_NEXT,
        NUM_FUEL_NUM,
        NUM_FUEL_MAX,
        NUM_FUEL_M,
        NUM_FUEL_S,
        NUM_COIN_P,
        NUM_COIN_G,
        MAX
    }
    
    private enum eOBJECT_ID
    {
        GAUGE_FAME,
        GAUGE_FUEL_01,
        GAUGE_FUEL_02,
        BTN_SALLY,
        TITLE_NAME,
        ARROW_L,
        ARROW_R,
        MAX
    }
    
    private enum eTEXT_ID
    {
        TEXT_PLAYER,
        TEXT_TITLE,
        MAX
    }
}
