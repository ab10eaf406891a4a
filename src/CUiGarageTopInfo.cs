/*
 * Drives a garage header bar made of a menu button, four sub-buttons (news, friend, set, present),
 * three count bubbles and a NEW_ICON marker. set_visible_button expands or collapses the bar. It
 * recounts the three categories from UserWork through info_num_get, friend_num_get and
 * presebt_num_get, and set_news_num, set_friend_num and set_present_num then reset each bubble and
 * start its clip "001". update polls every frame; when a bubble's "001" clip has ended it plays
 * "002" and shows the number, and the is_num_* flags make this happen once per reset. A coroutine
 * switches NEW_ICON once the menu button's animation passes a time threshold.
 */
using System.Collections;
using UnityEngine;

public class CUiGarageTopInfo : CUiPrefab
{
    
    public CUiGarageTopInfo()
    {
    }
    
    /// <summary>
    /// Registers with CUiManager and zeroes every flag and count, so update reveals nothing until a
    /// set_*_num call supplies a positive count.
    /// </summary>
    public override void initialize()
    {
        CUiManager.add_prefab(this);
        this.is_visible = false;
        this.is_num_new = false;
        this.is_num_fri = false;
        this.is_num_pre = false;
        this.num_new = 0;
        this.num_fri = 0;
        this.num_pre = 0;
    }
    
    public override void load()
    {
        CUiManager.load_file("garage_info", null);
    }
    
    public override void create()
    {
        // The camera is kept so set_touch_disable can address it and release_after can delete it.
        this.main_camera = GL.AddCameraUiEx(" for GarageInfo", this.m_layer);
        this.menu_prefab = CUiManager.create_object("garage_info");
        // Slot numbers here must stay in step with eOBJECT_ID: every other method indexes
        // menu_object through that enum, so reordering either one makes calls act on the wrong
        // object.
        this.menu_object = new GameObject2[10];
        FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "btn_submenu"),
			new FindList(1, "btn_news"),
			new FindList(2, "btn_friend"),
			new FindList(3, "btn_set"),
			new FindList(4, "btn_pre"),
			new FindList(5, "news_hukidashi"),
			new FindList(6, "friend_hukidashi"),
			new FindList(7, "pure_hukidashi"),
			new FindList(8, "icon_newmark_ui01"),
			new FindList(9, "hukidashi_num_dummy")
		});
        // These three slots follow eNUM_ID order: news, friend, present.
        FindList.TextureNum(this.menu_prefab, ref this.fuki_num_tn, new FindList[]
		{
			new FindList(0, "huki_news"),
			new FindList(1, "huki_frie"),
			new FindList(2, "huki_pure")
		});
    }
    
    public override void release_after()
    {
        // Undoes create and initialize: unregisters, releases the loaded file, deletes the prefab
        // instance and removes the camera.
        CUiManager.remove_prefab(this);
        CUiManager.release_file("garage_info");
        this.menu_prefab.Delete();
        GL.DeleteCameraEx(this.main_camera);
    }
    
    public override void create_after()
    {
        // Sets NEW_ICON from the current counts at once, before set_visible_button has ever run.
        this.refresh_new_icon();
    }
    
    public override void start_in_before()
    {
        // Stops the sub-buttons, bubbles and the shared NUM_DUMMY before the entry transition;
        // BTN_MENU is left alone.
        this.menu_object[(int)eOBJECT_ID.BTN_NEWS].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.BTN_SET].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.WIN_NEWS].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].StopAnim(false);
    }
    
    public override void start_in_after()
    {
        // Repeats the stops and also hides all three numbers, so a number reappears only when
        // update sees a finished "001" clip.
        this.menu_object[(int)eOBJECT_ID.BTN_NEWS].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.BTN_SET].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.WIN_NEWS].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].StopAnim(false);
        this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].StopAnim(false);
        this.fuki_num_tn[(int)eNUM_ID.NUM_NEWS].SetVisible(false);
        this.fuki_num_tn[(int)eNUM_ID.NUM_FRIEND].SetVisible(false);
        this.fuki_num_tn[(int)eNUM_ID.NUM_PRESENT].SetVisible(false);
    }
    
    public override void end_out_before()
    {
        // Both branches play "005" on BTN_MENU. When collapsed the other elements are only
        // stopped; when expanded they get exit clips, "004" for buttons and "003" for bubbles.
        if (!this.is_visible)
        {
            this.menu_object[(int)eOBJECT_ID.BTN_MENU].SetAnimClip("005", false);
            this.menu_object[(int)eOBJECT_ID.BTN_NEWS].StopAnim(false);
            this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].StopAnim(false);
            this.menu_object[(int)eOBJECT_ID.BTN_SET].StopAnim(false);
            this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].StopAnim(false);
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].StopAnim(false);
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].StopAnim(false);
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].StopAnim(false);
        }
        if (this.is_visible)
        {
            this.menu_object[(int)eOBJECT_ID.BTN_MENU].SetAnimClip("005", false);
            this.menu_object[(int)eOBJECT_ID.BTN_NEWS].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_SET].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetAnimClip("003", false);
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetAnimClip("003", false);
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetAnimClip("003", false);
        }
    }
    
    public override void update()
    {
        // Tutorial step GEAR registers BTN_MENU. Step PRESENT registers the present button, its
        // bubble and its number object.
        if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.GEAR)
        {
            Menu.SetTutorialButton(this.menu_object[(int)eOBJECT_ID.BTN_MENU].m_obj, null);
        }
        else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.PRESENT)
        {
            Menu.SetTutorialButton(this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].m_obj, null);
            Menu.SetTutorialObj(this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].m_obj);
            Menu.SetTutorialObj(this.fuki_num_tn[(int)eNUM_ID.NUM_PRESENT].m_obj.m_obj);
        }
        // Reveals run only while expanded; a bubble whose "001" clip is still playing is checked
        // again next frame.
        if (this.is_visible)
        {
            // Example: set_news_num(3) while expanded; once "001" ends, "002" plays, the 3 appears
            // and is_num_new blocks a repeat.
            if (0 < this.num_new && !this.is_num_new && this.menu_object[(int)eOBJECT_ID.WIN_NEWS].IsAnimEnd("001"))
            {
                this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetAnimClip("002", false);
                // NUM_DUMMY is shared by all three bubbles, so every reveal restarts its "Take
                // 001" clip from a stop.
                this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].StopAnim(false);
                this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].SetAnimClip("Take 001", false);
                this.fuki_num_tn[(int)eNUM_ID.NUM_NEWS].SetVisible(true);
                this.is_num_new = true;
            }
            if (0 < this.num_fri && !this.is_num_fri && this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].IsAnimEnd("001"))
            {
                this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetAnimClip("002", false);
                this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].StopAnim(false);
                this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].SetAnimClip("Take 001", false);
                this.fuki_num_tn[(int)eNUM_ID.NUM_FRIEND].SetVisible(true);
                this.is_num_fri = true;
            }
            if (0 < this.num_pre && !this.is_num_pre && this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].IsAnimEnd("001"))
            {
                this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetAnimClip("002", false);
                this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].StopAnim(false);
                this.menu_object[(int)eOBJECT_ID.NUM_DUMMY].SetAnimClip("Take 001", false);
                this.fuki_num_tn[(int)eNUM_ID.NUM_PRESENT].SetVisible(true);
                this.is_num_pre = true;
            }
        }
    }
    
    /// <summary>
    /// Sets Menu.m_tutorial_break, then counts each category once. The first push into the bubbles
    /// hides every zero-count bubble in either branch.
    /// </summary>
    public void set_visible_button(bool a)
    {
        Menu.m_tutorial_break = true;
        this.is_visible = a;
        int num = this.info_num_get();
        this.set_news_num(num);
        int num2 = this.friend_num_get();
        this.set_friend_num(num2);
        int num3 = this.presebt_num_get();
        this.set_present_num(num3);
        if (this.is_visible)
        {
            this.menu_object[(int)eOBJECT_ID.BTN_MENU].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_NEWS].SetAnimClip("001", false);
            this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].SetAnimClip("001", false);
            this.menu_object[(int)eOBJECT_ID.BTN_SET].SetAnimClip("001", false);
            this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].SetAnimClip("001", false);
            this.menu_object[(int)eOBJECT_ID.BTN_NEWS].SetTouchEnabled(true);
            this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].SetTouchEnabled(true);
            this.menu_object[(int)eOBJECT_ID.BTN_SET].SetTouchEnabled(true);
            this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].SetTouchEnabled(true);
            // Pushed again after the buttons' "001" clips start, which clears the is_num_* flags
            // and restarts the bubble clips so update reveals afresh.
            this.set_news_num(num);
            this.set_friend_num(num2);
            this.set_present_num(num3);
            // NEW_ICON is hidden when BTN_MENU's animation time reaches 0.13333334. Each call
            // starts its own coroutine, and one that is still waiting is not stopped.
            GL.StartCoroutine(this.set_visible_wait_coroutine(this.menu_object[(int)eOBJECT_ID.BTN_MENU], 0.13333334f, this.menu_object[(int)eOBJECT_ID.NEW_ICON], false));
        }
        if (!this.is_visible)
        {
            this.menu_object[(int)eOBJECT_ID.BTN_MENU].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_NEWS].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_SET].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].SetAnimClip("004", false);
            this.menu_object[(int)eOBJECT_ID.BTN_NEWS].SetTouchEnabled(false);
            this.menu_object[(int)eOBJECT_ID.BTN_FRIEND].SetTouchEnabled(false);
            this.menu_object[(int)eOBJECT_ID.BTN_SET].SetTouchEnabled(false);
            this.menu_object[(int)eOBJECT_ID.BTN_PRESENT].SetTouchEnabled(false);
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetAnimClip("003", false);
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetAnimClip("003", false);
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetAnimClip("003", false);
            this.fuki_num_tn[(int)eNUM_ID.NUM_NEWS].SetVisible(false);
            this.fuki_num_tn[(int)eNUM_ID.NUM_FRIEND].SetVisible(false);
            this.fuki_num_tn[(int)eNUM_ID.NUM_PRESENT].SetVisible(false);
            // NEW_ICON comes back only if the counts sum above zero. Example: 2 new infos, 0
            // friends and 1 present give 3, so it is shown.
            GL.StartCoroutine(this.set_visible_wait_coroutine(this.menu_object[(int)eOBJECT_ID.BTN_MENU], 0.13333334f, this.menu_object[(int)eOBJECT_ID.NEW_ICON], 0 < num + num2 + num3));
        }
    }
    
    /// <summary>
    /// Polls once per frame until animObj's animation time reaches time, then applies visible to
    /// visibleObj. If that time is never reached, it keeps waiting.
    /// </summary>
    private IEnumerator set_visible_wait_coroutine(GameObject2 animObj, float time, GameObject2 visibleObj, bool visible)
    {
        while (animObj.GetAnimTime() < time)
        {
            yield return null;
        }
        visibleObj.SetVisible(visible, false);
        yield break;
    }
    
    /// <summary>
    /// Forwards a with this bar's own camera to InputManager.SetTouchDisableEx.
    /// </summary>
    public void set_touch_disable(bool a)
    {
        InputManager.SetTouchDisableEx(this.main_camera, a);
    }
    
    /// <summary>
    /// Writes the count to the number texture but keeps the number hidden, and clears is_num_new so
    /// update can reveal it after "001". Zero hides the bubble and clears its clip. A negative
    /// count matches neither branch and leaves the bubble as it was.
    /// </summary>
    public void set_news_num(int a)
    {
        this.num_new = a;
        this.fuki_num_tn[(int)eNUM_ID.NUM_NEWS].SetNum(this.num_new, null);
        this.fuki_num_tn[(int)eNUM_ID.NUM_NEWS].SetVisible(false);
        this.is_num_new = false;
        if (0 < this.num_new)
        {
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetAnimClip("001", false);
        }
        if (this.num_new == 0)
        {
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetVisible(false, false);
            this.menu_object[(int)eOBJECT_ID.WIN_NEWS].SetAnimClip(null, false);
        }
    }
    
    /// <summary>
    /// Same steps as set_news_num, for the friend bubble and is_num_fri.
    /// </summary>
    public void set_friend_num(int a)
    {
        this.num_fri = a;
        this.fuki_num_tn[(int)eNUM_ID.NUM_FRIEND].SetNum(this.num_fri, null);
        this.fuki_num_tn[(int)eNUM_ID.NUM_FRIEND].SetVisible(false);
        this.is_num_fri = false;
        if (0 < this.num_fri)
        {
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetAnimClip("001", false);
        }
        if (this.num_fri == 0)
        {
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetVisible(false, false);
            this.menu_object[(int)eOBJECT_ID.WIN_FRIEND].SetAnimClip(null, false);
        }
    }
    
    /// <summary>
    /// Same steps as set_news_num, for the present bubble and is_num_pre.
    /// </summary>
    public void set_present_num(int p)
    {
        this.num_pre = p;
        this.fuki_num_tn[(int)eNUM_ID.NUM_PRESENT].SetNum(this.num_pre, null);
        this.fuki_num_tn[(int)eNUM_ID.NUM_PRESENT].SetVisible(false);
        this.is_num_pre = false;
        if (0 < this.num_pre)
        {
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetAnimClip("001", false);
        }
        if (this.num_pre == 0)
        {
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetVisible(false, false);
            this.menu_object[(int)eOBJECT_ID.WIN_PRESENT].SetAnimClip(null, false);
        }
    }
    
    /// <summary>
    /// Counts ids flagged new across both info_list and event_list; an id that appears in both
    /// lists is counted twice.
    /// </summary>
    private int info_num_get()
    {
        int num = 0;
        foreach (AGInformationDetail agInformationDetail in UserWork.Information.info_list)
        {
            if (UserWork.CheckInformationIsNew(agInformationDetail.id))
            {
                num++;
            }
        }
        foreach (AGInformationDetail agInformationDetail2 in UserWork.Information.event_list)
        {
            if (UserWork.CheckInformationIsNew(agInformationDetail2.id))
            {
                num++;
            }
        }
        return num;
    }
    
    private int friend_num_get()
    {
        int num = 0;
        foreach (AGFriend agfriend in UserWork.Friends)
        {
            if (agfriend.is_new != 0)
            {
                num++;
            }
        }
        return num;
    }
    
    /// <summary>
    /// Every present counts, with no new check.
    /// </summary>
    private int presebt_num_get()
    {
        int num = UserWork.Presents.Length;
        return num;
    }
    
    /// <summary>
    /// Returns before create has built menu_object. Otherwise it shows NEW_ICON when the three
    /// counts sum above zero, whatever is_visible is.
    /// </summary>
    internal void refresh_new_icon()
    {
        if (!this.is_create())
        {
            return;
        }
        this.menu_object[(int)eOBJECT_ID.NEW_ICON].SetVisible(0 < this.info_num_get() + this.friend_num_get() + this.presebt_num_get(), false);
    }
    
    /// <summary>
    /// True while expanded; it gates the reveals in update and picks the branch in end_out_before.
    /// </summary>
    private bool is_visible;
    
    private bool is_num_new;
    
    private bool is_num_fri;
    
    private bool is_num_pre;
    
    /// <summary>
    /// These are the last counts pushed by the set_*_num methods.
    /// </summary>
    private int num_new;
    
    private int num_fri;
    
    private int num_pre;
    
    private TextureNum[] fuki_num_tn = new TextureNum[3];
    
    private Camera main_camera;
    
    private enum eNUM_ID
    {
        NUM_NEWS,
        NUM_FRIEND,
        NUM_PRESENT,
        MAX
    }
    
    private enum eOBJECT_ID
    {
        BTN_MENU,
        BTN_NEWS,
        BTN_FRIEND,
        BTN_SET,
        BTN_PRESENT,
        WIN_NEWS,
        WIN_FRIEND,
        WIN_PRESENT,
        NEW_ICON,
        NUM_DUMMY,
        MAX
    }
}
