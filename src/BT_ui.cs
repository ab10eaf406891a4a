/*
 * Floating damage numbers, parameter-change icons and the battle message queue. DamageNum and
 * ParamState each pool up to 20 entries. Adding an entry takes the first empty slot and raises the
 * climb height of live entries near it, and their Update, called once per frame, advances every
 * entry and frees each one that has finished. An entry stays hidden for its wait frames, then
 * shows for 40 frames while rising toward m_max_y. BtlMessage shows up to 30 queued texts in turn,
 * and cmsg reaches it through mm4.bt_work.msg and registers ExpandFunc with mm4 under the key 'B'.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageNum
{
	internal DamageNum()
	{
	}

	/// <summary>
	/// Deletes the texture of every entry but leaves the slots filled.
	/// </summary>
	public void Dest()
	{
		for (int i = 0; i < this.num_anm.Length; i++)
		{
			DamageNum.Num num = this.num_anm[i];
			if (num != null)
			{
				num.Delete();
			}
		}
	}

	/// <summary>
	/// Scans all 20 slots. The first empty slot receives the new number, and every live entry
	/// within 2 units of pos, before or after that slot, gets 18 added to m_max_y so it climbs
	/// above the new one. If no slot is free, nothing new appears, but nearby entries are still
	/// raised. Example: two live numbers at the same spot each go from m_max_y 2 to 20.
	/// </summary>
	public void Damage(int fm, int damage, Vector3 pos, Vector2 ofs, int hosei, bool b_levelup)
	{
		DamageNum.Num num = null;
		for (int i = 0; i < this.num_anm.Length; i++)
		{
			if (this.num_anm[i] == null)
			{
				if (num == null)
				{
					num = (this.num_anm[i] = new DamageNum.Num());
				}
			}
			else if ((this.num_anm[i].m_pos3d - pos).magnitude < 2f)
			{
				DamageNum.Num[] array = this.num_anm;
				int num2 = i;
				array[num2].m_max_y = array[num2].m_max_y + 18;
			}
		}
		if (num != null)
		{
			num.Set(fm, damage, pos, ofs, hosei, b_levelup);
		}
	}

	/// <summary>
	/// Call once per frame. An entry whose isEnd becomes true is deleted here, and its slot is free
	/// for the next Damage call.
	/// </summary>
	internal void Update()
	{
		for (int i = 0; i < this.num_anm.Length; i++)
		{
			DamageNum.Num num = this.num_anm[i];
			if (num != null)
			{
				num.Update();
				if (num.isEnd)
				{
					this.num_anm[i].Delete();
					this.num_anm[i] = null;
				}
			}
		}
	}

	private const int MAX_DAMAGE_FIG = 3;

	private const float ANIM_WAIT_TIMER = 2f;

	private const int NUM_MARGIN_Y = 18;

	private DamageNum.Num[] num_anm = new DamageNum.Num[20];

	private class Num
	{
		public Num()
		{
			this.bCountEnd = false;
			this.b_levelup_end = false;
			this.wait_cnt = 0;
			this.mNUM = null;
		}

		/// <summary>
		/// While wait_cnt counts down, the number stays hidden, and reaching 0 sets bCountEnd.
		/// After that, each frame adds 3 to m_now_y, capped at m_max_y. After 40 shown frames the
		/// flags are reset so isEnd turns true, and the last Draw only hides the texture. Example:
		/// an m_max_y of 20 is reached on the seventh frame, where 21 is capped to 20.
		/// </summary>
		public void Update()
		{
			if (this.wait_cnt > 0 && !this.b_levelup_end)
			{
				if ((this.wait_cnt -= 1) == 0)
				{
					this.bCountEnd = true;
				}
				return;
			}
			if (!this.bCountEnd)
			{
				return;
			}
			this.m_time_frame += 1f;
			this.m_now_y += 3;
			if (this.m_now_y > this.m_max_y)
			{
				this.m_now_y = this.m_max_y;
			}
			if (this.m_time_frame >= 40f)
			{
				this.b_levelup_end = true;
				this.bCountEnd = false;
				this.wait_cnt = 0;
			}
			this.Draw(true);
		}

		/// <summary>
		/// Also true for a fresh Num before Set runs, because wait_cnt starts at 0 and bCountEnd
		/// starts false.
		/// </summary>
		public bool isEnd
		{
			get
			{
				return this.wait_cnt == 0 && !this.bCountEnd;
			}
		}

		/// <summary>
		/// anim_type indexes a four-entry table, so it must be 0 to 3. A negative damage then
		/// forces style 2 and is shown as its absolute value; otherwise a level-up forces style 1.
		/// The style selects both 38*style and an array2 entry minus 4 for TextureNum.Create; for
		/// example anim_type 3 gives style 4 and passes 152 and 30.
		/// </summary>
		public void Set(int wait, int damage, Vector3 pos3d, Vector2 ofs, int anim_type, bool flag_levelup)
		{
			if (this.mNUM != null)
			{
				this.mNUM.Delete();
			}
			int[] array = new int[]
			{
				0,
				3,
				0,
				4
			};
			int style = array[anim_type];
			if (damage < 0)
			{
				style = 2;
				damage = -damage;
			}
			else if (flag_levelup)
			{
				style = 1;
			}
			float[] array2 = new float[]
			{
				20f,
				20f,
				20f,
				26f,
				34f
			};
			float num = array2[style];
			this.mNUM = TextureNum.Create("ui/ui_number_battle", damage, 0f, (float)(38 * style), 34f, 38f, num - 4f, 2, null, null);
			this.mNUM.transform.localScale = Vector3.one * 2f;
			this.mNUM.SetVisible(false);
			this.m_pos3d = pos3d;
			this.mOfs = ofs;
			this.m_time_frame = 0f;
			this.wait_cnt = wait;
			this.b_levelup_end = false;
			this.m_now_y = 0;
			this.m_max_y = 2;
			// A wait of zero starts the shown phase and draws at once; otherwise Update shows the
			// number after wait frames.
			if (wait > 0)
			{
				this.bCountEnd = false;
			}
			else
			{
				this.bCountEnd = true;
				this.Draw(true);
			}
		}

		/// <summary>
		/// The texture is hidden first, so it stays hidden unless the shown phase is active. With
		/// flg true, the position goes through WorldToViewportPoint and is scaled to 1136 by 640
		/// with y flipped; for example viewport (0.5, 0.25) becomes (568, 480). The offset is then
		/// added and m_now_y*2 is subtracted from y.
		/// </summary>
		public void Draw(bool flg)
		{
			if (this.mNUM.GetVisible())
			{
				this.mNUM.SetVisible(false);
			}
			if (!this.bCountEnd || this.b_levelup_end)
			{
				return;
			}
			Vector3 pos;
			if (flg)
			{
				pos = GL.m_camera.camera.WorldToViewportPoint(this.m_pos3d);
				pos.x = pos.x * 1136f;
				pos.y = (1f - pos.y) * 640f;
				pos.z = 0f;
			}
			else
			{
				pos = this.m_pos3d;
			}
			pos.x += this.mOfs.x;
			pos.y += this.mOfs.y;
			pos.y -= (float)this.m_now_y * 2f;
			this.mNUM.SetPos(pos);
			if (!this.mNUM.GetVisible())
			{
				this.mNUM.SetVisible(true);
			}
		}

		internal void Delete()
		{
			if (this.mNUM != null)
			{
				this.mNUM.Delete();
			}
		}

		private const float INIT_Y_UP_SPEED = 2f;

		private float m_time_frame;

		public int m_now_y;

		public int m_max_y;

		public Vector3 m_pos3d;

		private Vector2 mOfs;

		private TextureNum mNUM;

		private bool bCountEnd;

		private bool b_levelup_end;

		private int wait_cnt;

		private int levelup_anim_no;
	}
}

public class btlmsg_para : System.ICloneable
{
	public btlmsg_para()
	{
	}

	public btlmsg_para(btlmsg_para src)
	{
		this.btl_para_idx = src.btl_para_idx;
		this.type = src.type;
		this.itemId = src.itemId;
		this.dmg = src.dmg;
	}

	public object Clone()
	{
		return new btlmsg_para(this);
	}

	public byte btl_para_idx;

	public byte type;

	public ushort itemId;

	public uint dmg;
}

public class BtlMessage
{
	private uint visual_control;

	private int mcs_damage;

	private float fontsize;

	private float visual_time;

	private bool visual_time_end;

	private string mesText;

	private string mesText2;

	private int sysMsgW_waitEndCnt;

	private int BtlMsgB_waitEndCnt;

	private int buttonGuideWaitEndCnt;

	private int anyKeyWaitEndCnt;

	private bool buttonGuide_lastCmdClear;

	private int buttonGuide_anim_cnt;

	private float buttonGuide_idol_cnt;

	private bool buttonGuide_idol;

	private Vector2 windowPos;

	private Vector2 windowPos2;

	private Vector2 MessagePos;

	private Vector2 MessagePos2;

	public int _type;

	private bool _disp;

	private Queue<BtlMessage.MsgElem> _fifo = new Queue<BtlMessage.MsgElem>();

	private Text _text;

	public int count
	{
		get
		{
			return this._fifo.Count;
		}
	}

	private void _Delete()
	{
		if (this._text != null)
		{
			this._text.Delete();
			this._text = null;
		}
	}

	/// <summary>
	/// Replaces any current text with a new Text for p.msg.
	/// </summary>
	private void _MsgDip(BtlMessage.MsgElem p)
	{
		this._Delete();
		this._text = Text.Create(p.msg, new Text.Style(113f, 576f, 0f, Color.white, 62, 1f, null, Text.Style.Mode.UNITY, TextAnchor.UpperLeft, TextAlignment.Left));
	}

	/// <summary>
	/// Returns true when the queue is empty. Each call counts down the front element, dequeues it
	/// when it reaches zero, and rebuilds the text for whatever is now at the front. Example: after
	/// add with time 3, the first and second calls show the text, and the third dequeues it,
	/// deletes the text and returns true.
	/// </summary>
	public bool update()
	{
		if (this._fifo.Count == 0)
		{
			return true;
		}
		BtlMessage.MsgElem msgElem = this._fifo.Peek();
		if (msgElem.frame > 0)
		{
			msgElem.frame--;
			if (msgElem.frame == 0)
			{
				this._fifo.Dequeue();
			}
			this._Delete();
			if (this._fifo.Count == 0)
			{
				return true;
			}
			this._MsgDip(this._fifo.Peek());
		}
		return false;
	}

	/// <summary>
	/// Refuses and returns false once 30 messages are waiting. Otherwise it queues a copy of p, and
	/// p must not be null because the copy constructor reads its fields.
	/// </summary>
	public bool add(string msg, int time, btlmsg_para p)
	{
		if (this._fifo.Count >= 30)
		{
			return false;
		}
		this._fifo.Enqueue(new BtlMessage.MsgElem(msg, time, p));
		return true;
	}

	public bool busy()
	{
		return !this._disp || false;
	}

	public void close()
	{
	}

	private enum CMD
	{
		CMD_NONE,
		CMD_ANYKEY,
		CMD_ANYKEY_CLR,
		CMD_ANYKEY_CLOSE,
		CMD_QUIT
	}

	private enum PROC
	{
		PROC_NONE,
		PROC_COMMAND,
		PROC_END
	}

	private enum TYPE
	{
		TYPE_CLOSE,
		TYPE_WMSG,
		TYPE_BMSG
	}

	private class MsgElem
	{
		public MsgElem(string s, int time, btlmsg_para p)
		{
			this.msg = s;
			this.frame = time;
			this.para = new btlmsg_para(p);
		}

		public string msg;

		public int frame;

		public btlmsg_para para;
	}
}

internal class cmsg : mm4
{
	/// <summary>
	/// Closes the current message when its _type is 2, then passes rate to mm4.sys_msgU and returns
	/// 1.
	/// </summary>
	public static int bt_WS_Message(bool ws, int rate, bool natural)
	{
		int result = 0;
		if (mm4.bt_work.msg._type == 2)
		{
			mm4.bt_work.msg.close();
		}
		mm4.sys_msgU(rate);
		result = 1;
		return result;
	}

	/// <summary>
	/// Consumes one character. 'D' appends each digit of para.dmg moved to offset 0xFF10, so 42
	/// yields 0xFF14 then 0xFF12. 'N' appends the BattleGetName result, and any other character
	/// adds nothing. ec.para must hold a BTLMSG_PARA or the cast throws.
	/// </summary>
	private static bool ExpandFunc(mm4.ExpandContext ec)
	{
		cmsg.BTLMSG_PARA iif = (cmsg.BTLMSG_PARA)ec.para;
		char c = ec.Dequeue();
		char c2 = c;
		if (c2 != 'D')
		{
			if (c2 == 'N')
			{
				string text = mm4.BattleGetName(iif.para.btl_para_idx, true, iif.direct_no);
				string text2 = text;
				for (int i = 0; i < text2.Length; i++)
				{
					char c3 = text2[i];
					ec.Add(c3);
				}
			}
		}
		else
		{
			string text3 = iif.para.dmg.ToString();
			string text4 = text3;
			for (int i = 0; i < text4.Length; i++)
			{
				char c4 = text4[i];
				ec.Add((char)(0xFF10 + c4 - '0'));
			}
		}
		return true;
	}

	/// <summary>
	/// The static flag makes the registration happen once per process, no matter how often this is
	/// called.
	/// </summary>
	public static void btlmsg_init(short lang, short fm)
	{
		if (!cmsg.btlmsg_initEnd)
		{
			cmsg.btlmsg_initEnd = true;
			mm4.AddExpandFunc(new mm4.ExpandFunc(cmsg.ExpandFunc), 'B');
		}
	}

	public static int btlmsg_stat()
	{
		return mm4.bt_work.msg.count;
	}

	public static int btlmsg_puts(int rate, btlmsg_para para, string msg)
	{
		return 0;
	}

	internal static bool btlmsg_update()
	{
		return mm4.bt_work.msg.update();
	}

	private static bool btlmsg_initEnd = false;

	private class BTLMSG_PARA
	{
		public BTLMSG_PARA(btlmsg_para p, int w, int d)
		{
			this.para = p;
			this.wait = w;
			this.direct_no = d;
		}

		public btlmsg_para para;

		public int wait;

		public int direct_no;
	}
}

public class ParamState
{
	internal ParamState()
	{
	}

	public void Dest()
	{
		for (int i = 0; i < this.state_anm.Length; i++)
		{
			ParamState.State state = this.state_anm[i];
			if (state != null)
			{
				state.Delete();
			}
		}
	}

	/// <summary>
	/// Follows the same slot and stacking rules as DamageNum.Damage: the first free slot of 20
	/// takes the icon, and live icons within 2 units get 18 added to m_max_y.
	/// </summary>
	public void Param(int wait, ParamState.TYPE type, Vector3 pos, Vector2 ofs)
	{
		ParamState.State state = null;
		for (int i = 0; i < this.state_anm.Length; i++)
		{
			if (this.state_anm[i] == null)
			{
				if (state == null)
				{
					state = (this.state_anm[i] = new ParamState.State());
				}
			}
			else if ((this.state_anm[i].m_pos3d - pos).magnitude < 2f)
			{
				ParamState.State[] array = this.state_anm;
				int num = i;
				array[num].m_max_y = array[num].m_max_y + 18;
			}
		}
		if (state != null)
		{
			state.Set(wait, type, pos, ofs);
		}
	}

	internal void Update()
	{
		for (int i = 0; i < this.state_anm.Length; i++)
		{
			ParamState.State state = this.state_anm[i];
			if (state != null)
			{
				state.Update();
				if (state.isEnd)
				{
					this.state_anm[i].Delete();
					this.state_anm[i] = null;
				}
			}
		}
	}

	private const int MAX_DAMAGE_FIG = 3;

	private const float ANIM_WAIT_TIMER = 2f;

	private const int NUM_MARGIN_Y = 18;

	private ParamState.State[] state_anm = new ParamState.State[20];

	public enum TYPE
	{
		ATK_UP,
		ATK_DOWN,
		DEF_UP,
		DEF_DOWN,
		SPD_UP,
		SPD_DOWN,
		ALL_UP,
		SKIL_UP
	}

	private class State
	{
		public State()
		{
			this.bCountEnd = false;
			this.b_end = false;
			this.wait_cnt = 0;
			this.mNUM = null;
		}

		/// <summary>
		/// Uses the same timing as DamageNum.Num.Update: hidden for the wait, then 40 shown frames
		/// rising by 3 per frame up to m_max_y.
		/// </summary>
		public void Update()
		{
			if (this.wait_cnt > 0 && !this.b_end)
			{
				if ((this.wait_cnt -= 1) == 0)
				{
					this.bCountEnd = true;
				}
				return;
			}
			if (!this.bCountEnd)
			{
				return;
			}
			this.m_time_frame += 1f;
			this.m_now_y += 3;
			if (this.m_now_y > this.m_max_y)
			{
				this.m_now_y = this.m_max_y;
			}
			if (this.m_time_frame >= 40f)
			{
				this.b_end = true;
				this.bCountEnd = false;
				this.wait_cnt = 0;
			}
			this.Draw(true);
		}

		public bool isEnd
		{
			get
			{
				return this.wait_cnt == 0 && !this.bCountEnd;
			}
		}

		/// <summary>
		/// Instantiates a fresh copy of BattleMMS.m_ui_btl_param. If it has a "battle_parameter"
		/// child, (int)type goes to that child's SetUV; for example SPD_UP passes 4.
		/// </summary>
		public void Set(int wait, ParamState.TYPE type, Vector3 pos3d, Vector2 ofs)
		{
			if (this.mNUM != null)
			{
				this.mNUM.Delete();
			}
			this.mNUM = new GameObjectUI((GameObject)Object.Instantiate(BattleMMS.m_ui_btl_param));
			GameObject gameObject = this.mNUM.FindObject("battle_parameter");
			if (gameObject != null)
			{
				new GameObjectUI(gameObject).SetUV(0f, (int)type);
			}
			this.mNUM.trans.localScale = Vector3.one * 1f;
			this.mNUM.SetVisible(false, false);
			this.m_pos3d = pos3d;
			this.mOfs = ofs;
			this.m_time_frame = 0f;
			this.wait_cnt = wait;
			this.b_end = false;
			this.m_now_y = 0;
			this.m_max_y = 2;
			if (wait > 0)
			{
				this.bCountEnd = false;
			}
			else
			{
				this.bCountEnd = true;
				this.Draw(true);
			}
		}

		/// <summary>
		/// Unlike DamageNum, the position goes through WorldToScreenPoint and then ChangePosMode
		/// with C_TO_RU, and m_now_y is added to y once instead of being subtracted twice.
		/// </summary>
		public void Draw(bool flg)
		{
			if (this.mNUM.GetVisible())
			{
				this.mNUM.SetVisible(false, false);
			}
			if (!this.bCountEnd || this.b_end)
			{
				return;
			}
			Vector3 pos;
			if (flg)
			{
				pos = GL.m_camera.camera.WorldToScreenPoint(this.m_pos3d);
				pos = InputManager.ChangePosMode(new Vector2(pos.x, pos.y), InputManager.POS_MODE.C_TO_RU);
			}
			else
			{
				pos = this.m_pos3d;
			}
			pos.x += this.mOfs.x;
			pos.y += this.mOfs.y;
			pos.y += (float)this.m_now_y * 1f;
			this.mNUM.SetPos(pos);
			if (!this.mNUM.GetVisible())
			{
				this.mNUM.SetVisible(true, false);
			}
		}

		internal void Delete()
		{
			if (this.mNUM != null)
			{
				this.mNUM.Delete();
			}
		}

		private const float INIT_X_UP_SPEED = 1f;

		private float m_time_frame;

		public int m_now_y;

		public int m_max_y;

		public Vector3 m_pos3d;

		private Vector2 mOfs;

		private GameObjectUI mNUM;

		private bool bCountEnd;

		private bool b_end;

		private int wait_cnt;

		private int anim_no;
	}
}
