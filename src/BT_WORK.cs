/*
 * Plain data types shared by the battle code. BATTLE_AREA_PARAM unpacks Unity vectors into two
 * player positions and two enemy areas. BT_STATUS_WORK remembers the last values sent to
 * BattleMMS, so its Set method forwards only the groups that changed. BT_ACT holds one actor's
 * movement and shot state together with its own status record. BT_WORK extends mm4 and gathers the
 * battle flags, counters, the message queue, 23 actor records and the camera table, all created in
 * its constructor.
 */
using UnityEngine;

public class BTL_TOUJOUANIM
{
	public byte mot1;

	public byte mot2;
}

public class BATTLE_AREA_ENEMY
{
	/// <summary>
	/// Reads the Vector4 in x, y, z, w order into pos_x, pos_z, area_x and area_z, so the vector's
	/// y becomes the z position; for example (1, 2, 3, 4) gives pos_x 1, pos_z 2, area_x 3 and
	/// area_z 4.
	/// </summary>
	public BATTLE_AREA_ENEMY(Vector4 area)
	{
		this.pos_x = area.x;
		this.pos_z = area.y;
		this.area_x = area.z;
		this.area_z = area.w;
	}

	public float pos_x;

	public float pos_z;

	public float area_x;

	public float area_z;
}

public class BATTLE_AREA_PARAM
{
	/// <summary>
	/// Slot 0 of both pc_area and ene_area comes from the first argument of each pair, and slot 1
	/// from the second.
	/// </summary>
	public BATTLE_AREA_PARAM(Vector3 area0, Vector3 area1, Vector4 ene_area0, Vector4 ene_area1, Vector3 param)
	{
		this.pc_area = new Vector3[2];
		this.pc_area[0] = area0;
		this.pc_area[1] = area1;
		this.ene_area = new BATTLE_AREA_ENEMY[2];
		this.ene_area[0] = new BATTLE_AREA_ENEMY(ene_area0);
		this.ene_area[1] = new BATTLE_AREA_ENEMY(ene_area1);
		this.bg_param = param;
	}

	public Vector3[] pc_area;

	public BATTLE_AREA_ENEMY[] ene_area;

	public Vector3 bg_param;
}

public class BT_STATUS_WORK
{
	/// <summary>
	/// Every field starts at -1 or NON, so the first Set call with real data treats each group as
	/// changed and pushes it to BattleMMS.
	/// </summary>
	public BT_STATUS_WORK()
	{
		this.tank_id = -1;
		this.tank_idx = -1;
		this.sp = -1;
		this.sp_max = -1;
		this.chara_id = -1;
		this.color_id = -1;
		this.chara_status = BattleMMS.BTL_STATUS.NON;
		this.tank_status = BattleMMS.BTL_STATUS.NON;
	}

	public BT_STATUS_WORK(int tank_id_set, int tank_idx_set, int sp_set, int sp_max_set, int chara_id_set, int color_id_set, BattleMMS.BTL_STATUS chara_status_set, BattleMMS.BTL_STATUS tank_status_set)
	{
		this.tank_id = tank_id_set;
		this.tank_idx = tank_idx_set;
		this.sp = sp_set;
		this.sp_max = sp_max_set;
		this.chara_id = chara_id_set;
		this.color_id = color_id_set;
		this.chara_status = chara_status_set;
		this.tank_status = tank_status_set;
	}

	/// <summary>
	/// Copies rhs into this record one group at a time and calls the matching BattleMMS setter only
	/// for groups that differ, so repeating a call with the same data triggers nothing. sp and
	/// sp_max are sent together, and so are tank_id and color_id; tank_idx is never compared or
	/// copied. Example: from the default state, rhs with sp 50 and sp_max 100 causes one
	/// SetSp(mmsch_num, 50, 100), and an identical second call causes none.
	/// </summary>
	public void Set(int mmsch_num, BT_STATUS_WORK rhs)
	{
		if (this.sp != rhs.sp || this.sp_max != rhs.sp_max)
		{
			this.sp = rhs.sp;
			this.sp_max = rhs.sp_max;
			BattleMMS.SetSp(mmsch_num, this.sp, this.sp_max);
		}
		if (this.chara_id != rhs.chara_id)
		{
			this.chara_id = rhs.chara_id;
			BattleMMS.SetChara(mmsch_num, this.chara_id);
		}
		if (this.tank_id != rhs.tank_id || this.color_id != rhs.color_id)
		{
			this.tank_id = rhs.tank_id;
			this.color_id = rhs.color_id;
			BattleMMS.SetTank(mmsch_num, this.tank_id, this.color_id);
		}
		if (this.chara_status != rhs.chara_status)
		{
			this.chara_status = rhs.chara_status;
			BattleMMS.SetCharaStatus(mmsch_num, this.chara_status);
		}
		if (this.tank_status != rhs.tank_status)
		{
			this.tank_status = rhs.tank_status;
			BattleMMS.SetTankStatus(mmsch_num, this.tank_status);
		}
	}

	public int tank_id;

	public int tank_idx;

	public int sp;

	public int sp_max;

	public int chara_id;

	public int color_id;

	public BattleMMS.BTL_STATUS chara_status;

	public BattleMMS.BTL_STATUS tank_status;
}

public class BT_ACT
{
	public BT_ACT()
	{
		this.chara = null;
		// Each actor gets its own status record in the default -1 state, so that actor's first
		// update reaches BattleMMS.
		this.stat_work = new BT_STATUS_WORK();
	}

	public SB_ATK atk;

	public SB_PARA para;

	public BattleChara chara;

	public Vector3 pos;

	public Vector3 pos2;

	public Vector3 rot_mv;

	public int start;

	public int end;

	public float move3_size;

	public float shot_rot;

	public int tank_rot_frame;

	public Vector3 shot_mv;

	public Vector3 draw_pos;

	public Vector3 keep_pos;

	public int no;

	public BT_STATUS_WORK stat_work;
}

public class BT_WORK : mm4
{
	public BT_WORK()
	{
		this.act_cam = false;
		this.cam_lot1 = 0;
		this.cam_lot2 = 0;
		this.msg = new BtlMessage();
		// The 23 actor records are all created here, so any index from 0 to 22 already holds an
		// object.
		this.act = new BT_ACT[23];
		for (int i = 0; i < this.act.Length; i++)
		{
			this.act[i] = new BT_ACT();
		}
		this.eff_smp2 = new int[32];
		this.eff_dbg = new BT_EFF[32];
		for (int j = 0; j < this.eff_dbg.Length; j++)
		{
			this.eff_dbg[j] = null;
		}
		this.eff_block_smp = 0;
		this.nigeru = 0;
		this.kigan = null;
		this.kigan_proc = 0;
		this.cam_tbl = new BT_CAM_TBL();
		this.CamShock = new int[4];
		this.CamShock2 = new int[4];
		this.cam_change_frame = 0;
		this.dmgPrint = new DamageNum();
		this.prmPrint = new ParamState();
	}

	public static readonly float YUWAKU_MOVE = 5f;

	/// <summary>
	/// Thirty entries, indices 0 to 29. Indices 0 to 5 give 0, the values rise to 1 at index 16,
	/// and later indices stay at 1; for example index 10 reads 0.5. An index outside 0 to 29 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static readonly float[] scl_tbl = new float[]
	{
		0f, 0f, 0f, 0f, 0f, 0f, 0.1f, 0.2f, 0.3f, 0.4f,
		0.5f, 0.55f, 0.65f, 0.75f, 0.8f, 0.9f, 1f, 1f, 1f, 1f,
		1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f
	};

	public BattleDebug debug;

	public bool battle;

	public bool cut_in;

	public bool boss_die;

	public bool turn;

	public bool viewer;

	public bool battle_Init;

	public bool main;

	public bool back_enemy;

	public bool senjyo_cam;

	public bool senjyo_cam2;

	public bool senjyo_cam2_sw;

	public bool full_cam;

	public bool act_cam;

	public bool mons_only_cam;

	public bool lock_cam;

	public int menu_cnt;

	public int turn_cnt;

	public int update_frame;

	public int cam_change_frame;

	public int shot_ticket;

	public int shot_ticket_max;

	public int idel_cnt;

	public int cam_mode;

	public int bt_mode;

	public int msg_mode;

	public int cam_print;

	public int cam_ori;

	public int cam_lot1;

	public int cam_lot2;

	public int eff_root_cnt;

	public bool AssignTest;

	public int idelCheckCnt;

	public int Btl_Act_Syori_idx;

	public int Btl_Act_Syori_idx2;

	public BtlMessage msg;

	public BT_ACT[] act;

	public int eff_smp;

	public int[] eff_smp2;

	public BT_EFF[] eff_dbg;

	public int eff_block_smp;

	public int nigeru;

	public BT_ACT kigan;

	public int kigan_proc;

	public Vector3 kigan_mv;

	public Vector3 kigan_rot;

	public BT_CAM_TBL cam_tbl;

	public Vector3 CamInitPos;

	public int cam_push_id;

	public int debug_act_cam_sw;

	public int debug_act_cam_no;

	public int[] CamShock;

	public int[] CamShock2;

	public BT_EFF gaigeki;

	public DamageNum dmgPrint;

	public ParamState prmPrint;

	public bool _sys_msgU;
}

public class MONS_ENT_RET
{
	/// <summary>
	/// Sets all six fields to the same value.
	/// </summary>
	public MONS_ENT_RET(float init_fill)
	{
		this.xm = init_fill;
		this.xp = init_fill;
		this.zm = init_fill;
		this.zp = init_fill;
		this.ym = init_fill;
		this.yp = init_fill;
	}

	/// <summary>
	/// Builds a new object holding copies of all six fields of rhs.
	/// </summary>
	public MONS_ENT_RET(MONS_ENT_RET rhs)
	{
		this.xm = rhs.xm;
		this.xp = rhs.xp;
		this.zm = rhs.zm;
		this.zp = rhs.zp;
		this.ym = rhs.ym;
		this.yp = rhs.yp;
	}

	public float xm;

	public float xp;

	public float zm;

	public float zp;

	public float ym;

	public float yp;
}

public class BANM_CAM_DATA
{
	/// <summary>
	/// The banm and chara_no arrays already exist here because field initializers run first. Input
	/// arrays shorter than 8 leave the remaining entries at 0, and longer ones throw
	/// IndexOutOfRangeException. cam_set is handed to set on this object's own CameraSetting
	/// instead of being assigned.
	/// </summary>
	public BANM_CAM_DATA(bool world_set, bool rot_enable_set, ushort[] banm_set, ushort[] chara_no_set, ushort mode_set, ushort opt_set, ushort opt2_set, Vector3 ori_pos_set, float ori_rot_set, CameraSetting cam_set)
	{
		this.world = world_set;
		this.rot_enable = rot_enable_set;
		for (int i = 0; i < banm_set.Length; i++)
		{
			this.banm[i] = banm_set[i];
		}
		for (int j = 0; j < chara_no_set.Length; j++)
		{
			this.chara_no[j] = chara_no_set[j];
		}
		this.mode = mode_set;
		this.opt = opt_set;
		this.opt2 = opt2_set;
		this.ori_pos = ori_pos_set;
		this.ori_rot = ori_rot_set;
		this.cam.set(cam_set);
	}

	public bool world;

	public bool rot_enable;

	public ushort mode;

	public ushort opt;

	public ushort opt2;

	public Vector3 ori_pos;

	public float ori_rot;

	public ushort[] banm = new ushort[8];

	public ushort[] chara_no = new ushort[8];

	public CameraSetting cam = new CameraSetting();
}
