/*
 * Shows a vertical list of UI rows through a camera of its own, and scrolls by moving that
 * camera's Y instead of the rows. Each instance puts its camera, cursor and rows at one X offset
 * taken from its scroll id, and row i sits ITEM_SIZE * i below row 0. Callers fill the rows with
 * one of the content initializers, then set the viewport and scroll range with set_scroll_rest,
 * then call update once per frame and read the pressed button and selected row. In CURSOR mode the
 * row nearest the camera is the selection: it is grown and brightened, and the camera snaps onto
 * it after a drag or an arrow tap. Tab and sort calls rebuild the visible set, either by reusing
 * the row objects kept in dicObj or by releasing everything and building again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using valnetor;
using UnityEngine;

public class CUiScroll 
{
	/// <summary>
	/// Touch ids of the list tabs and the tab page button.
	/// </summary>
	public enum eBTN_ID
	{
		/// <summary>
		/// TAB01 takes the value of BTN_ID.LIST07, and each later member counts up by one from it,
		/// so BTN_UD01 equals LIST07 plus four.
		/// </summary>
		TAB01 = (int)BTN_ID.LIST07,
		TAB02,
		TAB03,
		TAB04,
		BTN_UD01,
	}

	/// <summary>
	/// Scroll index. It sets the world X offset shared by the camera and the rows, and the
	/// thousands part of every row button id, so two scrolls alive at once need different values.
	/// </summary>
	private int ScrollID;

	private SCROLL_TYPE m_type;

	/// <summary>
	/// Set to (ScrollID + 1) * 1500. The camera, cursor and every row share this X, so ScrollID 0
	/// puts them all at X 1500 and ScrollID 1 at X 3000.
	/// </summary>
	private float POS_X;

	private int MAX_ITEM;

	/// <summary>
	/// Vertical distance between rows. Row i is placed ITEM_SIZE * i lower than row 0, and a camera
	/// Y of -ITEM_SIZE * i puts row i under the cursor.
	/// </summary>
	private int ITEM_SIZE;

	/// <summary>
	/// Row index under the cursor, recomputed from camera Y at the start of each update. It is -1
	/// for non-CURSOR scrolls, which makes update skip the highlight step.
	/// </summary>
	private int SELECT_ITEM;

	private LAYER SLAYER;

	private Camera SCAMERA;

	private GameObject2 m_uiParent;

	private GameObject2 CURSOR;

	private GameObject2 SCROLL;

	private GameObject CURSOR_UP;

	private GameObject CURSOR_DOWN;

	private GameObject2[] ITEM;

	/// <summary>
	/// Source index for each row. It starts as 0..MAX_ITEM-1; the quest initializers overwrite it
	/// with the row's index into UserWork.MapQuests, and the tab rebuilds read it back.
	/// </summary>
	private int[] ir_item;

	/// <summary>
	/// Value that get_select_id returns for each row. Its meaning depends on the initializer (an
	/// index into ItemZukan or MonsterZukan, or a position in a sorted list), and -100 marks the
	/// single fallback row of an empty zukan list.
	/// </summary>
	private int[] i_item_id;

	/// <summary>
	/// Quest id of each row in the quest lists, read by push_tab_quest and get_select_quest_id.
	/// Other lists keep the starting values 0..MAX_ITEM-1.
	/// </summary>
	private int[] i_quest_id;

	/// <summary>
	/// Set when a touch starts. It is cleared when the finger lifts without a list scroll, or when
	/// a snap lands, and get_select_id returns -1 while it is set.
	/// </summary>
	private bool bTouch;

	private GameObject2 SCROLLBAR;

	private GameObject2 SCROLL_NAKA;

	/// <summary>
	/// While this is set, update moves the camera toward fPrevY by SCROLL_SPEED each frame and does
	/// not apply drag or inertia.
	/// </summary>
	private bool bPrevMove;

	/// <summary>
	/// Keeps the scroll step running after the finger lifts, which gives inertia, and during
	/// arrow-button moves. It is cleared when the snap lands.
	/// </summary>
	private bool bCursorMove;

	/// <summary>
	/// Target camera Y of the current snap. Every assignment makes it a whole number of rows times
	/// -ITEM_SIZE, so a snap always ends exactly on a row.
	/// </summary>
	private float fPrevY;

	/// <summary>
	/// True while the current touch began on the list area. On release it is handed over to
	/// bCursorMove so that the list keeps moving.
	/// </summary>
	private bool bPrevScroll;

	/// <summary>
	/// Distance from the top of the viewport to the cursor: 130 for CURSOR scrolls and 0 for NORMAL
	/// ones, set by set_scroll_rest and set_scroll.
	/// </summary>
	private float CURSOR_TOP;

	/// <summary>
	/// Padding after the last row. For CURSOR scrolls it equals CURSOR_MOVE - CURSOR_TOP -
	/// ITEM_SIZE, which lets the last row scroll up to the cursor.
	/// </summary>
	private float CURSOR_BOTTOM;

	/// <summary>
	/// Lower scroll limit. Its y is the smallest camera Y allowed, which is zero or negative.
	/// </summary>
	private Vector2 op_scroll;

	/// <summary>
	/// Upper scroll limit. Its y is always 0, the camera position that shows the first row.
	/// </summary>
	private Vector2 ed_scroll;

	/// <summary>
	/// Full content height: ITEM_SIZE * MAX_ITEM + CURSOR_TOP + CURSOR_BOTTOM. Both scroll bar
	/// methods divide by it.
	/// </summary>
	private float m_scroll_length;

	/// <summary>
	/// Lets a drag turn row touch off only once per touch. Each new touch sets it back to true.
	/// </summary>
	private bool bLocal = true;

	/// <summary>
	/// Camera Y when the touch began. A drag counts as a scroll once the camera has moved more than
	/// 10 units from it.
	/// </summary>
	private float fTouchY;

	/// <summary>
	/// instH - instY as passed to set_scroll_rest, used as the viewport height. It must be set
	/// before set_scroll runs, because the scroll range is derived from it.
	/// </summary>
	private float CURSOR_MOVE;

	private eSCROLL_ID m_scrollId;

	/// <summary>
	/// Row objects kept so that tab filters and sorts can reuse them. The key depends on the
	/// initializer: part or character id, friend index, or row index. release deletes every value.
	/// </summary>
	private Dictionary<int, GameObject2> dicObj;

	private eTAB_ID m_currentTab;

	/// <summary>
	/// Page of tab buttons. push_tab_0N reads lstTab[m_tabPage * 4 + N - 1].
	/// </summary>
	private short m_tabPage;

	private List<eTAB_ID> lstTab;

	/// <summary>
	/// Per-row enable flag. Rows set to false are dimmed into the 0.3..0.5 brightness band and kept
	/// untouchable by set_touch and set_list_touch_enable; null means every row is normal. When it
	/// is set it needs at least MAX_ITEM entries.
	/// </summary>
	private bool[] m_lockEnableFlag;

	/// <summary>
	/// True while a set_cursor_move animation runs. update then moves the camera by MoveDist for
	/// moveF frames and skips input for those frames.
	/// </summary>
	private bool bCursorMove2;

	private float MoveDist;

	private int moveF;

	private bool bEnableUpdate = true;

	/// <summary>
	/// Snap step per frame. It is 5 normally and 20 after an arrow tap, and it goes back to 5 when
	/// the snap lands.
	/// </summary>
	private float SCROLL_SPEED = 5f;

	/// <summary>
	/// m_id of a pressed button found on release in the current frame. update clears it first, so
	/// it is only non-zero during the frame of the release.
	/// </summary>
	private int pressId;

	private bool bListTouchEnable = true;

	/// <summary>
	/// Master touch switch. When it is false, set_touch forces everything off and a new touch
	/// cannot start a list scroll.
	/// </summary>
	private bool _bTouchEnabelAll;

	/// <summary>
	/// Called at the end of set_touch with this scroll and the enable value it applied.
	/// </summary>
	public Action<CUiScroll, bool> OnSetTouch;

	public eTAB_ID GetCurrentTab
	{
		get
		{
			return this.m_currentTab;
		}
	}

	public int GetTabNum
	{
		get
		{
			// Returns 0 until add_tab has created the list.
			if (this.lstTab != null)
			{
				return this.lstTab.Count;
			}
			return 0;
		}
	}

	/// <summary>
	/// Builds a fresh scroll from the prefab named by pItem: one camera, one cursor and item_max
	/// new rows laid out from Y 0 downward. parent must contain list_listarea. A new camera is
	/// taken on every call, so calling this again without release leaves the old one in place.
	/// </summary>
	public void initialize(int id, SCROLL_TYPE tp, int item_max, int sz, GameObject2 parent, string pItem)
	{
		this.ScrollID = id;
		this.m_type = tp;
		this.POS_X = (float)(this.ScrollID + 1) * 1500f;
		this.MAX_ITEM = item_max;
		this.ITEM_SIZE = sz;
		this.SELECT_ITEM = 0;
		// Layer USER_1 is the default until set_layer changes it; the camera sits at z -2000
		// behind the rows, which are at z 0.
		this.SLAYER = LAYER.USER_1;
		this.SCAMERA = GL.AddCameraUiEx(" for Scroll", this.SLAYER);
		this.SCAMERA.transform.position = new Vector3(this.POS_X, 0f, -2000f);
		this.m_uiParent = parent;
		// Non-CURSOR scrolls get a hidden, untouchable dummy, so CURSOR is never null for later
		// SetPos, SetLayer and Delete calls.
		if (this.m_type != SCROLL_TYPE.CURSOR)
		{
			this.CURSOR = CUiManager.create_object("dummy");
			this.CURSOR.SetVisible(false, false);
			this.CURSOR.SetTouchEnabled(false);
		}
		else if (pItem == "list_kuruma01_list")
		{
			this.CURSOR = CUiManager.create_object("list_cursor01");
			this.CURSOR.SetLayer(this.SLAYER);
			this.CURSOR.SetPos(this.POS_X, 0f, 100f);
		}
		else
		{
			this.CURSOR = CUiManager.create_object("list_cursor02");
			this.CURSOR.SetLayer(this.SLAYER);
			this.CURSOR.SetPos(this.POS_X, 0f, 100f);
		}
		this.SCROLL = new GameObject2(this.m_uiParent.FindObject("list_listarea"));
		this.CURSOR_UP = this.CURSOR.FindObject("btn_list_up");
		this.CURSOR_DOWN = this.CURSOR.FindObject("btn_list_down");
		this.ITEM = new GameObject2[this.MAX_ITEM];
		this.ir_item = new int[this.MAX_ITEM];
		this.i_item_id = new int[this.MAX_ITEM];
		this.i_quest_id = new int[this.MAX_ITEM];
		// One lookup array reused for every row. FindList.Set fills slot n with the child named in
		// entry n.
		GameObject[] find = new GameObject[5];
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			float xpos = this.POS_X;
			float ypos = (float)this.ITEM_SIZE * (float)i;
			this.ITEM[i] = CUiManager.create_object(pItem);
			this.ITEM[i].SetPos(xpos, -ypos, 0f);
			this.ITEM[i].SetLayer(this.SLAYER);
			this.ir_item[i] = i;
			this.i_item_id[i] = i;
			this.i_quest_id[i] = i;
			FindList.Set(this.ITEM[i], ref find, new FindList[]
			{
				new FindList(0, "btn_list_main"),
				new FindList(1, "btn_list_main02"),
				new FindList(2, "btn_list_main03"),
				new FindList(3, "list_friend"),
				new FindList(4, "btn_list_mainR")
			});
			// Button ids encode the scroll and the row. With id 0, row 3 gets 1003 for
			// btn_list_main, 2003 for btn_list_main02, 3003 for btn_list_main03 and 4003 for
			// list_friend.
			GameObject obj = find[0];
			if (obj != null)
			{
				obj.GetComponent<ControlButton>().m_id = (id + 1) * 1000 + i;
			}
			GameObject obj2 = find[1];
			if (obj2 != null)
			{
				obj2.GetComponent<ControlButton>().m_id = (id + 1) * 2000 + i;
			}
			GameObject obj3 = find[2];
			if (obj3 != null)
			{
				obj3.GetComponent<ControlButton>().m_id = (id + 1) * 3000 + i;
			}
			GameObject obj4 = find[3];
			if (obj4 != null)
			{
				obj4.GetComponent<ControlButton>().m_id = (id + 1) * 4000 + i;
			}
			// Rows that have a btn_list_mainR get paired ids in the 1000 series instead: with id
			// 0, row 2 gives btn_list_main 1004 and btn_list_mainR 1005.
			GameObject obj5 = find[4];
			if (obj5 != null)
			{
				obj.GetComponent<ControlButton>().m_id = (id + 1) * 1000 + i * 2;
				obj5.GetComponent<ControlButton>().m_id = (id + 1) * 1000 + i * 2 + 1;
			}
		}
		// Ten passes are enough for the highlight to settle from either end: scale moves 0.02 per
		// pass across 0.85..1 (8 passes), and brightness moves 0.1 across 0.5..1 (5 passes).
		if (this.m_type == SCROLL_TYPE.CURSOR)
		{
			for (int j = 0; j < 10; j++)
			{
				this.UpdateScaleCursor();
				this.UpdateColorCursor();
			}
		}
		this._bTouchEnabelAll = true;
	}

	/// <summary>
	/// Rebuilds the scroll around rows that already exist, as used by tab filters and sorts. The
	/// camera and cursor are reused when present. ITEM is replaced with the first item_max entries
	/// of tmpItems, but ir_item, i_item_id and i_quest_id keep their earlier arrays and lengths.
	/// Button ids are not reassigned here.
	/// </summary>
	public void initialize(int id, SCROLL_TYPE tp, int item_max, int sz, GameObject2 parent, List<GameObject2> tmpItems)
	{
		this.ScrollID = id;
		this.m_type = tp;
		this.POS_X = (float)(this.ScrollID + 1) * 1500f;
		this.MAX_ITEM = item_max;
		this.ITEM_SIZE = sz;
		this.SELECT_ITEM = 0;
		this._bTouchEnabelAll = true;
		// Unity's bool conversion is false both for null and for a destroyed camera, so a camera
		// released by release is replaced.
		if (!this.SCAMERA)
		{
			this.SCAMERA = GL.AddCameraUiEx(" for Scroll", this.SLAYER);
			this.SCAMERA.transform.position = new Vector3(this.POS_X, 0f, -2000f);
		}
		this.m_uiParent = parent;
		if (this.CURSOR == null)
		{
			this.CURSOR = CUiManager.create_object("list_cursor01");
			this.CURSOR.SetLayer(this.SLAYER);
			this.CURSOR.SetPos(this.POS_X, 0f, 100f);
		}
		else
		{
			this.CURSOR.SetLayer(this.SLAYER);
			this.CURSOR.SetPos(this.POS_X, 0f, 100f);
		}
		// Unlike the string overload, a CURSOR object is always created here, so non-CURSOR
		// scrolls hide it instead.
		if (this.m_type != SCROLL_TYPE.CURSOR)
		{
			this.CURSOR.SetVisible(false, false);
		}
		this.SCROLL = new GameObject2(this.m_uiParent.FindObject("list_listarea"));
		this.CURSOR_UP = this.CURSOR.FindObject("btn_list_up");
		this.CURSOR_DOWN = this.CURSOR.FindObject("btn_list_down");
		this.ITEM = new GameObject2[this.MAX_ITEM];
		// Rows are placed with the top-origin layout; set_scroll must run afterwards to apply the
		// cursor offset and the new scroll range.
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			float xpos = this.POS_X;
			float ypos = (float)this.ITEM_SIZE * (float)i;
			this.ITEM[i] = tmpItems[i];
			this.ITEM[i].SetPos(xpos, -ypos, 0f);
			this.ITEM[i].SetLayer(this.SLAYER);
		}
		if (this.m_type == SCROLL_TYPE.CURSOR)
		{
			for (int j = 0; j < 10; j++)
			{
				this.UpdateScaleCursor();
				this.UpdateColorCursor();
			}
		}
		this.UpdateScrollBar();
	}

	/// <summary>
	/// Deletes the camera, the cursor, every row in ITEM and every value in dicObj. The fields keep
	/// their references, so only a new initialize makes the scroll usable again.
	/// </summary>
	public void release()
	{
		GL.DeleteCameraEx(this.SCAMERA);
		this.CURSOR.Delete();
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			this.ITEM[i].Delete();
		}
		if (this.dicObj != null)
		{
			foreach (GameObject2 gameObject in this.dicObj.Values)
			{
				gameObject.Delete();
			}
		}
	}

	/// <summary>
	/// Per-frame driver. In order it: serves pending tutorial hooks; recomputes the selection from
	/// camera Y and steps the highlight; plays any set_cursor_move animation and returns early
	/// while one runs; handles touch start and release, including arrow taps and the pressed-button
	/// scan; runs drag, inertia or snap; and finally puts the cursor at the camera.
	/// </summary>
	public void update()
	{
		// Each tutorial case clears Menu.m_tutorial_btn and hands the matching button or buttons
		// to InputManager.SetTouchObjChk. LIST_HOLE_2 waits until at least five rows exist, and
		// the two LIST_EQ cases register btn_list_main of every row.
		switch (Menu.m_tutorial_btn)
		{
		case Menu.TUTORIAL_BTN.LIST_HOLE_2:
		{
			int num = 4;
			if (num < this.ITEM.Length)
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
				InputManager.SetTouchObjChk(this.ITEM[num].FindObject("btn_list_main"));
			}
			break;
		}
		case Menu.TUTORIAL_BTN.LIST_EQ_CHASSIS:
		case Menu.TUTORIAL_BTN.LIST_EQ_KIJYU:
		{
			int i = 0;
			int num2 = this.ITEM.Length;
			while (i < num2)
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
				InputManager.SetTouchObjChk(this.ITEM[i].FindObject("btn_list_main"));
				i++;
			}
			break;
		}
		case Menu.TUTORIAL_BTN.SCROLL_CURSOR:
			Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
			if (this.CURSOR_UP != null)
			{
				InputManager.SetTouchObjChk(this.CURSOR_UP);
			}
			if (this.CURSOR_DOWN != null)
			{
				InputManager.SetTouchObjChk(this.CURSOR_DOWN);
			}
			break;
		}
		this.pressId = 0;
		// For a CURSOR list this follows the camera: with ITEM_SIZE 100 and camera Y -240, row 2
		// is selected.
		this.SELECT_ITEM = this.GetLastSelect();
		if (0 <= this.SELECT_ITEM && this.bEnableUpdate)
		{
			this.UpdateScaleCursor();
			this.UpdateColorCursor();
		}
		if (this.bCursorMove2)
		{
			// When the animation frames run out, control passes to the snap logic, which aims at
			// the row now nearest the camera, so small float drift ends exactly on a row.
			if (this.moveF <= 0)
			{
				this.bCursorMove2 = false;
				this.bCursorMove = true;
				this.bPrevMove = true;
				this.fPrevY = (float)(this.SELECT_ITEM * this.ITEM_SIZE * -1);
			}
			else
			{
				Vector3 pos = this.SCAMERA.transform.position;
				pos.y += this.MoveDist;
				this.SCAMERA.transform.position = pos;
				this.moveF--;
				// Keeps the cursor fixed on screen. With CURSOR_TOP 130, CURSOR_MOVE 500 and
				// camera Y -200, ypos is 130 - 250 + 200 = 80, so the cursor sits at Y -80, which
				// is 120 above the camera.
				float ypos = this.CURSOR_TOP - this.CURSOR_MOVE / 2f - this.SCAMERA.transform.position.y;
				this.CURSOR.SetPos(this.POS_X, -ypos);
				this.UpdateScrollBar();
				// Input is ignored for the rest of an animation frame.
				return;
			}
		}
		// A touch that is not on an arrow button starts a possible drag: the starting camera Y is
		// recorded, and the list only scrolls if the touch hit the list area.
		if (InputManager.IsTouch() && !this.IsCursorTopTouch() && !this.IsCursorBottomTouch())
		{
			this.bLocal = true;
			this.bPrevMove = false;
			this.bTouch = true;
			this.fTouchY = this.SCAMERA.transform.position.y;
			this.bPrevScroll = this.IsScrollTouch();
			// With the master switch off, the touch neither scrolls nor keeps earlier inertia.
			if (!this._bTouchEnabelAll)
			{
				this.bPrevScroll = false;
				this.bCursorMove = false;
			}
		}
		if (InputManager.IsRelease(false))
		{
			// Row touch comes back on at every release, undoing the switch-off made when a drag
			// passed the threshold.
			this.set_touch(true);
			if (this.bPrevScroll)
			{
				this.bPrevScroll = false;
				this.bCursorMove = true;
			}
			else
			{
				this.bTouch = false;
			}
			// The last button in the touch list with an m_id of 1000 or more wins; lower ids are
			// ignored.
			List<GameObject> touchObjList = InputManager.GetTouchObjList();
			int j = 0;
			int count = touchObjList.Count;
			while (j < count)
			{
				ControlButton component = touchObjList[j].GetComponent<ControlButton>();
				if (component != null)
				{
					if (1000 <= component.m_id)
					{
						this.pressId = component.m_id;
					}
				}
				j++;
			}
			// The up arrow aims the snap at the row above, at the faster speed of 20. It is
			// ignored on row 0 or while a move is already running; the down arrow below mirrors
			// this at the last row.
			if (this.IsCursorTopTouch() && !this.bCursorMove && 0 < this.SELECT_ITEM)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.bCursorMove = true;
				this.bPrevMove = true;
				this.fPrevY = (float)((this.SELECT_ITEM - 1) * this.ITEM_SIZE * -1);
				this.SCROLL_SPEED = 20f;
			}
			if (this.IsCursorBottomTouch() && !this.bCursorMove && this.SELECT_ITEM < this.MAX_ITEM - 1)
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.bCursorMove = true;
				this.bPrevMove = true;
				this.fPrevY = (float)((this.SELECT_ITEM + 1) * this.ITEM_SIZE * -1);
				this.SCROLL_SPEED = 20f;
			}
		}
		if (this.bPrevScroll || this.bCursorMove)
		{
			// The scroll bar is refreshed before the move as well as after the snap step.
			this.UpdateScrollBar();
			Vector3 vector = this.SCAMERA.transform.position;
			Vector3 vPos = vector;
			if (!this.bPrevMove)
			{
				// InputManager.UpdateScroll moves vector within the op_scroll..ed_scroll range. A
				// NORMAL list stops its motion when the call returns false.
				bool flag = InputManager.UpdateScroll(this.ScrollID, null, ref vector, true, this.op_scroll, this.ed_scroll, 1f, 0.92f, 1f);
				if (this.m_type == SCROLL_TYPE.NORMAL && !flag)
				{
					this.bCursorMove = false;
				}
				// Once the camera is more than 10 units from where the touch began (for example
				// from -100 to -115), row touch is turned off once per touch, so a drag does not
				// also press a row.
				if (vector.y + 10f < this.fTouchY || this.fTouchY < vector.y - 10f)
				{
					if (this.bLocal)
					{
						this.set_touch(false);
						this.bLocal = false;
					}
				}
			}
			this.SCAMERA.transform.position = vector;
			Vector3 position = vector;
			// In a CURSOR list, once the camera moves less than 5 units in a frame after release,
			// the list snaps to the currently selected row.
			if (this.m_type == SCROLL_TYPE.CURSOR && !this.bPrevScroll && this.bCursorMove && !this.bPrevMove)
			{
				float num = Math.Abs(vPos.y - position.y);
				if (num < 5f)
				{
					this.bPrevMove = true;
					this.fPrevY = (float)(this.SELECT_ITEM * this.ITEM_SIZE * -1);
				}
			}
			if (this.bPrevMove)
			{
				// Snap step. From -130 toward -200 at speed 20 the camera goes to -150, -170 and
				// -190; then the gap of 10 is no more than 20, so it lands on -200 and every
				// motion flag clears.
				float num2 = Math.Abs(vector.y - this.fPrevY);
				if (this.SCROLL_SPEED < num2)
				{
					if (vector.y < this.fPrevY)
					{
						vector.y += this.SCROLL_SPEED;
					}
					if (this.fPrevY < vector.y)
					{
						vector.y -= this.SCROLL_SPEED;
					}
				}
				if (num2 <= this.SCROLL_SPEED)
				{
					vector.y = this.fPrevY;
					this.bPrevMove = false;
					this.bCursorMove = false;
					this.SCROLL_SPEED = 5f;
					this.bTouch = false;
					// Two tutorial steps end only when the snap lands on a given row: row 2 for
					// SCROLL_TKIJYU and row 4 for SCROLL_HOLE_2.
					if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL_TKIJYU)
					{
						if (this.SELECT_ITEM == 2)
						{
							Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
							Menu.m_tutorial_break = true;
						}
					}
					else if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL_HOLE_2 && this.SELECT_ITEM == 4)
					{
						Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
						Menu.m_tutorial_break = true;
					}
				}
				this.SCAMERA.transform.position = vector;
				this.UpdateScrollBar();
			}
		}
		// Runs every frame that was not an animation frame, so the cursor follows the camera after
		// drags and snaps too.
		float ypos2 = this.CURSOR_TOP - this.CURSOR_MOVE / 2f - this.SCAMERA.transform.position.y;
		this.CURSOR.SetPos(this.POS_X, -ypos2);
	}

	/// <summary>
	/// Sets the viewport from the instance rectangle and then derives the scroll range. This must
	/// follow initialize, because the range depends on MAX_ITEM and ITEM_SIZE. The camera goes back
	/// to the top.
	/// </summary>
	public void set_scroll_rest(int instX, int instY, int instW, int instH)
	{
		this.CURSOR_MOVE = (float)(instH - instY);
		Rect normal_rect = CUiManager.get_normal_rect(instX, instY, instW, instH);
		Rect aspect_rect = CUiManager.get_aspect_rect(normal_rect);
		this.SCAMERA.rect = aspect_rect;
		this.SCAMERA.orthographicSize = CUiManager.get_ortho_size(instX, instY, instW, instH);
		this.SCAMERA.transform.position = new Vector3(this.POS_X, 0f, -2000f);
		if (this.m_type == SCROLL_TYPE.NORMAL)
		{
			this.CURSOR_TOP = 0f;
			this.CURSOR_BOTTOM = 0f;
		}
		if (this.m_type == SCROLL_TYPE.CURSOR)
		{
			this.CURSOR_TOP = 130f;
			// Leaves exactly enough space after the last row: with CURSOR_MOVE 500 and ITEM_SIZE
			// 100 this is 500 - 130 - 100 = 270.
			this.CURSOR_BOTTOM = this.CURSOR_MOVE - this.CURSOR_TOP - (float)this.ITEM_SIZE;
		}
		this.UpdateItems();
		// With 10 rows of 100: 1000 + 130 + 270 = 1400, and 1400 - 500 = 900, so the camera Y
		// range is -900..0, and -900 is where row 9 sits under the cursor.
		this.m_scroll_length = (float)this.ITEM_SIZE * (float)this.MAX_ITEM + this.CURSOR_TOP + this.CURSOR_BOTTOM;
		float num = this.m_scroll_length - this.CURSOR_MOVE;
		// Content shorter than the viewport cannot scroll: the lower limit becomes 0.
		if (num < 0f)
		{
			num = 0f;
		}
		this.op_scroll = new Vector2(this.POS_X, num * -1f);
		this.ed_scroll = new Vector2(this.POS_X, 0f);
		this.CreateScrollBar();
		this.UpdateScrollBar();
	}

	/// <summary>
	/// Looks up the bar objects under the parent. The inner bar's Y scale is the visible fraction:
	/// 500 / 1400 gives about 0.36, capped at 1 for short lists. It also clears bPrevMove, which
	/// stops any snap in progress.
	/// </summary>
	private void CreateScrollBar()
	{
		this.bPrevMove = false;
		this.SCROLLBAR = new GameObject2(this.m_uiParent.FindObject("list_scrollbar"));
		this.SCROLLBAR.SetAnimSpeed(0f);
		this.SCROLL_NAKA = new GameObject2(this.m_uiParent.FindObject("list_bar_naka"));
		float num = this.CURSOR_MOVE / this.m_scroll_length;
		if (1.0 < num)
		{
			num = 1f;
		}
		this.SCROLL_NAKA.SetScl(1f, num);
	}

	/// <summary>
	/// Returns the first row whose ideal camera Y lies within half a row of the camera: with
	/// ITEM_SIZE 100 and Y -240, row 2 matches because |-240 + 200| = 40 &lt;= 50. It returns 0
	/// when no row matches, and -1 for non-CURSOR lists.
	/// </summary>
	private int GetLastSelect()
	{
		if (this.m_type != SCROLL_TYPE.CURSOR)
		{
			return -1;
		}
		float num = this.SCAMERA.transform.position.y;
		float num2 = (float)this.ITEM_SIZE / 2f;
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			float num3 = (float)this.ITEM_SIZE * (float)(-(float)i);
			float num4 = Math.Abs(num - num3);
			if (num4 <= num2)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Moves each row's scale 0.02 per call, up for the selected row and down for the others,
	/// clamped to 0.85..1. SetScl is only called when the value changes.
	/// </summary>
	private void UpdateScaleCursor()
	{
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			float sclX = this.ITEM[i].GetSclX();
			float num = sclX;
			if (this.SELECT_ITEM == i)
			{
				num += 0.02f;
			}
			else
			{
				num -= 0.02f;
			}
			if (1f < num)
			{
				num = 1f;
			}
			else if (num < 0.85f)
			{
				num = 0.85f;
			}
			if (sclX != num)
			{
				this.ITEM[i].SetScl(num, num);
			}
		}
	}

	/// <summary>
	/// Moves each row's grey level 0.1 per call, up for the selected row and down for the others.
	/// Rows whose lock flag is false clamp to 0.3..0.5; the others clamp to 0.5..1. Only the red
	/// channel is read back, and the row is set to that level in all three channels.
	/// </summary>
	private void UpdateColorCursor()
	{
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			Color color = this.ITEM[i].GetColor();
			float num = color.r;
			if (this.SELECT_ITEM == i)
			{
				num += 0.1f;
			}
			else
			{
				num -= 0.1f;
			}
			if (this.m_lockEnableFlag != null && !this.m_lockEnableFlag[i])
			{
				if (0.5f < num)
				{
					num = 0.5f;
				}
				else if (num < 0.3f)
				{
					num = 0.3f;
				}
			}
			else if (1f < num)
			{
				num = 1f;
			}
			else if (num < 0.5f)
			{
				num = 0.5f;
			}
			if (color.r != num)
			{
				this.ITEM[i].SetColorRGB(new Color(num, num, num));
			}
			// In the story quest list the clear icon gets double the row's level, so a row at 0.5
			// shows its icon at 1.0.
			if (this.m_scrollId == eSCROLL_ID.SCROLL_QUEST_STORY)
			{
				GameObject2 gameObject = new GameObject2(this.ITEM[i].FindObject("icon_list01_clear_ui"));
				float b = num * 2f;
				gameObject.SetColorRGB(new Color(b, b, b));
			}
		}
	}

	/// <summary>
	/// True when the list-area object appears anywhere in this frame's touch list.
	/// </summary>
	private bool IsScrollTouch()
	{
		List<GameObject> touchObjList = InputManager.GetTouchObjList();
		int i = 0;
		int count = touchObjList.Count;
		while (i < count)
		{
			if (this.SCROLL.m_obj == touchObjList[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	private bool IsCursorTopTouch()
	{
		List<GameObject> touchObjList = InputManager.GetTouchObjList();
		int i = 0;
		int count = touchObjList.Count;
		while (i < count)
		{
			if (this.CURSOR_UP == touchObjList[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	private bool IsCursorBottomTouch()
	{
		List<GameObject> touchObjList = InputManager.GetTouchObjList();
		int i = 0;
		int count = touchObjList.Count;
		while (i < count)
		{
			if (this.CURSOR_DOWN == touchObjList[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Places the cursor and rows so that row i lines up with the cursor when the camera is at
	/// -ITEM_SIZE * i. With CURSOR_TOP 130 and CURSOR_MOVE 500, both end up 120 above the camera.
	/// </summary>
	private void UpdateItems()
	{
		float num = this.CURSOR_MOVE / 2f;
		float xpos = this.POS_X;
		float ypos = this.CURSOR_TOP - num;
		this.CURSOR.SetPos(xpos, -ypos);
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			float xpos2 = this.POS_X;
			float ypos2 = (float)this.ITEM_SIZE * (float)i + this.CURSOR_TOP - num;
			this.ITEM[i].SetPos(xpos2, -ypos2, 0f);
		}
	}

	/// <summary>
	/// Maps the scroll offset to a point in the bar animation. At camera Y -450 with length 1400
	/// this gives 450 / 1400, about 0.32 of the clip's last time. It does nothing before
	/// CreateScrollBar and uses 0 when the length is 0.
	/// </summary>
	private void UpdateScrollBar()
	{
		if (this.SCROLLBAR == null)
		{
			return;
		}
		float num = -this.SCAMERA.transform.position.y;
		float animLastTime = this.SCROLLBAR.GetAnimLastTime();
		float num2 = 0f;
		if (this.m_scroll_length != 0f)
		{
			num2 = num / this.m_scroll_length;
		}
		this.SCROLLBAR.SetAnimTime(animLastTime * num2);
	}

	/// <summary>
	/// The camera then renders only the new layer; the &amp; 31 keeps the shift inside Unity's 32
	/// layer bits.
	/// </summary>
	public void set_layer(LAYER tlayer)
	{
		this.SLAYER = tlayer;
		this.SCAMERA.cullingMask = 0;
		this.SCAMERA.cullingMask |= 1 << ((int)this.SLAYER & 31);
		this.CURSOR.SetLayer(this.SLAYER);
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			this.ITEM[i].SetLayer(this.SLAYER);
		}
	}

	/// <summary>
	/// Toggles the rows, the cursor (CURSOR lists only) and the scroll bar. The camera mask is
	/// cleared to hide everything it renders, and the layer bit is added back to show it.
	/// </summary>
	public void set_visible(bool bActive)
	{
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			if (this.ITEM[i].GetVisible() != bActive)
			{
				this.ITEM[i].SetVisible(bActive, false);
			}
		}
		if (this.m_type == SCROLL_TYPE.CURSOR && this.CURSOR.GetVisible() != bActive)
		{
			this.CURSOR.SetVisible(bActive, false);
		}
		if (this.SCROLLBAR != null && this.SCROLLBAR.GetVisible() != bActive)
		{
			this.SCROLLBAR.SetVisible(bActive, false);
		}
		if (this.SCAMERA != null)
		{
			if (bActive)
			{
				this.SCAMERA.cullingMask |= 1 << ((int)this.SLAYER & 31);
			}
			else
			{
				this.SCAMERA.cullingMask = 0;
			}
		}
	}

	public void set_color_RGB(Color c)
	{
		this.CURSOR.SetColorRGB(c);
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			this.ITEM[i].SetColorRGB(c);
		}
		this.SCROLL_NAKA.SetColorRGB(c);
	}

	public void set_enable_touch_all(bool sw)
	{
		this._bTouchEnabelAll = sw;
	}

	/// <summary>
	/// The master switch overrides bLock. A row is touchable only when bLock, bListTouchEnable and
	/// its lock flag all allow it, while the list area and the cursor follow bLock alone.
	/// </summary>
	public void set_touch(bool bLock)
	{
		if (!this._bTouchEnabelAll)
		{
			bLock = false;
		}
		this.SCROLL.SetTouchEnabled(bLock);
		this.CURSOR.SetTouchEnabled(bLock);
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			bool flag = bLock && this.bListTouchEnable && this._bTouchEnabelAll;
			if (this.m_lockEnableFlag != null)
			{
				flag = (flag && this.m_lockEnableFlag[i]);
			}
			this.ITEM[i].SetTouchEnabled(flag);
		}
		if (this.OnSetTouch != null)
		{
			this.OnSetTouch(this, bLock);
		}
	}

	/// <summary>
	/// Like set_touch, but it leaves the list area and the cursor alone, and the flag it stores
	/// also applies to later set_touch calls.
	/// </summary>
	public void set_list_touch_enable(bool flg)
	{
		this.bListTouchEnable = flg;
		for (int i = 0; i < this.MAX_ITEM; i++)
		{
			bool flag = flg && this._bTouchEnabelAll;
			if (this.m_lockEnableFlag != null)
			{
				flag = (flag && this.m_lockEnableFlag[i]);
			}
			this.ITEM[i].SetTouchEnabled(flag);
		}
	}

	public void set_enable_update(bool bUpdate)
	{
		this.bEnableUpdate = bUpdate;
	}

	/// <summary>
	/// Valid only in the frame in which update saw the release.
	/// </summary>
	public int get_press_button()
	{
		return this.pressId;
	}

	public int get_max_list()
	{
		return this.MAX_ITEM;
	}

	public int get_select_item()
	{
		return this.SELECT_ITEM;
	}

	public GameObject2 get_list_object(int id)
	{
		return this.ITEM[id];
	}

	/// <summary>
	/// Ignored while set_cursor_move is animating. All four tab buttons get clip 002, and the one
	/// at index id (0..3) then gets 003; any other id leaves all four on 002.
	/// </summary>
	public void set_current_tab(int id)
	{
		if (this.bCursorMove2)
		{
			return;
		}
		int num = 4;
		GameObject2[] array = new GameObject2[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = new GameObject2(this.m_uiParent.FindObject("btn_list_tab0" + (i + 1)));
			array[i].SetAnimClip("002", false);
		}
		if (num > id && id >= 0)
		{
			array[id].SetAnimClip("003", false);
		}
	}

	public GameObject get_list_area()
	{
		return this.SCROLL.m_obj;
	}

	public Camera get_camera()
	{
		return this.SCAMERA;
	}

	/// <summary>
	/// Fills the list for id and records it for the tab rebuilds. sel_no is the equipped-part owner
	/// for SCROLL_PARTS and the tank number for the two tank lists; ids not listed here only set
	/// m_scrollId.
	/// </summary>
	public void initialize(eSCROLL_ID id, GameObject2 parent, int scroll_no, int sz, int sel_no = -1)
	{
		this.m_scrollId = id;
		switch (id)
		{
		case eSCROLL_ID.SCROLL_PARTS:
			this.InitScroll_PartsList01(parent, scroll_no, sz, sel_no);
			break;
		case eSCROLL_ID.SCROLL_PARTS_MENU01:
			this.InitScroll_ZukanList(parent, scroll_no, sz, 1);
			break;
		case eSCROLL_ID.SCROLL_CHARA:
			this.InitScroll_CharacterList01(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_CHARA_MENU01:
			this.InitScroll_ZukanCharaList(parent, scroll_no, sz, 11);
			break;
		case eSCROLL_ID.SCROLL_MON_ZUKAN:
			this.InitScroll_MonZukanList(parent, scroll_no, sz, 19);
			break;
		case eSCROLL_ID.SCROLL_SOKO_ITEM:
			this.InitScroll_ITEMList(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_SOKO_KIRIFUDA:
			this.InitScroll_KirifudaList(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_TANK_INFO:
			this.InitScroll_TankEquip(parent, scroll_no, sz, sel_no);
			break;
		case eSCROLL_ID.SCROLL_TANK_INFO_MENU02:
			this.InitScroll_TankEquipKaizo(parent, scroll_no, sz, sel_no);
			break;
		case eSCROLL_ID.SCROLL_FRIEND_KE:
			this.InitScroll_FriendList(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_FRIEND_SHINSEI:
			this.InitScroll_FriendKECheck(parent, scroll_no, sz);
			break;
		}
	}

	/// <summary>
	/// Quest version of the dispatch; m_scrollId decides later which rows get the clear-icon tint.
	/// </summary>
	public void initialize_qest(eSCROLL_ID id, GameObject2 parent, int scroll_no, int sz, int mode = 75)
	{
		this.m_scrollId = id;
		switch (id)
		{
		case eSCROLL_ID.SCROLL_QUEST_STORY:
			this.InitScroll_QuestStory(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_QUEST_MSTRY:
			this.InitScroll_QuestMstry(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_QUEST_GEO:
			this.InitScroll_QuestGeo(parent, scroll_no, sz);
			break;
		case eSCROLL_ID.SCROLL_QUEST_KIKEN:
			this.InitScroll_QuestKiken(parent, scroll_no, sz);
			break;
		}
	}

	/// <summary>
	/// Builds one row per owned part plus an extra last row, which is hidden and untouchable.
	/// dicObj keys each row by its part id; the extra row keeps key 0 because num stays 0. The
	/// scroll is then rebuilt with the real rows only, and the extra row survives in dicObj for the
	/// empty-tab case.
	/// </summary>
	private void InitScroll_PartsList01(GameObject2 parent, int scroll_no, int sz, int n_sel)
	{
		List<int> parts_list = CUiScroll.get_parts_list(eTAB_ID.TAB_PARTS, null);
		this.dicObj = new Dictionary<int, GameObject2>();
		List<GameObject2> list = new List<GameObject2>();
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, parts_list.Count + 1, sz, parent, "list_kuruma02_list");
		int i = 0;
		int count = parts_list.Count + 1;
		while (i < count)
		{
			GameObject2 list_object = this.get_list_object(i);
			GameObject[] array = new GameObject[5];
			FindList.Set(list_object, ref array, new FindList[]
			{
				new FindList(0, "icon_list03_parts00"),
				new FindList(1, "btn_list_main"),
				new FindList(2, "list_select"),
				new FindList(3, "list_favkey"),
				new FindList(4, "icon_challecenter_new")
			});
			// num2 becomes the category code stored as the button's sub id: 1 chassis, 2 C-unit, 3
			// engine, and 4, 5 or 6 for the three weapon categories. These are the codes
			// MatchCategory uses; a weapon in none of the three keeps 0.
			int num = 0;
			int num2 = 0;
			if (count - 1 == i)
			{
				Text text = Text.Find(list_object, "list03_soubihenkouparts");
				if (text != null)
				{
					text.SetText("該当項目なし");
				}
				GameObject gameObject = array[0];
				if (gameObject != null)
				{
					UT.SetVisible(gameObject, false);
				}
				GameObject gameObject2 = array[4];
				if (gameObject2 != null)
				{
					UT.SetVisible(gameObject2, false);
				}
				GameObject gameObject3 = array[2];
				if (gameObject3 != null)
				{
					UT.SetVisible(gameObject3, false);
				}
				GameObject gameObject4 = array[3];
				if (gameObject4 != null)
				{
					UT.SetVisible(gameObject4, false);
				}
				GameObject gameObject5 = array[1];
				if (gameObject5 != null)
				{
					new GameObject2(gameObject5).SetUV(0f, 0f);
				}
				list_object.SetVisible(false, false);
				list_object.SetTouchEnabled(false);
			}
			else
			{
				num = parts_list[i];
				_ST_ITEM parts = UserWork.GetParts(num);
				GDCItemData gdcitemData = new GDCItemData((int)parts.no);
				Text text2 = Text.Find(list_object, "list03_soubihenkouparts");
				if (text2 != null)
				{
					text2.SetText(gdcitemData.Name());
				}
				GameObject gameObject6 = array[0];
				if (gameObject6 != null)
				{
					string str = null;
					if (gdcitemData.IsST_ENGINE())
					{
						num2 = 3;
						int model = gdcitemData.GetST_ENGINE().model;
						str = string.Format("{0:D4}", model);
						string tex_name = "icon_engine" + str;
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack(tex_name, "ui_tex/tex_icon_engine"));
					}
					else if (gdcitemData.IsST_CUNIT())
					{
						num2 = 2;
						int model2 = gdcitemData.GetST_CUNIT().model;
						str = string.Format("{0:D4}", model2);
						string tex_name2 = "icon_cunit" + str;
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack(tex_name2, "ui_tex/tex_icon_cunit"));
					}
					else if (gdcitemData.IsST_HEIKI())
					{
						int model3 = gdcitemData.GetST_HEIKI().model;
						str = string.Format("{0:D4}", model3);
						string tex_name3 = "icon_parts" + str;
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack(tex_name3, "ui_tex/tex_icon_parts"));
						if (gdcitemData.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU)
						{
							num2 = 4;
						}
						if (gdcitemData.item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU)
						{
							num2 = 5;
						}
						if (gdcitemData.item.item_catego == ITEM_CATEGO.CATEGO_T_SE)
						{
							num2 = 6;
						}
					}
					else if (gdcitemData.IsST_SYASI())
					{
						num2 = 1;
						int model4 = gdcitemData.GetST_SYASI().Model();
						str = string.Format("{0:D2}", model4);
						string tex_name4 = "icon_chassis" + str;
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack(tex_name4, "ui_tex/tex_icon_chassis"));
					}
				}
				GameObject gameObject7 = array[1];
				if (gameObject7 != null)
				{
					gameObject7.GetComponent<ControlButton>().m_sub_id = num2;
				}
				GameObject gameObject8 = array[4];
				if (gameObject8 != null && !parts.IsNew())
				{
					UT.SetVisible(gameObject8, false);
				}
				GameObject gameObject9 = array[2];
				if (gameObject9 != null)
				{
					// The selection marker is shown, with UV column 1, only when the part is
					// equipped for n_sel.
					if (UserWork.QueryPartsEqip(num, n_sel))
					{
						GameObject2 gameObject10 = new GameObject2(gameObject9);
						gameObject10.SetVisible(true, false);
						gameObject10.SetUV(1f, 0f);
					}
					else
					{
						UT.SetVisible(gameObject9, false);
					}
				}
				GameObject gameObject11 = array[3];
				if (gameObject11 != null && !parts.HasPossessFlag2)
				{
					UT.SetVisible(gameObject11, false);
				}
				GameObject gameObject12 = array[1];
				if (gameObject12 != null)
				{
					// UV row picks the frame by rarity level.
					new GameObject2(gameObject12).SetUV(0f, gdcitemData.RareLevel);
				}
				list.Add(list_object);
			}
			this.dicObj[num] = list_object;
			i++;
		}
		// With no parts the list is empty, so this leaves a scroll with zero rows until a tab
		// rebuild adds the extra row back.
		this.initialize(this.ScrollID, SCROLL_TYPE.CURSOR, list.Count, this.ITEM_SIZE, this.m_uiParent, list);
	}

	/// <summary>
	/// Zukan item list filtered by category code (see MatchCategory). It counts matches first, so
	/// the rows can be created in one go, then fills them in ItemZukan order.
	/// </summary>
	private void InitScroll_ZukanList(GameObject2 parent, int scroll_no, int sz, int categ_filter)
	{
		int num = 0;
		foreach (int item_id in UserWork.ItemZukan)
		{
			if (this.MatchCategory(new GDCItemData(item_id), categ_filter))
			{
				num++;
			}
		}
		this.dicObj = new Dictionary<int, GameObject2>();
		// With no match, a single row with fixed text and hidden icons stands in, and its select
		// id is -100.
		if (num == 0)
		{
			this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num + 1, sz, parent, "list_kuruma02_list");
			GameObject2 list_object = this.get_list_object(0);
			Text text = Text.Find(list_object, "list03_soubihenkouparts");
			if (text != null)
			{
				text.SetText("該当項目なし");
			}
			GameObject gameObject = list_object.FindObject("icon_list03_parts00");
			if (gameObject != null)
			{
				UT.SetVisible(gameObject, false);
			}
			GameObject gameObject2 = list_object.FindObject("list_select");
			if (gameObject2 != null)
			{
				UT.SetVisible(gameObject2, false);
			}
			GameObject gameObject3 = list_object.FindObject("list_favkey");
			if (gameObject3 != null)
			{
				UT.SetVisible(gameObject3, false);
			}
			GameObject gameObject4 = list_object.FindObject("icon_challecenter_new");
			if (gameObject4 != null)
			{
				UT.SetVisible(gameObject4, false);
			}
			GameObject gameObject5 = list_object.FindObject("btn_list_main");
			if (gameObject5 != null)
			{
				new GameObject2(gameObject5).SetUV(0f, 0f);
			}
			this.i_item_id[0] = -100;
			this.dicObj[0] = list_object;
			return;
		}
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_kuruma02_list");
		int num2 = 0;
		int num3 = 0;
		foreach (int item_id2 in UserWork.ItemZukan)
		{
			GDCItemData gdcitemData = new GDCItemData(item_id2);
			if (this.MatchCategory(gdcitemData, categ_filter))
			{
				GameObject2 list_object2 = this.get_list_object(num2);
				Text text2 = Text.Find(list_object2, "list03_soubihenkouparts");
				if (text2 != null)
				{
					text2.SetText(gdcitemData.Name());
				}
				GameObject gameObject6 = list_object2.FindObject("icon_list03_parts00");
				if (gameObject6 != null)
				{
					string str = null;
					if (gdcitemData.IsST_ENGINE())
					{
						int model = gdcitemData.GetST_ENGINE().model;
						str = string.Format("{0:D4}", model);
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack("icon_engine" + str, "ui_tex/tex_icon_engine"));
					}
					else if (gdcitemData.IsST_CUNIT())
					{
						int model2 = gdcitemData.GetST_CUNIT().model;
						str = string.Format("{0:D4}", model2);
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack("icon_cunit" + str, "ui_tex/tex_icon_cunit"));
					}
					else if (gdcitemData.IsST_HEIKI())
					{
						int model3 = gdcitemData.GetST_HEIKI().model;
						str = string.Format("{0:D4}", model3);
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack("icon_parts" + str, "ui_tex/tex_icon_parts"));
					}
					else if (gdcitemData.IsST_SYASI())
					{
						int model4 = gdcitemData.GetST_SYASI().Model();
						str = string.Format("{0:D2}", model4);
						UT.SetTexture(gameObject6, CUiManager.create_texture_pack("icon_chassis" + str, "ui_tex/tex_icon_chassis"));
					}
				}
				GameObject gameObject7 = list_object2.FindObject("list_select");
				if (gameObject7 != null)
				{
					UT.SetVisible(gameObject7, false);
				}
				GameObject gameObject8 = list_object2.FindObject("list_favkey");
				if (gameObject8 != null)
				{
					UT.SetVisible(gameObject8, false);
				}
				GameObject gameObject9 = list_object2.FindObject("icon_challecenter_new");
				if (gameObject9 != null)
				{
					UT.SetVisible(gameObject9, false);
				}
				GameObject gameObject10 = list_object2.FindObject("btn_list_main");
				if (gameObject10 != null)
				{
					new GameObject2(gameObject10).SetUV(0f, gdcitemData.RareLevel);
				}
				// num3 counts every ItemZukan entry, including those that do not match, so the
				// select id is the entry's position in ItemZukan: for entries chassis, engine,
				// chassis with filter 1, rows 0 and 1 get ids 0 and 2.
				this.i_item_id[num2] = num3;
				this.dicObj[num2] = list_object2;
				num2++;
			}
			num3++;
		}
	}

	/// <summary>
	/// Same scheme as the parts list: one row per owned character plus a hidden extra row, dicObj
	/// keyed by character id, then a rebuild with the real rows only.
	/// </summary>
	private void InitScroll_CharacterList01(GameObject2 parent, int scroll_no, int sz)
	{
		List<int> chara_list = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA);
		this.dicObj = new Dictionary<int, GameObject2>();
		List<GameObject2> list = new List<GameObject2>();
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, chara_list.Count + 1, sz, parent, "list_chara_list");
		int i = 0;
		int count = chara_list.Count + 1;
		while (i < count)
		{
			GameObject2 list_object = this.get_list_object(i);
			int num = 0;
			Text[] array = new Text[4];
			FindList.Text(list_object, ref array, new FindList[]
			{
				new FindList(0, "list03_charaname"),
				new FindList(1, "list03_charajob"),
				new FindList(2, "list03_charalevel_num"),
				new FindList(3, "list03_charalevel_Lv")
			});
			GameObject[] array2 = new GameObject[5];
			FindList.Set(list_object, ref array2, new FindList[]
			{
				new FindList(0, "icon_list03_chara00"),
				new FindList(1, "list_select"),
				new FindList(2, "list_favkey"),
				new FindList(3, "btn_list_main"),
				new FindList(4, "icon_challecenter_new")
			});
			if (count - 1 == i)
			{
				Text text = array[0];
				if (text != null)
				{
					text.SetText("該当項目なし");
				}
				Text text2 = array[1];
				if (text2 != null)
				{
					text2.SetText(string.Empty);
				}
				Text text3 = array[2];
				if (text3 != null)
				{
					text3.SetText(string.Empty);
				}
				Text text4 = array[3];
				if (text4 != null)
				{
					text4.SetText(string.Empty);
				}
				GameObject gameObject = array2[0];
				if (gameObject != null)
				{
					UT.SetVisible(gameObject, false);
				}
				GameObject gameObject2 = array2[4];
				if (gameObject2 != null)
				{
					UT.SetVisible(gameObject2, false);
				}
				GameObject gameObject3 = array2[1];
				if (gameObject3 != null)
				{
					UT.SetVisible(gameObject3, false);
				}
				GameObject gameObject4 = array2[2];
				if (gameObject4 != null)
				{
					UT.SetVisible(gameObject4, false);
				}
				GameObject gameObject5 = array2[3];
				if (gameObject5 != null)
				{
					new GameObject2(gameObject5).SetUV(0f, 0f);
				}
				list_object.SetVisible(false, false);
				list_object.SetTouchEnabled(false);
			}
			else
			{
				num = chara_list[i];
				_ST_ITEM parts = UserWork.GetParts(num);
				GDChara gdchara = new GDChara(num);
				Text text5 = array[0];
				if (text5 != null)
				{
					text5.SetText(gdchara.Name);
				}
				Text text6 = array[1];
				if (text6 != null)
				{
					text6.SetText(gdchara.JobName());
				}
				Text text7 = array[2];
				if (text7 != null)
				{
					text7.SetText((int)gdchara.Level);
				}
				GameObject gameObject6 = array2[0];
				if (gameObject6 != null)
				{
					int pic = gdchara.Picture;
					string str = string.Format("{0:D3}", pic);
					string tex_name = "icon_charalist" + str;
					UT.SetTexture(gameObject6, CUiManager.create_texture_pack(tex_name, "ui_tex/tex_icon_chara_alpha_s"));
				}
				GameObject gameObject7 = array2[4];
				if (gameObject7 != null && !parts.IsNew())
				{
					UT.SetVisible(gameObject7, false);
				}
				GameObject gameObject8 = array2[1];
				// The selection marker stays only for characters in the team.
				if (gameObject8 != null && !UserWork.IsCharaBelongToTeam(chara_list[i]))
				{
					UT.SetVisible(gameObject8, false);
				}
				GameObject gameObject9 = array2[2];
				if (gameObject9 != null && !parts.HasPossessFlag2)
				{
					UT.SetVisible(gameObject9, false);
				}
				GameObject gameObject10 = array2[3];
				if (gameObject10 != null)
				{
					new GameObject2(gameObject10).SetUV(0f, gdchara.Rarity);
				}
				list.Add(list_object);
			}
			this.dicObj[num] = list_object;
			i++;
		}
		this.initialize(this.ScrollID, SCROLL_TYPE.CURSOR, list.Count, this.ITEM_SIZE, this.m_uiParent, list);
	}

	/// <summary>
	/// Zukan character list filtered by job code (11..18, or 0 for every character). The empty case
	/// and the select ids follow the same scheme as InitScroll_ZukanList.
	/// </summary>
	private void InitScroll_ZukanCharaList(GameObject2 parent, int scroll_no, int sz, int categ_filter)
	{
		int num = 0;
		this.dicObj = new Dictionary<int, GameObject2>();
		foreach (int item_id in UserWork.ItemZukan)
		{
			if (this.MatchCharaCategory(new GDCItemData(item_id), categ_filter))
			{
				num++;
			}
		}
		if (num == 0)
		{
			this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num + 1, sz, parent, "list_chara_list");
			GameObject2 list_object = this.get_list_object(0);
			Text text = Text.Find(list_object, "list03_charaname");
			if (text != null)
			{
				text.SetText("該当項目なし");
			}
			Text text2 = Text.Find(list_object, "list03_charajob");
			if (text2 != null)
			{
				text2.SetText(string.Empty);
			}
			Text text3 = Text.Find(list_object, "list03_charalevel_num");
			if (text3 != null)
			{
				text3.SetText(string.Empty);
			}
			Text text4 = Text.Find(list_object, "list03_charalevel_Lv");
			if (text4 != null)
			{
				text4.SetText(string.Empty);
			}
			GameObject gameObject = list_object.FindObject("icon_list03_chara00");
			if (gameObject != null)
			{
				UT.SetVisible(gameObject, false);
			}
			GameObject gameObject2 = list_object.FindObject("list_select");
			if (gameObject2 != null)
			{
				UT.SetVisible(gameObject2, false);
			}
			GameObject gameObject3 = list_object.FindObject("list_favkey");
			if (gameObject3 != null)
			{
				UT.SetVisible(gameObject3, false);
			}
			GameObject gameObject4 = list_object.FindObject("btn_list_main");
			if (gameObject4 != null)
			{
				new GameObject2(gameObject4).SetUV(0f, 0f);
			}
			GameObject gameObject5 = list_object.FindObject("icon_challecenter_new");
			if (gameObject5 != null)
			{
				UT.SetVisible(gameObject5, false);
			}
			this.i_item_id[0] = -100;
			this.dicObj[0] = list_object;
			return;
		}
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_chara_list");
		int num2 = 0;
		int num3 = 0;
		foreach (int item_id2 in UserWork.ItemZukan)
		{
			GDCItemData gdcitemData = new GDCItemData(item_id2);
			if (this.MatchCharaCategory(gdcitemData, categ_filter))
			{
				GameObject2 list_object2 = this.get_list_object(num2);
				Text text5 = Text.Find(list_object2, "list03_charaname");
				if (text5 != null)
				{
					text5.SetText(gdcitemData.GetCHARACTER().name);
				}
				Text text6 = Text.Find(list_object2, "list03_charajob");
				if (text6 != null)
				{
					byte job = gdcitemData.GetCHARACTER().job;
					string text7 = string.Empty;
					// Job values 0..7 each pick a fixed label; any other value leaves the job text
					// empty.
					switch (job)
					{
					case 0:
						text7 = "ハンター";
						break;
					case 1:
						text7 = "メカニック";
						break;
					case 2:
						text7 = "ソルジャー";
						break;
					case 3:
						text7 = "ナース";
						break;
					case 4:
						text7 = "レスラー";
						break;
					case 5:
						text7 = "アーチスト";
						break;
					case 6:
						text7 = "ライダー";
						break;
					case 7:
						text7 = "舞闘家";
						break;
					}
					text6.SetText(text7);
				}
				Text text8 = Text.Find(list_object2, "list03_charalevel_num");
				if (text8 != null)
				{
					text8.SetText(string.Empty);
				}
				Text text9 = Text.Find(list_object2, "list03_charalevel_Lv");
				if (text9 != null)
				{
					text9.SetText(string.Empty);
				}
				GameObject gameObject6 = list_object2.FindObject("icon_list03_chara00");
				if (gameObject6 != null)
				{
					int pic = gdcitemData.GetCHARACTER().pic;
					string str = string.Format("{0:D3}", pic);
					string tex_name = "icon_charalist" + str;
					UT.SetTexture(gameObject6, CUiManager.create_texture_pack(tex_name, "ui_tex/tex_icon_chara_alpha_s"));
				}
				GameObject gameObject7 = list_object2.FindObject("list_select");
				if (gameObject7 != null)
				{
					UT.SetVisible(gameObject7, false);
				}
				GameObject gameObject8 = list_object2.FindObject("list_favkey");
				if (gameObject8 != null)
				{
					UT.SetVisible(gameObject8, false);
				}
				GameObject gameObject9 = list_object2.FindObject("btn_list_main");
				if (gameObject9 != null)
				{
					new GameObject2(gameObject9).SetUV(0f, gdcitemData.RareLevel);
				}
				GameObject gameObject10 = list_object2.FindObject("icon_challecenter_new");
				if (gameObject10 != null)
				{
					UT.SetVisible(gameObject10, false);
				}
				this.i_item_id[num2] = num3;
				this.dicObj[num2] = list_object2;
				num2++;
			}
			num3++;
		}
	}

	/// <summary>
	/// Monster zukan list built from the keys of UserWork.MonsterZukan with MatchMonCategory codes
	/// 19..26 or 0. The select id is the entry's position in dictionary enumeration order, counting
	/// entries that do not match.
	/// </summary>
	private void InitScroll_MonZukanList(GameObject2 parent, int scroll_no, int sz, int categ_filter)
	{
		int num = 0;
		this.dicObj = new Dictionary<int, GameObject2>();
		foreach (KeyValuePair<int, int> keyValuePair in UserWork.MonsterZukan)
		{
			if (this.MatchMonCategory(new GDCMonData(keyValuePair.Key), categ_filter))
			{
				num++;
			}
		}
		if (num == 0)
		{
			this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num + 1, sz, parent, "list_sokoitem_list");
			GameObject2 list_object = this.get_list_object(0);
			Text[] array = new Text[2];
			FindList.Text(list_object, ref array, new FindList[]
			{
				new FindList(0, "list06_sokoitem_listitem"),
				new FindList(1, "list06_sokoitem_listitemnum02")
			});
			array[0].SetText("該当項目なし");
			array[1].SetText(string.Empty);
			this.i_item_id[0] = -100;
			this.dicObj[0] = list_object;
			return;
		}
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_sokoitem_list");
		int num2 = 0;
		int num3 = 0;
		foreach (KeyValuePair<int, int> keyValuePair2 in UserWork.MonsterZukan)
		{
			GDCMonData gdcmonData = new GDCMonData(keyValuePair2.Key);
			if (this.MatchMonCategory(gdcmonData, categ_filter))
			{
				GameObject2 list_object2 = this.get_list_object(num2);
				Text[] array2 = new Text[2];
				FindList.Text(list_object2, ref array2, new FindList[]
				{
					new FindList(0, "list06_sokoitem_listitem"),
					new FindList(1, "list06_sokoitem_listitemnum02")
				});
				array2[0].SetText(gdcmonData.Name());
				array2[1].SetText(string.Empty);
				this.i_item_id[num2] = num3;
				this.dicObj[num2] = list_object2;
				num2++;
			}
			num3++;
		}
	}

	/// <summary>
	/// Stored items with name and count. dicObj is keyed by row, and an empty store shows one row
	/// with a fixed message.
	/// </summary>
	private void InitScroll_ITEMList(GameObject2 parent, int scroll_no, int sz)
	{
		IEnumerable<int> itemList = UserWork.GetItemList();
		// Counting enumerates itemList once and the foreach below does so again, so both passes
		// see the same sequence only if GetItemList returns a stable collection.
		int num = Enumerable.Count<int>(itemList);
		int num2 = 0;
		this.dicObj = new Dictionary<int, GameObject2>();
		if (num == 0)
		{
			this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num + 1, sz, parent, "list_sokoitem_list");
			GameObject2 list_object = this.get_list_object(0);
			Text text = Text.Find(list_object, "list06_sokoitem_listitem");
			if (text != null)
			{
				text.SetText("アイテムがありません");
			}
			Text text2 = Text.Find(list_object, "list06_sokoitem_listitemnum02");
			if (text2 != null)
			{
				text2.SetText(string.Empty);
			}
			this.dicObj[0] = list_object;
			return;
		}
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_sokoitem_list");
		foreach (int num3 in itemList)
		{
			GDCItemData gdcitemData = new GDCItemData(num3);
			GameObject2 list_object2 = this.get_list_object(num2);
			Text text3 = Text.Find(list_object2, "list06_sokoitem_listitem");
			if (text3 != null)
			{
				text3.SetText(gdcitemData.Name());
			}
			Text text4 = Text.Find(list_object2, "list06_sokoitem_listitemnum02");
			if (text4 != null)
			{
				int itemNum = UserWork.GetItemNum(num3);
				text4.SetText(itemNum.ToString());
			}
			this.dicObj[num2] = list_object2;
			num2++;
		}
	}

	/// <summary>
	/// Slots 0..4 are scanned twice: once to count slots with a non-zero itemId, then to fill one
	/// row per such slot in slot order.
	/// </summary>
	private void InitScroll_KirifudaList(GameObject2 parent, int scroll_no, int sz)
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			KIRIFUDA_T kirifuda = UserWork.GetKirifuda(i);
			if (kirifuda.itemId != 0)
			{
				num++;
			}
		}
		this.dicObj = new Dictionary<int, GameObject2>();
		if (num == 0)
		{
			this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num + 1, sz, parent, "list_sokoitem_list");
			GameObject2 list_object = this.get_list_object(0);
			Text text = Text.Find(list_object, "list06_sokoitem_listitem");
			if (text != null)
			{
				text.SetText("切り札がありません。");
			}
			Text text2 = Text.Find(list_object, "list06_sokoitem_listitemnum02");
			if (text2 != null)
			{
				text2.SetText(string.Empty);
			}
			this.dicObj[0] = list_object;
			return;
		}
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_sokoitem_list");
		int num2 = 0;
		for (int j = 0; j < 5; j++)
		{
			KIRIFUDA_T kirifuda2 = UserWork.GetKirifuda(j);
			if (kirifuda2.itemId != 0)
			{
				GameObject2 list_object2 = this.get_list_object(num2);
				Text text3 = Text.Find(list_object2, "list06_sokoitem_listitem");
				if (text3 != null)
				{
					text3.SetText(kirifuda2.Name);
				}
				Text text4 = Text.Find(list_object2, "list06_sokoitem_listitemnum02");
				if (text4 != null)
				{
					text4.SetText(string.Empty);
				}
				this.dicObj[num2] = list_object2;
				num2++;
			}
		}
	}

	/// <summary>
	/// Rows for a tank's equipment slots. The row count is 5, or 1 if slot 0 is empty, minus one
	/// for each of para3[1] and para3[2] that is zero, plus para3[0]. For para3 = {2, 1, 0} that is
	/// 5 - 1 + 2 = 6, and the rows show slots 0, 1, 3, 4, 5, 6.
	/// </summary>
	private void InitScroll_TankEquip(GameObject2 parent, int scroll_no, int sz, int n_tank)
	{
		GDTank gdtank = new GDTank(n_tank);
		int num = 5;
		bool flag = false;
		bool flag2 = false;
		_ST_ITEM soubi = gdtank.GetSoubi(0);
		if (soubi.no == 0)
		{
			num = 1;
		}
		else
		{
			if (soubi.para3[1] != 0)
			{
				flag = true;
			}
			else
			{
				num--;
			}
			if (soubi.para3[2] != 0)
			{
				flag2 = true;
			}
			else
			{
				num--;
			}
		}
		num += (int)soubi.para3[0];
		int num2 = 0;
		this.dicObj = new Dictionary<int, GameObject2>();
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_kuruma01_list");
		for (int i = 0; i < 11; i++)
		{
			_ST_ITEM soubi2 = gdtank.GetSoubi(i);
			GDCItemData gdcitemData = new GDCItemData((int)soubi2.no);
			GameObject2 list_object = this.get_list_object(num2);
			int num3 = 0;
			int num4 = 0;
			GameObject2 gameObject = new GameObject2(list_object.FindObject("icon_weapon_SE"));
			GameObject2 gameObject2 = new GameObject2(list_object.FindObject("icon_weapon_kiju"));
			GameObject2 gameObject3 = new GameObject2(list_object.FindObject("icon_weapon_taiho"));
			gameObject.SetVisible(false, false);
			gameObject2.SetVisible(false, false);
			gameObject3.SetVisible(false, false);
			// num3 picks the slot label by UV row and num4 becomes the button sub id, which ends
			// up equal to the slot number. When a flag is false, case 1 or case 3 also bumps i, so
			// together with the loop increment the next slot (2 or 4) is skipped.
			switch (i)
			{
			case 0:
				num3 = 0;
				num4 = 0;
				break;
			case 3:
				if (flag)
				{
					num3 = 2;
				}
				else
				{
					num3 = 1;
					i++;
				}
				num4 = 3;
				break;
			case 4:
				num3 = 3;
				num4 = 4;
				break;
			case 1:
				if (flag2)
				{
					num3 = 5;
				}
				else
				{
					num3 = 4;
					i++;
				}
				num4 = 1;
				break;
			case 2:
				num3 = 7;
				num4 = 2;
				break;
			// Slots 5 and up map to hole i - 5. Each of the three weapon icons starts hidden and
			// is shown when its GetAnaType check for that hole returns a different type than the
			// one it is compared with.
			default:
				num3 = 9 + i - 5;
				num4 = 5 + (i - 5);
				if (gdtank.GetAnaType(i - 5, ITEM_CATEGO.CATEGO_T_TAIHOU) != ST_ANA_TYPE.ST_ANA_TAIHO)
				{
					gameObject.SetVisible(true, false);
				}
				if (gdtank.GetAnaType(i - 5, ITEM_CATEGO.CATEGO_T_KIJUU) != ST_ANA_TYPE.ST_ANA_KIJYU)
				{
					gameObject2.SetVisible(true, false);
				}
				if (gdtank.GetAnaType(i - 5, ITEM_CATEGO.CATEGO_T_SE) != ST_ANA_TYPE.ST_ANA_SE)
				{
					gameObject3.SetVisible(true, false);
				}
				break;
			}
			GameObject gameObject4 = list_object.FindObject("icon_list05_jobname_ui");
			if (gameObject4 != null)
			{
				new GameObject2(gameObject4).SetUV(0f, (float)num3);
			}
			Text text = Text.Find(list_object, "list04_sobinowpartsname");
			if (text != null)
			{
				if (gdcitemData.GetItemId() != 0)
				{
					text.SetText(gdcitemData.Name());
				}
				else
				{
					text.SetText("装備なし");
				}
			}
			GameObject gameObject5 = list_object.FindObject("list_favkey");
			if (gameObject5 != null)
			{
				UT.SetVisible(gameObject5, false);
			}
			GameObject gameObject6 = list_object.FindObject("btn_list_main");
			if (gameObject6 != null)
			{
				new GameObject2(gameObject6).SetUV(0f, gdcitemData.RareLevel);
			}
			this.dicObj[num2] = list_object;
			GameObject gameObject7 = this.ITEM[num2].FindObject("btn_list_main");
			if (gameObject7 != null)
			{
				gameObject7.GetComponent<ControlButton>().m_sub_id = num4;
			}
			num2++;
			// The loop stops when every row is filled, even if slots remain.
			if (num <= num2)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Tank equipment rows for the modification screen. The row count is 4 + para3[0] when para3[1]
	/// or para3[2] is non-zero, and 3 + para3[0] otherwise; only one flag can be true, para3[1]
	/// first.
	/// </summary>
	private void InitScroll_TankEquipKaizo(GameObject2 parent, int scroll_no, int sz, int n_tank)
	{
		GDTank gdtank = new GDTank(n_tank);
		int num = 4;
		bool flag = false;
		bool flag2 = false;
		if (gdtank.GetSoubi(0).para3[1] != 0)
		{
			flag = true;
		}
		else if (gdtank.GetSoubi(0).para3[2] != 0)
		{
			flag2 = true;
		}
		else
		{
			num--;
		}
		num += (int)gdtank.GetSoubi(0).para3[0];
		int num2 = 0;
		this.dicObj = new Dictionary<int, GameObject2>();
		// Allocated before initialize because initialize already runs UpdateColorCursor, which
		// reads one flag per row.
		this.m_lockEnableFlag = new bool[num];
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, num, sz, parent, "list_kuruma01_list");
		for (int i = 0; i < 11; i++)
		{
			_ST_ITEM soubi = gdtank.GetSoubi(i);
			GDCItemData gdcitemData = new GDCItemData((int)soubi.no);
			GameObject2 list_object = this.get_list_object(num2);
			int num3 = 0;
			int num4 = 0;
			switch (i)
			{
			case 0:
				num3 = 0;
				num4 = 0;
				break;
			case 3:
				if (flag)
				{
					num3 = 2;
				}
				else
				{
					num3 = 1;
					i++;
				}
				num4 = 3;
				break;
			case 4:
				num3 = 3;
				num4 = 4;
				break;
			case 1:
				if (flag2)
				{
					num3 = 5;
				}
				else
				{
					num3 = 4;
					i++;
				}
				num4 = 1;
				break;
			case 2:
				num3 = 7;
				num4 = 2;
				break;
			default:
				num3 = 9 + i - 5;
				num4 = 5 + (i - 5);
				break;
			}
			GameObject gameObject = list_object.FindObject("icon_list05_jobname_ui");
			if (gameObject != null)
			{
				new GameObject2(gameObject).SetUV(0f, (float)num3);
			}
			Text text = Text.Find(list_object, "list04_sobinowpartsname");
			if (text != null)
			{
				// Slots 0..4 always show the part name; later slots show a fixed text when empty.
				if (i < 5)
				{
					text.SetText(gdcitemData.Name());
				}
				else if (gdcitemData.GetItemId() != 0)
				{
					text.SetText(gdcitemData.Name());
				}
				else
				{
					text.SetText("装備なし");
				}
			}
			GameObject gameObject2 = list_object.FindObject("list_favkey");
			if (gameObject2 != null)
			{
				UT.SetVisible(gameObject2, false);
			}
			GameObject gameObject3 = list_object.FindObject("btn_list_main");
			if (gameObject3 != null)
			{
				new GameObject2(gameObject3).SetUV(0f, gdcitemData.RareLevel);
			}
			// A row stays enabled only when the slot holds a part whose three para1 values add up
			// to CalcKaizoMax; any other row is dimmed and made untouchable.
			if (soubi.no != 0 && (int)soubi.para1[0] + (int)soubi.para1[1] + (int)soubi.para1[2] == soubi.CalcKaizoMax())
			{
				this.m_lockEnableFlag[num2] = true;
			}
			else
			{
				this.m_lockEnableFlag[num2] = false;
				list_object.SetTouchEnabled(false);
			}
			this.dicObj[num2] = list_object;
			GameObject gameObject4 = this.ITEM[num2].FindObject("btn_list_main");
			if (gameObject4 != null)
			{
				gameObject4.GetComponent<ControlButton>().m_sub_id = num4;
			}
			num2++;
			if (num <= num2)
			{
				break;
			}
		}
	}

	/// <summary>
	/// This is a NORMAL list with no cursor. dicObj is keyed by the friend's index in
	/// UserWork.Friends, so sort_friend can reorder the same row objects.
	/// </summary>
	private void InitScroll_FriendList(GameObject2 parent, int scroll_no, int sz)
	{
		// Row order comes from the TAB_FRIEND sort config, which sort_friend overwrites.
		UserWork.SortConfig sortConfig = new UserWork.SortConfig(eTAB_ID.TAB_FRIEND);
		List<int> friendList = UserWork.GetFriendList(sortConfig);
		this.initialize(scroll_no, SCROLL_TYPE.NORMAL, friendList.Count, sz, parent, "friend_kakunin_list");
		this.dicObj = new Dictionary<int, GameObject2>();
		int i = 0;
		int count = friendList.Count;
		while (i < count)
		{
			AGFriend agfriend = UserWork.Friends[friendList[i]];
			GameObject2 list_object = this.get_list_object(i);
			list_object.FindText("rental_username").SetText(agfriend.glory_history.user_name);
			list_object.FindText("rental_classlevel_num").SetText(agfriend.glory_history.user_level);
			GameObject[] array = new GameObject[5];
			FindList.Set(list_object, ref array, new FindList[]
			{
				new FindList(0, "btn_list_main"),
				new FindList(1, "btn_list_main02"),
				new FindList(2, "btn_list_main03"),
				new FindList(3, "list_friend"),
				new FindList(4, "btn_list_mainR")
			});
			GameObject obj = array[0];
			if (obj != null)
			{
				// Same id pattern as initialize, applied again here because this list uses the
				// friend_kakunin_list prefab with ScrollID; btn_list_mainR gets the 2000 series by
				// row.
				obj.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 1000 + i;
			}
			GameObject obj2 = array[1];
			if (obj2 != null)
			{
				obj2.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 2000 + i;
			}
			GameObject obj3 = array[2];
			if (obj3 != null)
			{
				obj3.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 3000 + i;
			}
			GameObject obj4 = array[3];
			if (obj4 != null)
			{
				obj4.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 4000 + i;
			}
			GameObject obj5 = array[4];
			if (obj5 != null)
			{
				obj5.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 2000 + i;
			}
			list_object.FindText("rental_lastlogin_num").SetText(UserWork.GetLastLoginTimeString(agfriend.glory_history.last_login_time));
			list_object.FindText("rental_allgetG_num").SetText(agfriend.glory_history.gold);
			int pic = new GDCItemData(agfriend.glory_history.user_icon).GetCHARACTER().pic;
			string str = string.Format("{0:D3}", pic);
			GameObject gameObject = list_object.FindObject("icon_frend_chara_ui");
			if (gameObject != null)
			{
				UT.SetTexture(gameObject, CUiManager.create_texture("ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + str));
			}
			// Keyed by friend index, not by row, so sort_friend can look the objects up by
			// UserWork.Friends index.
			this.dicObj[friendList[i]] = list_object;
			i++;
		}
	}

	/// <summary>
	/// Rows for friends whose status is 3, in UserWork.Friends order. Button ids use the friend's
	/// array index j, not the row, so with ScrollID 0 a friend at index 7 presses as 1007.
	/// </summary>
	private void InitScroll_FriendKECheck(GameObject2 parent, int scroll_no, int sz)
	{
		int num = 0;
		int i = 0;
		int num2 = UserWork.Friends.Length;
		while (i < num2)
		{
			if (UserWork.Friends[i].status == 3)
			{
				num++;
			}
			i++;
		}
		this.initialize(scroll_no, SCROLL_TYPE.NORMAL, num, sz, parent, "friend_shinsei_list");
		int num3 = 0;
		int j = 0;
		int num4 = UserWork.Friends.Length;
		while (j < num4)
		{
			AGFriend agfriend = UserWork.Friends[j];
			if (agfriend.status == 3)
			{
				GameObject2 list_object = this.get_list_object(num3);
				list_object.FindText("rental_username").SetText(agfriend.glory_history.user_name);
				list_object.FindText("rental_classlevel_num").SetText(agfriend.glory_history.user_level);
				GameObject obj = list_object.FindObject("btn_list_main");
				if (obj != null)
				{
					obj.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 1000 + j;
				}
				GameObject obj2 = list_object.FindObject("btn_list_main02");
				if (obj2 != null)
				{
					obj2.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 2000 + j;
				}
				GameObject obj3 = list_object.FindObject("btn_list_main03");
				if (obj3 != null)
				{
					obj3.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 3000 + j;
				}
				GameObject obj4 = list_object.FindObject("list_friend");
				if (obj4 != null)
				{
					obj4.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 4000 + j;
				}
				GameObject obj5 = list_object.FindObject("btn_list_mainR");
				if (obj5 != null)
				{
					obj5.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 2000 + j;
				}
				list_object.FindText("rental_lastlogin_num").SetText(UserWork.GetLastLoginTimeString(agfriend.glory_history.last_login_time));
				list_object.FindText("rental_allgetG_num").SetText(agfriend.glory_history.gold);
				int pic = new GDCItemData(agfriend.glory_history.user_icon).GetCHARACTER().pic;
				string str = string.Format("{0:D3}", pic);
				GameObject gameObject = list_object.FindObject("icon_frend_chara_ui");
				Texture2D tex = CUiManager.create_texture("ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + str);
				if (gameObject != null)
				{
					UT.SetTexture(gameObject, tex);
				}
				num3++;
				// Stops when the counted rows are full, which also guards against the status
				// changing between the two passes.
				if (num3 >= num)
				{
					break;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// Story quests, or tutorial quests while the tutorial is active, in MapQuests order. Row i
	/// keeps its MapQuests index in ir_item and its quest id in i_quest_id, and the quest id
	/// becomes the button sub id.
	/// </summary>
	private void InitScroll_QuestStory(GameObject2 parent, int scroll_no, int sz)
	{
		QUEST_CATEGO quest_CATEGO;
		if (!Menu.IsTutorial())
		{
			quest_CATEGO = QUEST_CATEGO.QUEST;
		}
		else
		{
			quest_CATEGO = QUEST_CATEGO.TUTORIAL;
		}
		// Lock flags are sized and allocated before initialize, which reads them while priming the
		// highlight.
		this.m_lockEnableFlag = new bool[(int)UserWork.GetMapQuestNum(quest_CATEGO)];
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, (int)UserWork.GetMapQuestNum(quest_CATEGO), sz, parent, "list_quest_list");
		int i = 0;
		int j = 0;
		int count = UserWork.MapQuests.Length;
		while (j < count)
		{
			QUEST_DATA quest_DATA = DATA.QUEST_DATA[(int)UserWork.MapQuests[j].id];
			if ((int)quest_DATA.category == (int)quest_CATEGO)
			{
				GameObject2 list_object = this.get_list_object(i);
				Color color = list_object.GetColor();
				GameObject2[] array = new GameObject2[2];
				FindList.Set(list_object, ref array, new FindList[]
				{
					new FindList(0, "list_clearicon"),
					new FindList(1, "btn_list_main")
				});
				UT.SetVisible(list_object.FindObject("list_statusevent_R"), false);
				list_object.FindText("storyquestname").SetText(quest_DATA.quest_name);
				// Progress 1 shows the clear icon and marks the row locked, so it is dimmed and
				// touch stays off.
				if (UserWork.MapQuests[j].progress == 1)
				{
					this.m_lockEnableFlag[i] = false;
					array[0].SetVisible(true, false);
				}
				else
				{
					this.m_lockEnableFlag[i] = true;
					array[0].SetVisible(false, false);
				}
				TextureNum[] array2 = new TextureNum[2];
				FindList.TextureNum(list_object, ref array2, new FindList[]
				{
					new FindList(0, "area_number"),
					new FindList(1, "areain_number")
				});
				TextureNum textureNum = array2[0];
				textureNum.SetNum((int)quest_DATA.area_id, null);
				textureNum.SetColor(color);
				textureNum = array2[1];
				textureNum.SetNum((int)quest_DATA.sub_id, null);
				textureNum.SetColor(color);
				this.ir_item[i] = j;
				this.i_quest_id[i] = (int)UserWork.MapQuests[j].id;
				i++;
				if (array[1] != null)
				{
					array[1].GetComponent<ControlButton>().m_sub_id = (int)UserWork.MapQuests[j].id;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// Search quests. Each row shows up to six stars for progress, the progress over 100, and area
	/// and sub numbers; the row bookkeeping matches InitScroll_QuestStory.
	/// </summary>
	private void InitScroll_QuestMstry(GameObject2 parent, int scroll_no, int sz)
	{
		QUEST_CATEGO quest_CATEGO = QUEST_CATEGO.SEARCH;
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, (int)UserWork.GetMapQuestNum(quest_CATEGO), sz, parent, "list_tansaku_list");
		int i = 0;
		int j = 0;
		int count = UserWork.MapQuests.Length;
		while (j < count)
		{
			QUEST_DATA quest_DATA = DATA.QUEST_DATA[(int)UserWork.MapQuests[j].id];
			if ((int)quest_DATA.category == (int)quest_CATEGO)
			{
				GameObject2 list_object = this.get_list_object(i);
				Color color = list_object.GetColor();
				GameObject2[] array = new GameObject2[7];
				FindList.Set(list_object, ref array, new FindList[]
				{
					new FindList(0, "list_tassei_star01"),
					new FindList(1, "list_tassei_star02"),
					new FindList(2, "list_tassei_star03"),
					new FindList(3, "list_tassei_star04"),
					new FindList(4, "list_tassei_star05"),
					new FindList(5, "list_tassei_star06"),
					new FindList(6, "btn_list_main")
				});
				TextureNum[] array2 = new TextureNum[4];
				FindList.TextureNum(list_object, ref array2, new FindList[]
				{
					new FindList(0, "list_jyukuren_bunshi"),
					new FindList(1, "list_jyukuren_bunbo"),
					new FindList(2, "area_number"),
					new FindList(3, "areain_number")
				});
				list_object.FindText("storyquestname").SetText(quest_DATA.quest_name);
				UT.SetVisible(list_object.FindObject("list_statusevent_R"), false);
				int progress = (int)UserWork.MapQuests[j].progress;
				// One star is earned at each threshold reached (5, 15, 30, 50, 75, 100): progress
				// 40 earns 3, so stars 3..5 get UV row 1.
				int num = 0;
				if (5 <= progress)
				{
					num++;
				}
				if (15 <= progress)
				{
					num++;
				}
				if (30 <= progress)
				{
					num++;
				}
				if (50 <= progress)
				{
					num++;
				}
				if (75 <= progress)
				{
					num++;
				}
				if (100 <= progress)
				{
					num++;
				}
				for (int k = 0; k < 6; k++)
				{
					if (num <= k)
					{
						array[k].SetUV(0f, 1f);
					}
				}
				array2[0].SetNum(progress, null);
				array2[0].SetColor(color);
				array2[1].SetNum(100, null);
				array2[1].SetColor(color);
				TextureNum textureNum = array2[2];
				textureNum.SetNum((int)quest_DATA.area_id, null);
				textureNum.SetColor(color);
				textureNum = array2[3];
				textureNum.SetNum((int)quest_DATA.sub_id, null);
				textureNum.SetColor(color);
				this.ir_item[i] = j;
				this.i_quest_id[i] = (int)UserWork.MapQuests[j].id;
				i++;
				if (array[6] != null)
				{
					array[6].GetComponent<ControlButton>().m_sub_id = (int)UserWork.MapQuests[j].id;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// Guerrilla quests. Like the story list, but the area number is always -2, there are no lock
	/// flags, and the clear icon is looked up by name.
	/// </summary>
	private void InitScroll_QuestGeo(GameObject2 parent, int scroll_no, int sz)
	{
		QUEST_CATEGO quest_CATEGO = QUEST_CATEGO.GUERRILLA;
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, (int)UserWork.GetMapQuestNum(quest_CATEGO), sz, parent, "list_quest_list");
		int i = 0;
		int j = 0;
		int count = UserWork.MapQuests.Length;
		while (j < count)
		{
			QUEST_DATA quest_DATA = DATA.QUEST_DATA[(int)UserWork.MapQuests[j].id];
			if ((int)quest_DATA.category == (int)quest_CATEGO)
			{
				GameObject2 list_object = this.get_list_object(i);
				Color color = list_object.GetColor();
				UT.SetVisible(list_object.FindObject("list_statusevent_R"), false);
				list_object.FindText("storyquestname").SetText(quest_DATA.quest_name);
				if (UserWork.MapQuests[j].progress == 1)
				{
					UT.SetVisible(list_object.FindObject("list_clearicon"), true);
				}
				else
				{
					UT.SetVisible(list_object.FindObject("list_clearicon"), false);
				}
				TextureNum[] array = new TextureNum[2];
				FindList.TextureNum(list_object, ref array, new FindList[]
				{
					new FindList(0, "area_number"),
					new FindList(1, "areain_number")
				});
				TextureNum textureNum = array[0];
				// -2 goes to SetNum in place of an area id.
				textureNum.SetNum(-2, null);
				textureNum.SetColor(color);
				textureNum = array[1];
				textureNum.SetNum((int)quest_DATA.sub_id, null);
				textureNum.SetColor(color);
				this.ir_item[i] = j;
				this.i_quest_id[i] = (int)UserWork.MapQuests[j].id;
				i++;
				GameObject obj = list_object.FindObject("btn_list_main");
				if (obj != null)
				{
					obj.GetComponent<ControlButton>().m_sub_id = (int)UserWork.MapQuests[j].id;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// Dangerous quests, built like InitScroll_QuestMstry except that the area number is always -1.
	/// </summary>
	private void InitScroll_QuestKiken(GameObject2 parent, int scroll_no, int sz)
	{
		QUEST_CATEGO quest_CATEGO = QUEST_CATEGO.DANGEROUS;
		this.initialize(scroll_no, SCROLL_TYPE.CURSOR, (int)UserWork.GetMapQuestNum(quest_CATEGO), sz, parent, "list_tansaku_list");
		int i = 0;
		int j = 0;
		int count = UserWork.MapQuests.Length;
		while (j < count)
		{
			QUEST_DATA quest_DATA = DATA.QUEST_DATA[(int)UserWork.MapQuests[j].id];
			if ((int)quest_DATA.category == (int)quest_CATEGO)
			{
				GameObject2 list_object = this.get_list_object(i);
				Color color = list_object.GetColor();
				GameObject2[] array = new GameObject2[7];
				FindList.Set(list_object, ref array, new FindList[]
				{
					new FindList(0, "list_tassei_star01"),
					new FindList(1, "list_tassei_star02"),
					new FindList(2, "list_tassei_star03"),
					new FindList(3, "list_tassei_star04"),
					new FindList(4, "list_tassei_star05"),
					new FindList(5, "list_tassei_star06"),
					new FindList(6, "btn_list_main")
				});
				TextureNum[] array2 = new TextureNum[4];
				FindList.TextureNum(list_object, ref array2, new FindList[]
				{
					new FindList(0, "list_jyukuren_bunshi"),
					new FindList(1, "list_jyukuren_bunbo"),
					new FindList(2, "area_number"),
					new FindList(3, "areain_number")
				});
				list_object.FindText("storyquestname").SetText(quest_DATA.quest_name);
				UT.SetVisible(list_object.FindObject("list_statusevent_R"), false);
				int progress = (int)UserWork.MapQuests[j].progress;
				int num = 0;
				if (5 <= progress)
				{
					num++;
				}
				if (15 <= progress)
				{
					num++;
				}
				if (30 <= progress)
				{
					num++;
				}
				if (50 <= progress)
				{
					num++;
				}
				if (75 <= progress)
				{
					num++;
				}
				if (100 <= progress)
				{
					num++;
				}
				for (int k = 0; k < 6; k++)
				{
					if (num <= k)
					{
						array[k].SetUV(0f, 1f);
					}
				}
				array2[0].SetNum(progress, null);
				array2[0].SetColor(color);
				array2[1].SetNum(100, null);
				array2[1].SetColor(color);
				TextureNum textureNum = array2[2];
				textureNum.SetNum(-1, null);
				textureNum.SetColor(color);
				textureNum = array2[3];
				textureNum.SetNum((int)quest_DATA.sub_id, null);
				textureNum.SetColor(color);
				this.ir_item[i] = j;
				this.i_quest_id[i] = (int)UserWork.MapQuests[j].id;
				i++;
				if (array[6] != null)
				{
					array[6].GetComponent<ControlButton>().m_sub_id = (int)UserWork.MapQuests[j].id;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// The first tab added becomes the current tab; later ones only extend the list.
	/// </summary>
	public void add_tab(eTAB_ID id)
	{
		if (this.lstTab != null)
		{
			this.lstTab.Add(id);
		}
		else
		{
			this.lstTab = new List<eTAB_ID>();
			this.lstTab.Add(id);
			this.m_currentTab = id;
		}
	}

	/// <summary>
	/// Presses the first tab on the current page: on page 1 that is lstTab[4]. Returns false when
	/// the page has no such tab or no tabs were added; the other three push_tab methods use offsets
	/// 1..3.
	/// </summary>
	public bool push_tab_01(bool b_force = false)
	{
		if (this.lstTab != null)
		{
			int num = (int)(this.m_tabPage * 4);
			if (num < this.lstTab.Count)
			{
				eTAB_ID id = this.lstTab[num];
				this.push_tab_base(id, b_force);
				return true;
			}
		}
		return false;
	}

	public bool push_tab_02(bool b_force = false)
	{
		if (this.lstTab != null)
		{
			int num = (int)(this.m_tabPage * 4) + 1;
			if (num < this.lstTab.Count)
			{
				eTAB_ID id = this.lstTab[num];
				this.push_tab_base(id, b_force);
				return true;
			}
		}
		return false;
	}

	public bool push_tab_03(bool b_force = false)
	{
		if (this.lstTab != null)
		{
			int num = (int)(this.m_tabPage * 4) + 2;
			if (num < this.lstTab.Count)
			{
				eTAB_ID id = this.lstTab[num];
				this.push_tab_base(id, b_force);
				return true;
			}
		}
		return false;
	}

	public bool push_tab_04(bool b_force = false)
	{
		if (this.lstTab != null)
		{
			int num = (int)(this.m_tabPage * 4) + 3;
			if (num < this.lstTab.Count)
			{
				eTAB_ID id = this.lstTab[num];
				this.push_tab_base(id, b_force);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Animates the cursor over 10 frames to the first row whose quest area_id equals flag_img.
	/// Returns false while an animation runs or when no row matches.
	/// </summary>
	public bool push_tab_quest(int flag_img)
	{
		if (this.bCursorMove2)
		{
			return false;
		}
		int i = 0;
		int num = this.i_quest_id.Length;
		while (i < num)
		{
			QUEST_DATA quest_DATA = DATA.QUEST_DATA[this.i_quest_id[i]];
			if ((int)quest_DATA.area_id == flag_img)
			{
				this.set_cursor_move(i, 10);
				return true;
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Does nothing when the tab is already current unless bForce is set. Otherwise it rebuilds the
	/// rows for m_scrollId and then records the new tab; scroll ids not listed only record it.
	/// </summary>
	private void push_tab_base(eTAB_ID newid, bool bForce)
	{
		if (this.m_currentTab == newid && !bForce)
		{
			return;
		}
		// TAB_DUMMY shows every stored row again, whatever the scroll type.
		if (newid == eTAB_ID.TAB_DUMMY)
		{
			this.UpdateZukanList();
			this.m_currentTab = newid;
			return;
		}
		switch (this.m_scrollId)
		{
		case eSCROLL_ID.SCROLL_PARTS:
			this.UpdateListPartsList(newid);
			break;
		case eSCROLL_ID.SCROLL_PARTS_MENU01:
			this.UpdateListZukanList(newid);
			break;
		case eSCROLL_ID.SCROLL_CHARA:
			this.UpdateListCharaList(newid);
			break;
		case eSCROLL_ID.SCROLL_CHARA_MENU01:
			this.UpdateListZukanCharaList(newid);
			break;
		case eSCROLL_ID.SCROLL_MON_ZUKAN:
			this.UpdateListZukanMonList(newid);
			break;
		}
		this.m_currentTab = newid;
	}

	/// <summary>
	/// Makes every row in dicObj visible and touchable in the dictionary's enumeration order,
	/// restores i_item_id from ir_item, and rebuilds the layout.
	/// </summary>
	private void UpdateZukanList()
	{
		List<GameObject2> list = new List<GameObject2>();
		int num = 0;
		foreach (GameObject2 gameObject in this.dicObj.Values)
		{
			this.i_item_id[num] = this.ir_item[num];
			gameObject.SetVisible(true, false);
			gameObject.SetTouchEnabled(true);
			list.Add(gameObject);
			num++;
		}
		this.initialize(this.ScrollID, SCROLL_TYPE.CURSOR, list.Count, this.ITEM_SIZE, this.m_uiParent, list);
		this.set_scroll();
	}

	/// <summary>
	/// Hides all stored rows, then shows those in the tab's part list in sorted order, giving each
	/// button the id of its new row: with ScrollID 0 the third shown part gets 1002.
	/// </summary>
	private void UpdateListPartsList(eTAB_ID ntab)
	{
		List<GameObject2> list = new List<GameObject2>();
		List<int> parts_list = CUiScroll.get_parts_list(ntab, this);
		foreach (GameObject2 gameObject in this.dicObj.Values)
		{
			gameObject.SetVisible(false, false);
			gameObject.SetTouchEnabled(false);
		}
		int i = 0;
		int count = parts_list.Count;
		while (i < count)
		{
			int num = parts_list[i];
			_ST_ITEM parts = UserWork.GetParts(num);
			this.i_item_id[i] = i;
			this.dicObj[num].SetVisible(true, false);
			this.dicObj[num].SetTouchEnabled(true);
			list.Add(this.dicObj[num]);
			GameObject gameObject2 = this.dicObj[num].FindObject("btn_list_main");
			if (gameObject2 != null)
			{
				gameObject2.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 1000 + i;
			}
			GameObject gameObject3 = this.dicObj[num].FindObject("list_favkey");
			if (gameObject3 != null && !parts.HasPossessFlag2)
			{
				UT.SetVisible(gameObject3, false);
			}
			i++;
		}
		// An empty tab shows the row stored under key 0, which is the extra row from
		// InitScroll_PartsList01, with the last ir_item value as its select id.
		if (list.Count == 0)
		{
			this.i_item_id[list.Count] = this.ir_item[this.ir_item.Length - 1];
			this.dicObj[0].SetVisible(true, false);
			this.dicObj[0].SetTouchEnabled(true);
			list.Add(this.dicObj[0]);
		}
		this.initialize(this.ScrollID, SCROLL_TYPE.CURSOR, list.Count, this.ITEM_SIZE, this.m_uiParent, list);
		this.set_scroll();
	}

	/// <summary>
	/// Zukan lists are rebuilt from scratch: everything is released and rebuilt with the category
	/// code that matches the tab. A new camera is created, so set_scroll_rest has to be applied
	/// again for the viewport.
	/// </summary>
	private void UpdateListZukanList(eTAB_ID ntab)
	{
		this.release();
		switch (ntab)
		{
		case eTAB_ID.TAB_CHASSIS:
			this.InitScroll_ZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, 1);
			break;
		case eTAB_ID.TAB_ENGINE:
			this.InitScroll_ZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, 3);
			break;
		case eTAB_ID.TAB_CUNIT:
			this.InitScroll_ZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, 2);
			break;
		case eTAB_ID.TAB_TAIHOU:
			this.InitScroll_ZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, 4);
			break;
		case eTAB_ID.TAB_KIJUU:
			this.InitScroll_ZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, 5);
			break;
		case eTAB_ID.TAB_SE:
			this.InitScroll_ZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, 6);
			break;
		}
	}

	/// <summary>
	/// Same flow as UpdateListPartsList, but job tabs filter with MatchCharaCategory, and the
	/// select id is the character's index in chara_list. Button ids use that index too, so
	/// filtered-out rows still take up numbers.
	/// </summary>
	private void UpdateListCharaList(eTAB_ID ntab)
	{
		List<GameObject2> list = new List<GameObject2>();
		List<int> chara_list = CUiScroll.get_chara_list(ntab);
		foreach (GameObject2 gameObject in this.dicObj.Values)
		{
			gameObject.SetVisible(false, false);
			gameObject.SetTouchEnabled(false);
		}
		int i = 0;
		int count = chara_list.Count;
		while (i < count)
		{
			int num = chara_list[i];
			_ST_ITEM parts = UserWork.GetParts(num);
			GDCItemData gdcitemData = new GDCItemData((int)parts.no);
			bool flag = false;
			// These three tabs show every character.
			if (ntab == eTAB_ID.TAB_NONE || ntab == eTAB_ID.TAB_CHARA || ntab == eTAB_ID.TAB_DUMMY)
			{
				flag = true;
			}
			else
			{
				flag = this.MatchCharaCategory(gdcitemData, (int)ntab);
			}
			if (flag)
			{
				this.i_item_id[list.Count] = i;
				this.dicObj[num].SetVisible(true, false);
				this.dicObj[num].SetTouchEnabled(true);
				list.Add(this.dicObj[num]);
			}
			GameObject gameObject2 = this.dicObj[num].FindObject("btn_list_main");
			if (gameObject2 != null)
			{
				gameObject2.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 1000 + i;
			}
			i++;
		}
		// An empty result shows the row under key 0 and uses ir_item[chara_list.Count] as its
		// select id.
		if (list.Count == 0)
		{
			this.i_item_id[list.Count] = this.ir_item[chara_list.Count];
			this.dicObj[0].SetVisible(true, false);
			this.dicObj[0].SetTouchEnabled(true);
			list.Add(this.dicObj[0]);
		}
		this.initialize(this.ScrollID, SCROLL_TYPE.CURSOR, list.Count, this.ITEM_SIZE, this.m_uiParent, list);
		this.set_scroll();
	}

	/// <summary>
	/// Full rebuild, passing the tab value straight through as the job code.
	/// </summary>
	private void UpdateListZukanCharaList(eTAB_ID ntab)
	{
		this.release();
		this.InitScroll_ZukanCharaList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, (int)ntab);
	}

	private void UpdateListZukanMonList(eTAB_ID ntab)
	{
		this.release();
		this.InitScroll_MonZukanList(this.m_uiParent, this.ScrollID, this.ITEM_SIZE, (int)ntab);
	}

	public void set_tab_page(short pageNo)
	{
		this.m_tabPage = pageNo;
	}

	/// <summary>
	/// Sorts the current tab.
	/// </summary>
	public void sort_parts(int[] sort, bool[] rev)
	{
		this.sort_parts(this.m_currentTab, sort, rev);
	}

	/// <summary>
	/// Turns up to three sort codes into sort keys, saves them for tab, and refreshes the list.
	/// Code 28 in the first slot means ZukanIndex ascending only. Unknown codes leave that key slot
	/// as the new SortConfig had it.
	/// </summary>
	public void sort_parts(eTAB_ID tab, int[] sort, bool[] rev)
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig();
		if (sort[0] == 28)
		{
			sortConfig.SortFunc[0] = UserWork.PartsSorter.ZukanIndex;
			sortConfig.Reverse[0] = false;
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				switch (sort[i])
				{
				case 0:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.Rarity;
					break;
				case 1:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.Newest;
					break;
				case 2:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.KaizoLv;
					break;
				case 3:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.Weight;
					break;
				case 4:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.WEA_Total;
					break;
				case 5:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.SYA_Sp;
					break;
				case 6:
					// Code 6 depends on m_currentTab, not on tab: chassis and C-unit each use
					// their own level key, and other tabs leave the slot unchanged.
					if (this.m_currentTab == eTAB_ID.TAB_CHASSIS)
					{
						sortConfig.SortFunc[i] = UserWork.PartsSorter.SYA_TokuseiLv;
					}
					else if (this.m_currentTab == eTAB_ID.TAB_CUNIT)
					{
						sortConfig.SortFunc[i] = UserWork.PartsSorter.CUN_TokuseiLv;
					}
					break;
				case 7:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.SYA_AnaKazu;
					break;
				case 8:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.WEA_Atk;
					break;
				case 9:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.SYA_Def;
					break;
				case 10:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.WEA_Rensya;
					break;
				case 11:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.WEA_Kaisin;
					break;
				case 12:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.ENG_Power;
					break;
				case 13:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CUN_Atk;
					break;
				case 14:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CUN_Def;
					break;
				case 27:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.ZukanIndex;
					// ZukanIndex always sorts ascending; false is also written back into the
					// caller's rev array.
					rev[i] = false;
					break;
				}
				sortConfig.Reverse[i] = rev[i];
			}
		}
		UserWork.SortConfig.SetSortFunc(tab, sortConfig);
		this.UpdateListPartsList(tab);
	}

	public void sort_character(int[] sort, bool[] rev)
	{
		this.sort_character(this.m_currentTab, sort, rev);
	}

	/// <summary>
	/// Character version of sort_parts; unknown codes clear the key slot to null.
	/// </summary>
	public void sort_character(eTAB_ID tab, int[] sort, bool[] rev)
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig();
		if (sort[0] == 28)
		{
			sortConfig.SortFunc[0] = UserWork.PartsSorter.ZukanIndex;
			sortConfig.Reverse[0] = false;
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				switch (sort[i])
				{
				case 0:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.Rarity;
					break;
				case 1:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.Newest;
					break;
				case 15:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_Lv;
					break;
				case 16:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_Attack;
					break;
				case 17:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_Agility;
					break;
				case 18:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_Otoko;
					break;
				case 19:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_BattleLv;
					break;
				case 20:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_DriveLv;
					break;
				case 21:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.CHA_WeaponLv;
					break;
				case 27:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.ZukanIndex;
					rev[i] = false;
					break;
				default:
					sortConfig.SortFunc[i] = null;
					break;
				}
				sortConfig.Reverse[i] = rev[i];
			}
		}
		UserWork.SortConfig.SetSortFunc(tab, sortConfig);
		this.UpdateListCharaList(tab);
	}

	/// <summary>
	/// Saves the friend sort keys and reorders the existing friend rows without recreating them.
	/// Code 28 means registration order reversed. xlogin gives the reverse flag for each key.
	/// </summary>
	public void sort_friend(int[] sort, bool[] xlogin)
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig();
		if (sort[0] == 28)
		{
			sortConfig.SortFunc[0] = UserWork.PartsSorter.FRI_Regist;
			sortConfig.Reverse[0] = true;
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				switch (sort[i])
				{
				case 22:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.FRI_Login;
					break;
				case 23:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.FRI_Regist;
					break;
				case 24:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.FRI_Rank;
					break;
				case 25:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.FRI_Gold;
					break;
				case 26:
					sortConfig.SortFunc[i] = UserWork.PartsSorter.FRI_Rental;
					break;
				default:
					sortConfig.SortFunc[i] = null;
					break;
				}
				sortConfig.Reverse[i] = xlogin[i];
			}
		}
		UserWork.SortConfig.SetSortFunc(eTAB_ID.TAB_FRIEND, sortConfig);
		List<GameObject2> list = new List<GameObject2>();
		UserWork.SortConfig sortConfig2 = new UserWork.SortConfig(eTAB_ID.TAB_FRIEND);
		List<int> friendList = UserWork.GetFriendList(sortConfig2);
		int j = 0;
		int count = friendList.Count;
		while (j < count)
		{
			// Rows are fetched by friend index, so every index in the new list must already be a
			// key from InitScroll_FriendList.
			list.Add(this.dicObj[friendList[j]]);
			GameObject[] array = new GameObject[5];
			FindList.Set(this.dicObj[friendList[j]], ref array, new FindList[]
			{
				new FindList(0, "btn_list_main"),
				new FindList(1, "btn_list_main02"),
				new FindList(2, "btn_list_main03"),
				new FindList(3, "list_friend"),
				new FindList(4, "btn_list_mainR")
			});
			GameObject obj = array[0];
			if (obj != null)
			{
				obj.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 1000 + j;
			}
			GameObject obj2 = array[1];
			if (obj2 != null)
			{
				obj2.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 2000 + j;
			}
			GameObject obj3 = array[2];
			if (obj3 != null)
			{
				obj3.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 3000 + j;
			}
			GameObject obj4 = array[3];
			if (obj4 != null)
			{
				obj4.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 4000 + j;
			}
			GameObject obj5 = array[4];
			if (obj5 != null)
			{
				obj5.GetComponent<ControlButton>().m_id = (this.ScrollID + 1) * 2000 + j;
			}
			j++;
		}
		// Rebuilt as NORMAL with the reordered objects, then set_scroll puts the camera back at
		// the top.
		this.initialize(this.ScrollID, SCROLL_TYPE.NORMAL, list.Count, this.ITEM_SIZE, this.m_uiParent, list);
		this.set_scroll();
	}

	/// <summary>
	/// Recomputes the layout and scroll range for the current rows and resets the camera to the
	/// top, without touching the viewport. It relies on CURSOR_MOVE from an earlier
	/// set_scroll_rest.
	/// </summary>
	public void set_scroll()
	{
		this.SCAMERA.transform.position = new Vector3(this.POS_X, 0f, -2000f);
		if (this.m_type == SCROLL_TYPE.NORMAL)
		{
			this.CURSOR_TOP = 0f;
			this.CURSOR_BOTTOM = 0f;
		}
		if (this.m_type == SCROLL_TYPE.CURSOR)
		{
			this.CURSOR_TOP = 130f;
			this.CURSOR_BOTTOM = this.CURSOR_MOVE - this.CURSOR_TOP - (float)this.ITEM_SIZE;
		}
		this.UpdateItems();
		this.m_scroll_length = (float)this.ITEM_SIZE * (float)this.MAX_ITEM + this.CURSOR_TOP + this.CURSOR_BOTTOM;
		float num = this.m_scroll_length - this.CURSOR_MOVE;
		if (num < 0f)
		{
			num = 0f;
		}
		this.op_scroll = new Vector2(this.POS_X, num * -1f);
		this.ed_scroll = new Vector2(this.POS_X, 0f);
		this.CreateScrollBar();
		this.UpdateScrollBar();
	}

	/// <summary>
	/// Returns -1 while a touch, inertia or snap is in progress, or when SELECT_ITEM lies outside
	/// i_item_id. For non-CURSOR lists SELECT_ITEM is -1, so the index is out of range.
	/// </summary>
	public int get_select_id()
	{
		if (this.bTouch || this.i_item_id.Length <= this.SELECT_ITEM)
		{
			return -1;
		}
		return this.i_item_id[this.SELECT_ITEM];
	}

	public int get_select_quest_id()
	{
		return this.get_select_quest_id(this.SELECT_ITEM);
	}

	/// <summary>
	/// item_id must be a valid row index.
	/// </summary>
	public int get_select_quest_id(int item_id)
	{
		return this.i_quest_id[item_id];
	}

	/// <summary>
	/// Returns the pos-th value in dictionary enumeration order, or null when pos is out of range.
	/// </summary>
	public GameObject2 get_scroll_item(int pos)
	{
		if (this.dicObj.Count <= pos || pos < 0)
		{
			return null;
		}
		int num = 0;
		foreach (GameObject2 result in this.dicObj.Values)
		{
			if (pos == num)
			{
				return result;
			}
			num++;
		}
		return null;
	}

	/// <summary>
	/// Looks up by dicObj key; key 0 and negative keys always give null.
	/// </summary>
	public GameObject2 get_scroll_item_serial(int no)
	{
		if (no > 0 && this.dicObj.ContainsKey(no))
		{
			return this.dicObj[no];
		}
		return null;
	}

	public int get_active_id(int l_item)
	{
		return this.i_item_id[l_item];
	}

	/// <summary>
	/// Jumps at once to row sel, with no animation. The old row is reset to scale 0.85 and level
	/// 0.5, and the new row is set straight to 1. Non-CURSOR lists just go back to the top. sel is
	/// only clamped from above.
	/// </summary>
	public void set_cursor(int sel)
	{
		Vector3 position = this.SCAMERA.transform.position;
		if (this.m_type != SCROLL_TYPE.CURSOR)
		{
			position.y = 0f;
			this.SCAMERA.transform.position = position;
			this.UpdateScrollBar();
			return;
		}
		if (this.MAX_ITEM <= sel)
		{
			sel = this.MAX_ITEM - 1;
		}
		float num = 0.5f;
		this.ITEM[this.SELECT_ITEM].SetColorRGB(new Color(num, num, num));
		float num2 = 0.85f;
		this.ITEM[this.SELECT_ITEM].SetScl(num2, num2);
		this.SELECT_ITEM = sel;
		position.y = (float)(this.SELECT_ITEM * this.ITEM_SIZE * -1);
		this.SCAMERA.transform.position = position;
		num = 1f;
		this.ITEM[this.SELECT_ITEM].SetColorRGB(new Color(num, num, num));
		num2 = 1f;
		this.ITEM[this.SELECT_ITEM].SetScl(num2, num2);
		float ypos = this.CURSOR_TOP - this.CURSOR_MOVE / 2f - this.SCAMERA.transform.position.y;
		this.CURSOR.SetPos(this.POS_X, -ypos);
		this.UpdateScrollBar();
	}

	/// <summary>
	/// Sets up a move over speed frames: from row 1 to row 4 with ITEM_SIZE 100 and speed 10, the
	/// camera moves (-400 - -100) / 10 = -30 per frame. speed 0 or less jumps straight away through
	/// set_cursor.
	/// </summary>
	public void set_cursor_move(int next, int speed = 5)
	{
		if (speed <= 0)
		{
			this.set_cursor(next);
			return;
		}
		if (this.MAX_ITEM <= next)
		{
			next = this.MAX_ITEM - 1;
		}
		float num = (float)(next * this.ITEM_SIZE * -1);
		float num2 = (float)(this.SELECT_ITEM * this.ITEM_SIZE * -1);
		float num3 = num - num2;
		this.MoveDist = num3 / (float)speed;
		this.moveF = speed;
		this.bCursorMove2 = true;
	}

	/// <summary>
	/// Category code 0 accepts everything; 1 chassis, 2 C-unit, 3 engine; 4, 5 and 6 accept weapons
	/// of the three weapon categories.
	/// </summary>
	private bool MatchCategory(GDCItemData item, int Categ)
	{
		if (Categ == 0)
		{
			return true;
		}
		if (Categ == 1 && item.IsST_SYASI())
		{
			return true;
		}
		if (Categ == 2 && item.IsST_CUNIT())
		{
			return true;
		}
		if (Categ == 3 && item.IsST_ENGINE())
		{
			return true;
		}
		if (item.IsST_HEIKI())
		{
			if (Categ == 4 && item.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU)
			{
				return true;
			}
			if (Categ == 5 && item.item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU)
			{
				return true;
			}
			if (Categ == 6 && item.item.item_catego == ITEM_CATEGO.CATEGO_T_SE)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only character items match: code 0 accepts any character, and codes 11..18 accept jobs 0..7.
	/// </summary>
	private bool MatchCharaCategory(GDCItemData item, int Categ)
	{
		if (item.IsCHARA())
		{
			_CHARACTER_T chara = item.GetCHARACTER();
			if (Categ == 0)
			{
				return true;
			}
			if (Categ == 11 && chara.job == 0)
			{
				return true;
			}
			if (Categ == 12 && chara.job == 1)
			{
				return true;
			}
			if (Categ == 13 && chara.job == 2)
			{
				return true;
			}
			if (Categ == 14 && chara.job == 3)
			{
				return true;
			}
			if (Categ == 15 && chara.job == 4)
			{
				return true;
			}
			if (Categ == 16 && chara.job == 5)
			{
				return true;
			}
			if (Categ == 17 && chara.job == 6)
			{
				return true;
			}
			if (Categ == 18 && chara.job == 7)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Monsters with Zukan 0 never match. Code 0 accepts the rest, and codes 19..26 compare the
	/// table value at index Syuzoku with 0..7, so Syuzoku must stay below the table's 17 entries.
	/// </summary>
	private bool MatchMonCategory(GDCMonData item, int Categ)
	{
		if (item.Zukan == 0)
		{
			return false;
		}
		byte[] rankCateg = new byte[]
		{
			0,
			0,
			1,
			1,
			2,
			2,
			3,
			3,
			4,
			4,
			5,
			6,
			7,
			0,
			1,
			3,
			3
		};
		if (Categ == 0)
		{
			return true;
		}
		if (Categ == 19 && rankCateg[(int)item.Syuzoku] == 0)
		{
			return true;
		}
		if (Categ == 20 && rankCateg[(int)item.Syuzoku] == 1)
		{
			return true;
		}
		if (Categ == 21 && rankCateg[(int)item.Syuzoku] == 2)
		{
			return true;
		}
		if (Categ == 22 && rankCateg[(int)item.Syuzoku] == 3)
		{
			return true;
		}
		if (Categ == 23 && rankCateg[(int)item.Syuzoku] == 4)
		{
			return true;
		}
		if (Categ == 24 && rankCateg[(int)item.Syuzoku] == 5)
		{
			return true;
		}
		if (Categ == 25 && rankCateg[(int)item.Syuzoku] == 6)
		{
			return true;
		}
		if (Categ == 26 && rankCateg[(int)item.Syuzoku] == 7)
		{
			return true;
		}
		return false;
	}

	public float get_scroll_pos()
	{
		return this.SCAMERA.transform.position.y;
	}

	/// <summary>
	/// The lowest camera Y allowed, zero or negative.
	/// </summary>
	public float get_scroll_pos_max()
	{
		return this.op_scroll.y;
	}

	/// <summary>
	/// Clamps to the scroll range before moving: with a range of -900..0, -1000 becomes -900 and 50
	/// becomes 0.
	/// </summary>
	public void set_scroll_pos(float pos)
	{
		if (pos < this.op_scroll.y)
		{
			pos = this.op_scroll.y;
		}
		if (pos > this.ed_scroll.y)
		{
			pos = this.ed_scroll.y;
		}
		Vector3 position = this.SCAMERA.transform.position;
		position.y = pos;
		this.SCAMERA.transform.position = position;
		this.UpdateScrollBar();
	}

	/// <summary>
	/// Sorted part ids for a tab, using the sort config saved for it. TAB_HEIKI without a scroll
	/// asks for all three weapon categories; with a scroll it asks only for those whose tabs were
	/// added, in the order cannon, machine gun, SE.
	/// </summary>
	public static List<int> get_parts_list(eTAB_ID tab = eTAB_ID.TAB_PARTS, CUiScroll scroll = null)
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig(tab);
		ITEM_CATEGO[] categos = null;
		switch (tab)
		{
		case eTAB_ID.TAB_CHASSIS:
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_SYASI };
			break;
		case eTAB_ID.TAB_CUNIT:
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_CUNIT };
			break;
		case eTAB_ID.TAB_ENGINE:
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_ENGINE };
			break;
		case eTAB_ID.TAB_HEIKI:
			if (scroll == null)
			{
				categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_TAIHOU, ITEM_CATEGO.CATEGO_T_SE, ITEM_CATEGO.CATEGO_T_KIJUU };
			}
			else
			{
				// This path reads scroll.lstTab, so add_tab must have run on that scroll.
				int num = 0;
				bool flag = false;
				bool flag2 = false;
				bool flag3 = false;
				if (scroll.lstTab.Contains(eTAB_ID.TAB_TAIHOU))
				{
					num++;
					flag = true;
				}
				if (scroll.lstTab.Contains(eTAB_ID.TAB_KIJUU))
				{
					num++;
					flag2 = true;
				}
				if (scroll.lstTab.Contains(eTAB_ID.TAB_SE))
				{
					num++;
					flag3 = true;
				}
				categos = new ITEM_CATEGO[num];
				num = 0;
				if (flag)
				{
					categos[num] = ITEM_CATEGO.CATEGO_T_TAIHOU;
					num++;
				}
				if (flag2)
				{
					categos[num] = ITEM_CATEGO.CATEGO_T_KIJUU;
					num++;
				}
				if (flag3)
				{
					categos[num] = ITEM_CATEGO.CATEGO_T_SE;
					num++;
				}
			}
			break;
		case eTAB_ID.TAB_TAIHOU:
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_TAIHOU };
			break;
		case eTAB_ID.TAB_KIJUU:
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_KIJUU };
			break;
		case eTAB_ID.TAB_SE:
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_SE };
			break;
		default:
			// Any other tab, including TAB_PARTS, takes all six categories.
			categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_SYASI, ITEM_CATEGO.CATEGO_T_TAIHOU, ITEM_CATEGO.CATEGO_T_SE, ITEM_CATEGO.CATEGO_T_KIJUU, ITEM_CATEGO.CATEGO_T_ENGINE, ITEM_CATEGO.CATEGO_T_CUNIT };
			break;
		}
		return UserWork.GetPartsList(sortConfig, categos);
	}

	/// <summary>
	/// Character ids sorted with the tab's saved config.
	/// </summary>
	public static List<int> get_chara_list(eTAB_ID tab = eTAB_ID.TAB_CHARA)
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig(tab);
		ITEM_CATEGO[] categos = new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_CHARA };
		return UserWork.GetPartsList(sortConfig, categos);
	}

	/// <summary>
	/// Friends in the saved TAB_FRIEND order, mapped from indices to the entries of
	/// UserWork.Friends.
	/// </summary>
	public static List<AGFriend> get_friend_list()
	{
		UserWork.SortConfig sortConfig = new UserWork.SortConfig(eTAB_ID.TAB_FRIEND);
		List<int> friendList = UserWork.GetFriendList(sortConfig);
		List<AGFriend> list = new List<AGFriend>();
		foreach (int index in friendList)
		{
			list.Add(UserWork.Friends[index]);
		}
		return list;
	}
}
