/*
 * Holds two plain data records with public fields. SB_PARA's constructor calls clr, which zeroes
 * every scalar it touches, sets both vectors to the zero vector and gives each array field a
 * freshly allocated fixed-length array. SB_ATK has no constructor logic, and its set method copies
 * another instance field by field. Neither class checks ranges or keeps invariants between fields,
 * so callers read and write these fields directly and must respect the array lengths that clr
 * chooses.
 */
using UnityEngine;

//================================================================================
//
//        SB_PARA 系キャラクタデータ
//
//================================================================================

public class SB_PARA
{
	public    byte   id;
	public    int    no;
	public    sbyte  syubetu_id;
	public    sbyte  syubetu_grp;
	public    byte   seizon;
	public    byte   kyori;
	public    uint   jyotai;
	public    byte   noriori;
	public    sbyte  tank_i;
	public    byte   type;
	public    byte   grp;
	public    byte   job;
	public    byte   turn;
	public    byte   syubi_turn;
	public    ushort guard_time;
	public    ushort geigeki_act;
	public    ushort geigeki_anime;
	public    ushort flg1;
	public    byte   flg2;
	public    byte   flg3;
	public    sbyte  dmg_f;
	public    sbyte  dmg_i;
	public    byte   miss_ritu;
	public    byte   enmaku_hosei1;
	public    byte   enmaku_hosei2;
	public    byte   geigeki_down;
	public    byte   mikawasi_hosei;
	public    byte   kaisin0;
	public    byte   kaisin1;
	public    byte   kaisin2;
	public    byte   kaisin3;
	/// <summary>
	/// up_hosei, up_ritu and up_turn have different lengths after clr: 4, 5 and 3 elements. Index 3
	/// is valid for up_hosei but throws IndexOutOfRangeException on up_turn.
	/// </summary>
	public    byte[] up_hosei;
	public    ushort[] up_ritu;
	public    sbyte[] up_turn;
	public    sbyte  act;
	public    sbyte  next_act;
	public    byte   act_zokusei;
	public    short  sub_act1;
	public    ushort sub_act2;
	public    ushort sub_act3;
	public    byte   act_cnt;
	public    ushort atk_no;
	public    byte   atk_hani;
	public    byte   atk_cnt;
	public    byte   atk_speed;
	public    ushort atk_data0;
	public    ushort item_id;
	public    byte   noriori_f;
	public    byte   voice;
	public    byte   pid;
	public    ushort baria;
	public    byte   dmg_ritu;
	public    byte   trg_id;
	public    byte   trg_hani;
	public    sbyte  next_trg;
	public    sbyte  kabau_i;
	public    ushort pic1;
	public    byte   pic2;
	public    byte   syubi_type;
	public    byte   syuzoku;
	public    byte   sini_cnt;
	public    ushort lv;
	public    uint   hp;
	public    uint   hp_max;
	public    uint   hp2;
	public    uint   hp_max2;
	public    ushort kougeki;
	public    ushort syubi;
	public    ushort meicyu;
	public    ushort meicyu2;
	public    ushort kaihi;
	public    sbyte  part_hakai;
	public    ushort subayasa;
	public    byte   ido;
	public    uint   exp;
	public    uint   gold;
	public    byte   kira;
	/// <summary>
	/// zokusei is a short array of 9 entries here, while SB_ATK declares a single byte field with
	/// the same name, so values moved between the two need an element index and a conversion.
	/// </summary>
	public    short[] zokusei;
	public    sbyte  chinou;
	public    byte   kodo_ptn;
	/// <summary>
	/// After clr, each of the 7 slots holds its own SM_KODO instance, so code can use kodo[i]
	/// without a null check for i from 0 to 6.
	/// </summary>
	public    SM_KODO[] kodo;
	public    byte[] kodo_jyotai;
	public    byte   renzoku;
	public    byte   fukusuu;
	public    byte   kyodaika;
	public    byte   syucyu;
	public    byte   kaifuku;
	public    byte   syuuri;
	public    byte   bunretu;
	public    ushort[] sibou;
	public    byte   geigeki;
	public    byte   komochi;
	public    byte   oyamochi;
	public    ushort  teisu_dmg_hosei;
	public    byte   geigeki_cnt;
	public    byte   drop_hosei;
	public    byte   syori_no;
	public    byte   task_no;
	public    sbyte  btcnt;
	public    sbyte  kodo_cnt;
	public    sbyte  sk_cnt;
	public    ushort cutin;
	public    ushort[] skill_id;
	public    byte[] skill_lv;
	public    byte   lv_d;
	public    byte   hatudo_off;
    public    byte   drop_cnt;
    public    byte   cutinDBG;

	public    float  size;
	public    float  scl;
	public    byte   proc;
	public    sbyte  act_smp;
	public    byte   act_max;
	public    byte   act_sub;
	public    byte   act_no;
	public    byte   body_ready;
	public    byte   anim_ready;
	public    sbyte  hp_disp;
	public    byte   die_frame;
	public    byte   move_frame;
	public    byte   move_frame_end;
	public    byte   move_start_wait;
	public    byte   move_end_wait;
	public    byte   kabe_max;
	public    byte   vib_time;

	public    sbyte _tank_i;
	public    byte  scale_cnt;
	public    byte  scale_st;
	public    byte  stay_no;
	public    byte  ent_zokusei;

	public    byte  act_run_c;

	public    byte  flash;
	public    byte  nigeru_mot;
	public    byte  over_kill_time;
	public    byte   _oyamochi;
	public    byte   atk_tsk;
	public    byte   atk_tsk_g;

	public    int    ori_no;

	public    byte   shot_proc;
	public    Vector3 shot_mv;

	public    uint   flag;
	public    uint   flag2;
	public    float  def_rot;

	public    Vector3 pos_tmp;

	/// <summary>
	/// Delegating to clr makes a new instance and a cleared instance start from the same state.
	/// </summary>
	public SB_PARA()
	{
		clr();
	}

	/// <summary>
	/// Array fields are replaced with new arrays, not cleared in place. A caller that kept a
	/// reference to the old up_hosei still sees the old four bytes, and that array is no longer
	/// attached to this object. Each call also allocates every array again, including the 7 SM_KODO
	/// objects.
	/// </summary>
	public void clr()
	{
		id     = 0;
		no     = 0;
		syubetu_id = 0;
		syubetu_grp = 0;
		seizon = 0;
		kyori  = 0;
		jyotai = 0;
		noriori= 0;
		tank_i = 0;
		type   = 0;
		grp    = 0;
		job    = 0;
		turn   = 0;
		syubi_turn = 0;
		guard_time = 0;
		geigeki_act= 0;
		geigeki_anime = 0;
		flg1   = 0;
		flg2   = 0;
		flg3   = 0;
		dmg_f  = 0;
		dmg_i  = 0;
		miss_ritu = 0;
		enmaku_hosei1 = 0;
		enmaku_hosei2 = 0;
		geigeki_down  = 0;
		mikawasi_hosei= 0;
		kaisin0 = 0;
		kaisin1 = 0;
		kaisin2 = 0;
		kaisin3 = 0;
		// Replacing these arrays also discards any arrays assigned from outside, so lengths always
		// return to 4, 5 and 3 after a clear.
		up_hosei = new byte  [4];
		up_ritu  = new ushort[5];
		up_turn  = new sbyte [3];
		act    = 0;
		next_act =0;
		act_zokusei = 0;
		sub_act1 = 0;
		sub_act2 = 0;
		sub_act3 = 0;
		act_cnt  = 0;
		atk_no   = 0;
		atk_hani = 0;
		atk_cnt  = 0;
		atk_speed= 0;
		atk_data0= 0;
		item_id  = 0;
		noriori_f= 0;
		voice    = 0;
		pid      = 0;
		baria    = 0;
		dmg_ritu = 0;
		trg_id   = 0;
		trg_hani = 0;
		next_trg = 0;
		kabau_i  = 0;
		pic1     = 0;
		pic2     = 0;
		syubi_type = 0;
		syuzoku    = 0;
		sini_cnt   = 0;
		lv         = 0;
		hp         = 0;
		hp_max     = 0;
		hp2        = 0;
		hp_max2    = 0;
		kougeki    = 0;
		syubi      = 0;
		meicyu     = 0;
		meicyu2    = 0;
		kaihi      = 0;
		part_hakai = 0;
		subayasa   = 0;
		ido        = 0;
		exp        = 0;
		gold       = 0;
		kira       = 0;
		zokusei    = new short[9];
		chinou     = 0;
		kodo_ptn   = 0;
		// The loop fills every slot because new SM_KODO[7] alone would leave seven null
		// references.
		kodo       = new SM_KODO[7];
		for (int i = 0, imax = kodo.Length; i < imax; i++)
		{
			kodo[i] = new SM_KODO();
		}
		// kodo_jyotai has 6 entries while kodo has 7, so the same index is not valid for both at
		// index 6.
		kodo_jyotai = new byte[6];
		renzoku     = 0;
		fukusuu     = 0;
		kyodaika    = 0;
		syucyu      = 0;
		kaifuku     = 0;
		syuuri      = 0;
		bunretu     = 0;
		sibou       = new ushort[3];
		geigeki     = 0;
		komochi     = 0;
		oyamochi    = 0;
		teisu_dmg_hosei=0;
		geigeki_cnt = 0;
		drop_hosei= 0;
		syori_no  = 0;
		task_no   = 0;
		btcnt     = 0;
		kodo_cnt  = 0;
		sk_cnt    = 0;
		cutin     = 0;
		// skill_id and skill_lv are created with the same length of 8, so one index from 0 to 7 is
		// in range for both.
		skill_id  = new ushort[8];
		skill_lv  = new byte  [8];
		lv_d      = 0;
		hatudo_off= 0;
		drop_cnt  = 0;

		size = 0;
		scl  = 0;
		proc = 0;
		act_smp = 0;
		act_max = 0;
		act_sub = 0;
		act_no  = 0;
		body_ready = 0;
		anim_ready = 0;
		hp_disp = 0;
		die_frame = 0;
		move_frame= 0;
		move_frame_end = 0;
		move_start_wait= 0;
		move_end_wait  = 0;
		kabe_max       = 0;
		vib_time       = 0;

		_tank_i      = 0;
		scale_cnt    = 0;
		scale_st     = 0;
		stay_no      = 0;
		ent_zokusei  = 0;

		act_run_c    = 0;

		shot_proc    = 0;
		// shot_mv and pos_tmp are both reset to the zero vector, the first by constructing it and
		// the second from Vector3.zero.
		shot_mv      = new Vector3(0,0,0);

		flash        = 0;
		nigeru_mot   = 0;
		over_kill_time=0;
		_oyamochi    = 0;
		atk_tsk      = 0;
		atk_tsk_g    = 0;

		ori_no = 0;

		flag  = 0;
		flag2 = 0;
		def_rot = 0;
		pos_tmp = Vector3.zero;
	}

	/// <summary>
	/// Returns a compile-time constant, so this always yields false, and any caller branch guarded
	/// by it never runs unless the constant is changed.
	/// </summary>
	public bool IsDebugMuteki()
	{
		const  bool ebmsw = false;

		return (ebmsw);
	}
}


//================================================================================
//
//        SB_ATK 系攻撃データ
//
//================================================================================

public class SB_ATK
{
	/// <summary>
	/// sub_act1 is ushort here but short in SB_PARA, so moving it between the two needs an explicit
	/// cast, and values above 32767 change sign.
	/// </summary>
	public      byte   act_zokusei;
	public      ushort sub_act1;
	public      ushort sub_act2;
	public      byte   id;
	public      byte   trg;
	public      EMC_HANI hani;
	public      byte   rhani;
	public      byte   cnt;
	public      byte   speed;
	public      byte   noriori_f;
	public      ushort atk_no;
	public      byte   tama_type;
	public      byte   voice;
	public      byte   pid;
	public      byte   zokusei;
	public      int    data1;
	public      short  data2;
	public      short  data3;
	public      int    data4;
	public      short  data5;
	public      short  data6;
	public      ushort atk_data0;
	public      ushort item_id;
	public      ushort cutin;
	public      byte   lv_d;
	public      ushort flag;
	public      ushort  atk_group;
	public      ushort  atk_group_sub;
	public      byte   kodo;
	public      byte   rush;
	public      byte   kyori;
	public      byte   kaisin;

	/// <summary>
	/// Copies all 32 declared fields by plain assignment, so this instance then matches tmp field
	/// for field. Every field other than hani is an integral number, so later changes to tmp do not
	/// reach this copy. A null tmp throws NullReferenceException on the first read, and fields
	/// already assigned at that point are not restored.
	/// </summary>
	public void set(SB_ATK tmp)
	{
		act_zokusei = tmp.act_zokusei;
		sub_act1    = tmp.sub_act1;
		sub_act2    = tmp.sub_act2;
		id          = tmp.id;
		trg         = tmp.trg;
		hani        = tmp.hani;
		rhani       = tmp.rhani;
		cnt         = tmp.cnt;
		speed       = tmp.speed;
		noriori_f   = tmp.noriori_f;
		atk_no      = tmp.atk_no;
		tama_type   = tmp.tama_type;
		voice       = tmp.voice;
		pid         = tmp.pid;
		zokusei     = tmp.zokusei;
		data1       = tmp.data1;
		data2       = tmp.data2;
		data3       = tmp.data3;
		data4       = tmp.data4;
		data5       = tmp.data5;
		data6       = tmp.data6;
		atk_data0   = tmp.atk_data0;
		item_id     = tmp.item_id;
		cutin       = tmp.cutin;
		lv_d        = tmp.lv_d;
		flag        = tmp.flag;
		atk_group   = tmp.atk_group;
		atk_group_sub=tmp.atk_group_sub;
		kodo        = tmp.kodo;
		rush        = tmp.rush;
		kyori       = tmp.kyori;
		kaisin      = tmp.kaisin;
	}
}
