/*
 * Plain data records for game tables (per-job attribute pairs, monster actions, terrain tiles and
 * placements, battle animation, camera, message, interception and kira rows), almost all bare
 * fields with no behaviour. Only two types compute anything: SM_JOB_WRAPPER asks
 * DATA.GetTaiShuzoku afresh on every read, and MD_TILE unpacks one flat argument list into six
 * parallel 16-slot arrays.
 */
using System;

public class SM_JOB_WRAPPER
{
    /// <summary>
    /// The indexer allocates a new Elem on every access and caches nothing, so each later read of
    /// Value queries DATA again.
    /// </summary>
    public Elem this[int job] { get { return new Elem(job); } }

    public class Elem
    {
        public byte[][] Value
        {
            get
            {
                // Each get builds a new 5x2 jagged array: the row is the type 0..4, and the column
                // 0 or 1 is passed as the last argument to GetTaiShuzoku. Callers may change the
                // returned arrays without affecting any stored state.
                byte[][] ret = new byte[5][];

                for (int type = 0; type < 5; ++type)
                {
                    ret[type] = new byte[2];
                    ret[type][0] = DATA.GetTaiShuzoku(type, m_job, 0);
                    ret[type][1] = DATA.GetTaiShuzoku(type, m_job, 1);
                }

                return ret; 
            }
        }

        public Elem(int job) { m_job = job; }

        private int m_job;
    }
}

/// <summary>
/// 魔物の行動データ
/// </summary>
public class SM_KODO
{
	public ushort kodo_no;		//行動番号
	public byte tamakazu;		//個数
	public byte chino_no;		//使用する知能データ
	public ushort act;

	public SM_KODO(){kodo_no=0;tamakazu=0;chino_no=0;act=0;}
};


/// <summary>
/// 地形情報タイル1個単位
/// </summary>
internal class MD_TILE
{
    public byte[] zokusei		= new byte[16];	 //属性
    public byte[] in_ritu		= new byte[16];	 //出現率
    public byte[] in_suS		= new byte[16];	 //出現数 up
    public byte[] in_suE		= new byte[16];	 //出現数 down
    public byte[] fukusu_ritu	= new byte[16];	 //複数率
    public ushort[] in_grp		= new ushort[16];	 //グループ

    /// <summary>
    /// Exactly 96 values are required, read as six consecutive blocks of 16: zokusei, in_ritu,
    /// in_suS, in_suE, fukusu_ritu, then in_grp. Any other length throws ArgumentException before a
    /// field is written. Casts truncate, so 300 in a byte slot becomes 44, while in_grp keeps
    /// values up to 65535.
    /// </summary>
    public MD_TILE(params int[] _in){if(_in.Length != 96)throw new ArgumentException();int i=0;for(int ita=0;ita<16;++ita){zokusei[ita]=(byte)_in[i++];}for(int ita=0;ita<16;++ita){in_ritu[ita]=(byte)_in[i++];}for(int ita=0;ita<16;++ita){in_suS[ita]=(byte)_in[i++];}for(int ita=0;ita<16;++ita){in_suE[ita]=(byte)_in[i++];}for(int ita=0;ita<16;++ita){fukusu_ritu[ita]=(byte)_in[i++];}for(int ita=0;ita<16;++ita){in_grp[ita]=(ushort)_in[i++];}}
}

/// <summary>
/// 地形情報 配置
/// </summary>
public class MD_HAITI
{
    public short x;
    public short y;


    public MD_HAITI() { }
    /// <summary>
    /// A call with no arguments binds to the parameterless constructor above, because C# prefers
    /// the overload that needs no defaults; either way x and y start at 0.
    /// </summary>
    public MD_HAITI(short _x = 0, short _y = 0) { x = _x; y = _y; }
}

/// <summary>
/// 地形情報 配置インデックス
/// </summary>
public class MD_HAITI_IDX
{
    public ushort offset;
    public ushort count;


    public MD_HAITI_IDX() { }
    public MD_HAITI_IDX(ushort _offset = 0, ushort _count = 0) { offset = _offset; count = _count; }
}

public class SBTLANIME
{
    /// <summary>
    /// The values run from 0 to 11 in four-step groups: a base entry, its _MSHOT and _MHIT entries,
    /// then an R entry, repeated for the plain, F and S sets.
    /// </summary>
    public const sbyte SBTLANIME_NORMAL	= 0;
    public const sbyte SBTLANIME_MSHOT	= 1;
    public const sbyte SBTLANIME_MHIT	= 2;
    public const sbyte SBTLANIME_R1		= 3;
    public const sbyte SBTLANIME_F		= 4;
    public const sbyte SBTLANIME_F_MSHOT= 5;
    public const sbyte SBTLANIME_F_MHIT	= 6;
    public const sbyte SBTLANIME_R2		= 7;
    public const sbyte SBTLANIME_S		= 8;
    public const sbyte SBTLANIME_S_MSHOT= 9;
    public const sbyte SBTLANIME_S_MHIT	= 10;
    public const sbyte SBTLANIME_R3		= 11;
    
    public ushort /*Number*/	tm;
    public byte	/*Number*/	mz;
    public byte	/*Number*/	ht;
    public byte	/*Number*/	tt;
    public byte	/*Number*/	type;
    public byte	/*Number*/	pcm;
    public byte /*Number*/  proc;
    public byte /*Number*/  cam;
    public byte	/*Number*/	_pad;
};



public class SCAMERA_DATA
{
    public class DATA
    {
        public byte type;
        public byte rate;
    }
    /// <summary>
    /// Seven slots are allocated, but every element starts null until something assigns a DATA
    /// object into it.
    /// </summary>
    public DATA[] data = new DATA[7];
};

public class SBTL_MSG_DATA
{
    public string message;
};

public class SF_BTFLD
{
    public byte id;
    public byte range;
    public byte syori;
    public byte camera;
};

public class SB_GEIGEKI
{
    public ushort type;		//迎撃タイプ
    public ConstValuePaser<ushort> zokusei;		//属性
    public ushort anime;		//アニメ
    public byte tamakazu;	//個数
    public byte act;
    public ConstValuePaser<byte> hani;		//攻撃範囲
    /// <summary>
    /// The fourteen entries start at zero until filled.
    /// </summary>
    public ushort[] kakuritu=new ushort[14];		//確率
};

public class SB_KIRA
{
    public ushort kakuritu;		//確率
    public ushort hp;
    public ushort atk;
    public ushort dmg_hosei;		//ダメージ補正
    public ushort zokusei;		//属性
    public ushort gold;		//GOLD
    public ushort exp;		//EXP
    public ushort drop;		//落とし物
};
