/// <summary>
/// Runs the battle screen UI as a per-frame state machine whose current state is m_mode, an eMODE
/// value stored as int. Public start_* and BattleCommand* methods switch the mode and start a part
/// (battle main, status, kirifuda icon, text prompts, result panel). update() then advances that
/// part each frame and returns to NORMAL once the part reports it has finished. In NORMAL, touch
/// input opens the item, kirihuda or option sub-screens, whose choices are left in fields for the
/// caller to poll. start_result runs a chain of result states that opens loot boxes one by one,
/// allows level-up windows, and ends in END, which is_end_result reports; initialize must run
/// before update or any start_* call, since most paths dereference the three parts it creates.
/// </summary>
public class CUiBattle
{
    /// <summary>
    /// The first three parts are created in initialize and released in release; the rest of the
    /// class calls them without null checks.
    /// </summary>
    private CUiBattleMain m_battle_main = null;
    private CUiKirifudaIcon m_kirifuda_icon = null;
    private CUiBattleStatus m_status = null;
    /// <summary>
    /// These four sub-screens exist only while their mode is active and are released and nulled
    /// when it ends; release() also frees any that are still open.
    /// </summary>
    private CUiBattleItem m_item = null;
    private CUiBattleKirihuda m_kirihuda = null;
    private CUiBattleKirihudaEffect m_kirihuda_effect = null;
    private CUiGarageSetOption m_option = null;
    /// <summary>
    /// Text prompt objects, each released and nulled by its update_* method once is_end reports
    /// true.
    /// </summary>
    private CUiBattleTextLimitTurn m_text_limit_turn = null;
    private CUiBattleTextFirstAttack m_text_first_attack = null;
    private CUiBattleTextWin m_text_win = null;
    private CUiBattleTextLose m_text_lose = null;
    private CUiBattleTextTurnOver m_text_turn_over = null;
    /// <summary>
    /// Answers from the lose or turn-over prompt; start_lose and start_turn_over clear both, so
    /// polling while a prompt is open sees false rather than an earlier answer.
    /// </summary>
    private bool m_is_continue = false;
    private bool m_is_refuel = false;
    private CUiLevelUp m_level_up = null;

    /// <summary>
    /// Choices from the item and kirihuda sub-screens, left here for the caller to poll; -1 means
    /// nothing selected, set on opening, on backing out and by the reset_* methods.
    /// </summary>
    private int m_use_item_id = 0;
    private int m_use_item_chara = 0;
    private int m_use_kirihuda_id = 0;

    /// <summary>
    /// Created with the object and reused; it is set up in result_initialize and released in
    /// release_result.
    /// </summary>
    private CUiBattleResult m_result = new CUiBattleResult();

    /// <summary>
    /// m_box_count counts boxes added by add_box, at most 8; m_box_open_count counts how many of
    /// them the result sequence has opened so far.
    /// </summary>
    private int m_box_open_count = 0;
    private int m_box_count = 0;

    /// <summary>
    /// Flags passed to start_result; m_result_play becomes true once the result panel finishes its
    /// entrance.
    /// </summary>
    private bool m_result_flag = false;
    private bool m_result_sub_flag = false;
    private bool m_result_play = false;

    /// <summary>
    /// 5 is NORMAL's position in eMODE (LIMIT_TURN is 0 through BTN_BATTLE at 4), so a fresh object
    /// starts in NORMAL.
    /// </summary>
    private int m_mode = 5;

    public CUiBattle()
    {

    }

    /// <summary>
    /// Creates the three always-present parts, then clears the box counters and pending choices and
    /// sets NORMAL.
    /// </summary>
    public void initialize()
    {
        this.m_battle_main = new CUiBattleMain();
        this.m_battle_main.initialize();
        this.m_kirifuda_icon = new CUiKirifudaIcon();
        this.m_kirifuda_icon.initialize();
        this.m_status = new CUiBattleStatus();
        this.m_status.initialize(LAYER.UI);
        this.m_box_open_count = 0;
        this.m_box_count = 0;
        this.reset_use_item_id();
        this.reset_use_kirihuda_id();
        this.m_mode = (int)CUiBattle.eMODE.NORMAL;
    }

    /// <summary>
    /// The null checks cover sub-screens that were never opened or were already closed by their
    /// update_* method.
    /// </summary>
    public void release()
    {
        this.m_battle_main.release();
        this.m_kirifuda_icon.release();
        this.m_status.release();

        if (this.m_item != null)
        {
            this.m_item.release();
            this.m_item = null;
        }

        if (this.m_kirihuda != null)
        {
            this.m_kirihuda.release();
            this.m_kirihuda = null;
        }

        if (this.m_kirihuda_effect != null)
        {
            this.m_kirihuda_effect.release();
            this.m_kirihuda_effect = null;
        }

        if (this.m_option != null)
        {
            this.m_option.release();
            this.m_option = null;
        }
    }

    /// <summary>
    /// Called once per frame and runs only the handler for the current mode. Result modes after
    /// RESULT_INITIALIZE first call update_result_common, so the battle main, status and panel keep
    /// animating while the sub-state waits. END does nothing.
    /// </summary>
    public void update()
    {
        switch (this.m_mode)
        {
            case (int)eMODE.LIMIT_TURN:
                this.update_limit_turn();
                break;
            case (int)eMODE.FIRST_ATTACK:
                this.update_first_attack();
                break;
            case (int)eMODE.START_IN:
                this.update_start_in();
                break;
            case (int)eMODE.PROGRESS_TURN:
                this.update_progress_turn();
                break;
            case (int)eMODE.BTN_BATTLE:
                this.update_btn_battle();
                break;
            case (int)eMODE.NORMAL:
                this.update_normal();
                break;
            case (int)eMODE.ITEM:
                this.update_item();
                break;
            case (int)eMODE.KIRIHUDA:
                this.update_kirihuda();
                break;
            case (int)eMODE.KIRIHUDA_EFF:
                this.update_kirihuda_effect();
                break;
            case (int)eMODE.OPTION:
                this.update_option();
                break;
            case (int)eMODE.WIN:
                this.update_win();
                break;
            case (int)eMODE.LOSE:
                this.update_lose();
                break;
            case (int)eMODE.TURN_OVER:
                this.update_turn_over();
                break;
            case (int)eMODE.RESULT_INITIALIZE:
                this.result_initialize();
                break;
            case (int)eMODE.RESULT_IN:
                this.update_result_common();
                this.result_in();
                break;
            case (int)eMODE.RESULT_BOX_CHECK:
                this.update_result_common();
                this.result_box_check();
                break;
            case (int)eMODE.RESULT_BOX_IN:
                this.update_result_common();
                this.result_box_in();
                break;
            case (int)eMODE.RESULT_NORMAL:
                this.update_result_common();
                this.result_normal();
                break;
            case (int)eMODE.RESULT_LVUP:
                this.update_result_common();
                this.result_lvup();
                break;
            case (int)eMODE.RESULT_OUT:
                this.update_result_common();
                this.result_out();
                break;
            case (int)eMODE.RESULT_RELEASE:
                this.release_result();
                break;
            case (int)eMODE.END:
                break;
        }
    }

    #region "system"
    /// <summary>
    /// Waits for the limit-turn text to end, then drops it and returns to NORMAL; unlike the
    /// first-attack path it does not call update on the text.
    /// </summary>
    private void update_limit_turn()
    {
        if (this.m_text_limit_turn.is_end() == true)
        {
            this.m_text_limit_turn.release();
            this.m_text_limit_turn = null;

            this.m_mode = (int)CUiBattle.eMODE.NORMAL;
        }
    }

    /// <summary>
    /// The text is updated here, then released and the mode returned to NORMAL once it reports its
    /// end.
    /// </summary>
    private void update_first_attack()
    {
        this.m_text_first_attack.update();

        if (this.m_text_first_attack.is_end() == true)
        {
            this.m_text_first_attack.release();
            this.m_text_first_attack = null;

            this.m_mode = (int)CUiBattle.eMODE.NORMAL;
        }
    }

    /// <summary>
    /// START_IN and PROGRESS_TURN both keep battle main updating and stay in their mode until
    /// is_end_progress_turn is true.
    /// </summary>
    private void update_start_in()
    {
        this.m_battle_main.update();

        if (this.m_battle_main.is_end_progress_turn() == false)
        {
            return;
        }

        this.m_mode = (int)CUiBattle.eMODE.NORMAL;
    }

    private void update_progress_turn()
    {
        this.m_battle_main.update();

        if (this.m_battle_main.is_end_progress_turn() == false)
        {
            return;
        }

        this.m_mode = (int)CUiBattle.eMODE.NORMAL;
    }

    /// <summary>
    /// Waits on is_end_anime_battle, the animation started by start_btn_battle, rather than on the
    /// progress-turn check.
    /// </summary>
    private void update_btn_battle()
    {
        this.m_battle_main.update();

        if (this.m_battle_main.is_end_anime_battle() == false)
        {
            return;
        }

        this.m_mode = (int)CUiBattle.eMODE.NORMAL;
    }

    /// <summary>
    /// Idle state that keeps battle main and status animating and reads the touched button. Each
    /// opening action waits for the touch to be released; while the press is held nothing happens
    /// and the check repeats next frame.
    /// </summary>
    private void update_normal()
    {
        this.m_battle_main.update();
        this.m_status.update();

        // Ids 0 and 20 are matched but do nothing here.
        int btn_id = InputManager.GetTouchBtnId(false);

        switch (btn_id)
        {
            case 0:
                break;
            case 20:	//	ターン終了
                break;
            case 19:	//	アイテム
                if (InputManager.IsRelease(true) == false)
                {
                    break;
                }
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                this.m_item = new CUiBattleItem();
                this.m_item.initialize(LAYER.USER_1, LAYER.USER_2, false, true);

                // Set to -1 while the item screen is open, so the caller cannot see a choice left
                // from an earlier use.
                this.m_use_item_id = -1;
                this.m_use_item_chara = -1;

                this.m_mode = (int)eMODE.ITEM;
                break;

            case 18:	//	きりふだ
                if (InputManager.IsRelease(true) == false)
                {
                    break;
                }
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                this.m_kirihuda = new CUiBattleKirihuda();
                this.m_kirihuda.initialize(LAYER.USER_2);
                this.m_use_kirihuda_id = -1;
                this.m_mode = (int)eMODE.KIRIHUDA;
                break;

            case 210:	//	オプション
                if (InputManager.IsRelease(true) == false)
                {
                    break;
                }
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                this.m_option = new CUiGarageSetOption();
                this.m_option.initialize(LAYER.USER_1);
                // This gray fade is ended by FadeManager.EndGray in update_option when the option
                // screen closes.
                FadeManager.PlayGray(1f, LAYER.USER_1, 0f);
                this.m_mode = (int)eMODE.OPTION;
                break;
        }
    }

    /// <summary>
    /// Backing out and confirming both return to NORMAL; only confirming leaves a chosen item and
    /// character for get_use_item_id and get_use_item_chara.
    /// </summary>
    private void update_item()
    {
        this.m_item.update();

        if (this.m_item.is_return() == true)
        {
            //	もどる
            this.m_use_item_id = -1;
            this.m_use_item_chara = -1;
            this.m_item.release();
            this.m_item = null;

            this.m_mode = (int)eMODE.NORMAL;
            return;
        }

        if (this.m_item.is_end() == true)
        {
            //	アイテム使用
            this.m_use_item_id = this.m_item.get_select_item();
            this.m_use_item_chara = this.m_item.get_select_chara();
            this.m_item.release();
            this.m_item = null;

            this.m_mode = (int)eMODE.NORMAL;
            return;
        }

        return;
    }

    /// <summary>
    /// Uses the same back/confirm split as the item screen and stores the chosen index in
    /// m_use_kirihuda_id; both paths call FadeManager.EndGray first.
    /// </summary>
    private void update_kirihuda()
    {
        this.m_kirihuda.update();

        if (this.m_kirihuda.is_return() == true)
        {
            //	もどる
            FadeManager.EndGray();
            this.m_kirihuda.release();
            this.m_kirihuda = null;
            this.m_use_kirihuda_id = -1;

            this.m_mode = (int)eMODE.NORMAL;
            return;
        }

        if (this.m_kirihuda.is_end() == true)
        {
            //	きりふだ使用
            FadeManager.EndGray();
            this.m_use_kirihuda_id = this.m_kirihuda.get_select_idx();
            this.m_kirihuda.release();
            this.m_kirihuda = null;

            this.m_mode = (int)eMODE.NORMAL;
            return;
        }


        return;
    }

    /// <summary>
    /// No update is called on the effect here; this only polls is_end, then releases the effect and
    /// returns to NORMAL.
    /// </summary>
    private void update_kirihuda_effect()
    {
        if (this.m_kirihuda_effect.is_end() == true)
        {
            this.m_kirihuda_effect.release();
            this.m_kirihuda_effect = null;

            this.m_mode = (int)eMODE.NORMAL;
        }
    }

    private void update_option()
    {
        this.m_option.update();

        if (this.m_option.is_end() == true)
        {
            //	終了
            FadeManager.EndGray();
            this.m_option.release();
            this.m_option = null;
            // Runs once each time the option screen closes, after the screen is released.
            mm4.btl_speed_set();

            this.m_mode = (int)eMODE.NORMAL;
            return;
        }

        return;
    }

    /// <summary>
    /// Polled like the other prompts; the text is released and the mode returns to NORMAL once it
    /// ends.
    /// </summary>
    private void update_win()
    {
        if (this.m_text_win.is_end() == true)
        {
            this.m_text_win.release();
            this.m_text_win = null;

            this.m_mode = (int)eMODE.NORMAL;
        }
    }

    private void update_lose()
    {
        if (this.m_text_lose.is_end() == true)
        {
            // The continue answer must be read before release, because the prompt object is
            // discarded right after. This prompt offers no refuel (CUiBattleTextTurnOver does).
            this.m_is_continue = this.m_text_lose.is_continue();
            this.m_text_lose.release();
            this.m_text_lose = null;

            this.m_mode = (int)eMODE.NORMAL;
        }
    }

    /// <summary>
    /// Both answers are read before release because the prompt object is discarded right after; the
    /// caller can then poll is_continue and is_refuel.
    /// </summary>
    private void update_turn_over()
    {
        if (this.m_text_turn_over.is_end() == true)
        {
            this.m_is_continue = this.m_text_turn_over.is_continue();
            this.m_is_refuel = this.m_text_turn_over.is_refuel();
            this.m_text_turn_over.release();
            this.m_text_turn_over = null;

            this.m_mode = (int)eMODE.NORMAL;
        }
    }
    #endregion

    #region "public"
    /// <summary>
    /// Starts the entrance of battle main, kirifuda icon and status together; START_IN then waits
    /// for battle main's is_end_progress_turn before NORMAL.
    /// </summary>
    public void start_in()
    {
        this.m_battle_main.start_in();
        this.m_kirifuda_icon.set_in();
        this.m_status.start_in();
        this.m_mode = (int)CUiBattle.eMODE.START_IN;
    }

    //	終了
    public void end_out()
    {
        // Plays the exit of the three parts without changing m_mode.
        this.m_battle_main.end_out();
        this.m_kirifuda_icon.set_out();
        this.m_status.end_out();
    }

    //	きりふだ演出開始
    public void start_kirihuda_effect_card(int card_id, int sub_id)
    {
        // Both start_kirihuda_effect variants build the same effect: this one passes 0 first with
        // the card and sub ids, the other passes the kirihuda id with zeros. KIRIHUDA_EFF then
        // waits for the effect to end.
        this.m_kirihuda_effect = new CUiBattleKirihudaEffect();
        this.m_kirihuda_effect.initialize(0, card_id, sub_id);
        this.m_mode = (int)CUiBattle.eMODE.KIRIHUDA_EFF;
    }

    //	きりふだ演出開始
    public void start_kirihuda_effect(int kirihuda_id)
    {
        this.m_kirihuda_effect = new CUiBattleKirihudaEffect();
        this.m_kirihuda_effect.initialize(kirihuda_id, 0, 0);
        this.m_mode = (int)CUiBattle.eMODE.KIRIHUDA_EFF;
    }

    //	制限ターン演出開始
    public bool is_start_limit_turn()
    {
        return true;
    }

    public void start_limit_turn(int limit = 3, string text = "")
    {
        this.m_mode = (int)CUiBattle.eMODE.NORMAL;
    }

    //	先攻演出開始(プレイヤー)
    public void first_attack_player()
    {
        // The player and enemy variants differ only in which first_attack_* call sets up the text
        // before FIRST_ATTACK takes over.
        this.m_text_first_attack = new CUiBattleTextFirstAttack();
        this.m_text_first_attack.initialize();
        this.m_text_first_attack.first_attack_player();
        this.m_mode = (int)CUiBattle.eMODE.FIRST_ATTACK;
    }

    //	先攻演出開始(敵)
    public void first_attack_enemy()
    {
        this.m_text_first_attack = new CUiBattleTextFirstAttack();
        this.m_text_first_attack.initialize();
        this.m_text_first_attack.first_attack_enemy();
        this.m_mode = (int)CUiBattle.eMODE.FIRST_ATTACK;
    }

    /// <summary>
    /// turn and limit are passed unchanged to battle main; PROGRESS_TURN returns to NORMAL when
    /// battle main reports is_end_progress_turn.
    /// </summary>
    public void start_progress_turn(int turn = 1, int limit = 3)
    {
        this.m_battle_main.start_progress_turn(turn, limit);
        this.m_mode = (int)CUiBattle.eMODE.PROGRESS_TURN;
    }

    public void start_btn_battle()
    {
        this.m_battle_main.start_in_battle();
        this.m_mode = (int)CUiBattle.eMODE.BTN_BATTLE;
    }

    public void start_win()
    {
        this.m_mode = (int)CUiBattle.eMODE.NORMAL;
    }

    /// <summary>
    /// Clears both answers before showing the prompt; LOSE records only m_is_continue when it ends,
    /// so is_refuel stays false after a loss.
    /// </summary>
    public void start_lose(int turn = 0, int limit = 10)
    {
        this.m_text_lose = new CUiBattleTextLose();
        this.m_text_lose.initialize(turn, limit);
        this.m_is_continue = false;
        this.m_is_refuel = false;
        this.m_mode = (int)CUiBattle.eMODE.LOSE;
    }

    /// <summary>
    /// Like start_lose, but TURN_OVER also records the refuel answer; flag is passed unchanged to
    /// the prompt.
    /// </summary>
    public void start_turn_over(int turn, int limit, bool flag)
    {
        this.m_text_turn_over = new CUiBattleTextTurnOver();
        this.m_text_turn_over.initialize(turn, limit, flag);
        this.m_is_continue = false;
        this.m_is_refuel = false;
        this.m_mode = (int)CUiBattle.eMODE.TURN_OVER;
    }

    /// <summary>
    /// True only in NORMAL; any animation, sub-screen, prompt or result state makes it false, and
    /// is_menu_open returns the exact opposite.
    /// </summary>
    public bool is_normal()
    {
        if(this.m_mode == (int)eMODE.NORMAL) return true;
        return false;
    }
    //	戦闘結果の開始を指示する
    public void start_result(bool result_flag, bool result_sub_flag)
    {
        // The flags are only stored here; the result panel is set up on the next update, in
        // RESULT_INITIALIZE.
        this.m_result_flag = result_flag;
        this.m_result_sub_flag = result_sub_flag;
        this.m_mode = (int)CUiBattle.eMODE.RESULT_INITIALIZE;
    }

    public LAYER get_result_layer()
    {
        return this.m_result.get_layer();
    }

    /// <summary>
    /// index selects a result text slot; result_box_in reveals slot i when box i finishes opening,
    /// so that loop never reveals slots at or past the box count.
    /// </summary>
    public void set_result_item(int index, string text)
    {
        this.m_result.set_item_text(index, text);
    }

    /// <summary>
    /// Becomes true when result_in sees the entrance end, and nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool is_result_play()
    {
        return this.m_result_play;
    }

    /// <summary>
    /// True only after release_result has run, meaning the result panel is released and the gray
    /// fade has ended.
    /// </summary>
    public bool is_end_result()
    {
        if (this.m_mode == (int)CUiBattle.eMODE.END)
        {
            return true;
        }

        return false;
    }

    //	戦利品箱を追加する
    public void add_box()
    {
        // Boxes past the eighth are ignored. For example, with three boxes already added, this
        // starts anime state 1 on slot 3 and the count becomes 4.
        if (this.m_box_count >= 8)
        {
            return;
        }

        this.m_battle_main.set_box_anime(this.m_box_count, 1);
        ++this.m_box_count;
    }

    public bool is_press_battle_go()
    {
        return this.m_battle_main.is_press_battle_go();
    }

    public void force_battle_go()
    {
        // Starts the battle without changing m_mode, unlike start_btn_battle.
        this.m_battle_main.start_in_battle2();
    }

    public void BattleCommandIn()
    {
        // Puts the three parts in command mode and reuses START_IN to wait for battle main's
        // transition before NORMAL.
        this.m_battle_main.set_commnad_mode();
        this.m_kirifuda_icon.set_in();
        this.m_status.set_command_mode();
        this.m_mode = (int)CUiBattle.eMODE.START_IN;
    }

    public void BattleCommandIn2()
    {
        // Same as BattleCommandIn except that the kirifuda icon is left alone.
        this.m_battle_main.set_commnad_mode2();
        this.m_status.set_command_mode();
        this.m_mode = (int)CUiBattle.eMODE.START_IN;
    }

    public void BattleCommandOut()
    {
        // Switches the parts to battle mode and disables touch on battle main; m_mode is
        // unchanged.
        this.m_battle_main.set_battle_mode();
        this.m_battle_main.set_enable_touch(false);
        this.m_kirifuda_icon.set_out();
        this.m_status.set_battle_mode();
    }

    public bool is_continue()
    {
        return this.m_is_continue;
    }

    public bool is_refuel()
    {
        return this.m_is_refuel;
    }

    public int get_use_item_id()
    {
        return this.m_use_item_id;
    }

    public void reset_use_item_id()
    {
        // Clears only the item id; m_use_item_chara keeps its last value until the item screen
        // opens again.
        this.m_use_item_id = -1;
    }

    public int get_use_item_chara()
    {
        return this.m_use_item_chara;
    }

    public int get_use_kirihuda_id()
    {
        return this.m_use_kirihuda_id;
    }

    public void reset_use_kirihuda_id()
    {
        this.m_use_kirihuda_id = -1;
    }

    public CUiBattleMain get_battle_main()
    {
        return this.m_battle_main;
    }

    public CUiKirifudaIcon get_kirihuda_icon()
    {
        return this.m_kirifuda_icon;
    }

    public CUiBattleStatus get_status()
    {
        return this.m_status;
    }

    public bool is_menu_open()
    {
        // True for every mode other than NORMAL, including entrance animations and result states,
        // not only open menus.
        if (this.m_mode != (int)CUiBattle.eMODE.NORMAL)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region "private"
    /// <summary>
    /// Runs for one frame. It switches battle main to result mode, returns status to command mode
    /// only when result_flag is false, sets up the panel with both flags and starts a gray fade on
    /// USER_2, then moves to RESULT_IN.
    /// </summary>
    private void result_initialize()
    {
        this.m_battle_main.set_result_mode();

        if (this.m_result_flag == false)
        {
            this.m_status.set_command_mode();
        }

        this.m_result.initialize();
        this.m_result.set_mode(this.m_result_flag, this.m_result_sub_flag);

        FadeManager.PlayGray(1f, LAYER.USER_2, 100f);
        this.m_mode = (int)eMODE.RESULT_IN;
    }

    /// <summary>
    /// Waits for the panel entrance to end, then starts the box loop and sets m_result_play.
    /// </summary>
    private void result_in()
    {
        if (this.m_result.is_end_in_result() == false)
        {
            return;
        }

        this.m_mode = (int)eMODE.RESULT_BOX_CHECK;
        this.m_result_play = true;
    }

    /// <summary>
    /// While unopened boxes remain, this starts anime state 3 on the next box and waits in
    /// RESULT_BOX_IN. With two boxes the path is CHECK, IN (box 0), CHECK, IN (box 1), CHECK, then
    /// RESULT_NORMAL; with no boxes it goes straight to RESULT_NORMAL.
    /// </summary>
    private void result_box_check()
    {
        if (this.m_box_open_count < this.m_box_count)
        {
            this.m_battle_main.set_box_anime(this.m_box_open_count, 3);
            this.m_mode = (int)eMODE.RESULT_BOX_IN;
        }
        else
        {
            this.m_mode = (int)eMODE.RESULT_NORMAL;
        }

        return;
    }

    private void result_box_in()
    {
        // Reveals the result text whose index matches the box just opened, then advances the open
        // count and checks again.
        if (this.m_battle_main.is_end_box_anime(this.m_box_open_count, 3) == false)
        {
            return;
        }

        this.m_result.set_visivle_text(this.m_box_open_count, true);
        ++this.m_box_open_count;
        this.m_mode = (int)eMODE.RESULT_BOX_CHECK;
    }

    private void result_normal()
    {
        // Waits for input on the finished result; each action fires only on touch release.
        int btn_id = InputManager.GetTouchBtnId(false);

        switch (btn_id)
        {
            case 0:
                break;
            case 22:	//	戻る
                if (InputManager.IsRelease(true) == false)
                {
                    break;
                }
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                // Every added box gets anime state 5, opened or not, before BattleMMS.OutDropBox
                // is called.
                for (int i = 0; i < this.m_box_count; ++i)
                {
                    this.m_battle_main.set_box_anime(i, 5);
                }

                BattleMMS.OutDropBox();
                // RESULT_OUT passes to RESULT_RELEASE on the next update, which releases the panel
                // and reaches END.
                this.m_mode = (int)eMODE.RESULT_OUT;
                break;

            case 590:	//	レべルアップゲージウィンドウ
                if (InputManager.IsRelease(true) == false)
                {
                    break;
                }
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

                // sub_id comes from the touched button and is used both as the team slot to find
                // the character and as the status index for the previous and next levels.
                int sub_id = InputManager.GetTouchBtn(true).GetComponent<ControlButton>().m_sub_id;
                int chara_id = UserWork.CurrentTeam.member[sub_id];
                int prev_lv = this.get_status().get_prev_lv(sub_id);
                int next_lv = this.get_status().get_next_lv(sub_id);
                this.m_level_up = new CUiLevelUp();
                this.m_level_up.initialize(chara_id, prev_lv, next_lv);
                // RESULT_LVUP updates the window until it ends, then releases it and returns to
                // RESULT_NORMAL.
                this.m_mode = (int)eMODE.RESULT_LVUP;
                break;
        }

        return;
    }

    private void result_lvup()
    {
        this.m_level_up.update();

        if (this.m_level_up.is_end() == false)
        {
            return;
        }

        this.m_level_up.release();
        this.m_level_up = null;
        this.m_mode = (int)eMODE.RESULT_NORMAL;
    }

    private void result_out()
    {
        this.m_mode = (int)eMODE.RESULT_RELEASE;
        return;
    }

    /// <summary>
    /// Shared by every result state after RESULT_INITIALIZE, so the battle main, status and result
    /// panel keep animating.
    /// </summary>
    private void update_result_common()
    {
        this.m_battle_main.update();
        this.m_status.update();
        this.m_result.update();
    }

    public void release_result()
    {
        // Public, but also reached through RESULT_RELEASE; ends the gray fade started in
        // result_initialize and sets END.
        this.m_result.release();
        FadeManager.EndGray();
        this.m_mode = (int)eMODE.END;
    }
    #endregion

    #region "enum"
    /// <summary>
    /// Stored in m_mode as int, so the order matters: the field's starting value of 5 relies on
    /// NORMAL's position.
    /// </summary>
    private enum eMODE
    {
        LIMIT_TURN = 0,
        FIRST_ATTACK,
        START_IN,
        PROGRESS_TURN,
        BTN_BATTLE,

        NORMAL,
        ITEM,
        KIRIHUDA,
        KIRIHUDA_EFF,
        OPTION,
        WIN,
        LOSE,
        TURN_OVER,

        RESULT_INITIALIZE,
        RESULT_IN,
        RESULT_BOX_CHECK,
        RESULT_BOX_IN,
        RESULT_NORMAL,
        RESULT_LVUP,
        RESULT_OUT,
        RESULT_RELEASE,

        END,
    };
    #endregion
}
