/// <summary>
/// Holds one battle participant's mutable parameters as plain public fields with no behaviour. Many
/// fields share names with _SM_DATA, such as pic1, pic2, syubi_type, syuzoku, hp_max, kougeki,
/// meicyu, kaihi, subayasa, exp, gold, zokusei, kodo and sibou, often with different widths: meicyu
/// and kaihi are ushort here against byte there, and exp and gold are ushort here against uint
/// there. The arrays have fixed lengths set at construction: up_hosei 4, up_ritu and up_turn 3,
/// zokusei 8, kodo and kodo_jyotai 6, and sibou 3.
/// </summary>
public class _SB_PARA
{
    public _SB_PARA()
    {
    }

    //---------------------------------------------------------
    public byte id;
    public short no;
    public sbyte syubetu_id;
    public sbyte syubetu_grp;
    public byte seizon;
    public byte kyori;
    public uint jyotai;
    public byte noriori;
    public sbyte tank_i;
    public byte type;
    public byte grp;
    public byte job;
    public byte turn;
    public byte syubi_turn;
    public byte[] up_hosei = new byte[4];
    /// <summary>
    /// up_ritu and up_turn both have three entries and share an index.
    /// </summary>
    public ushort[] up_ritu = new ushort[3];
    public sbyte[] up_turn = new sbyte[3];
    public ushort guard_time;
    public ushort geigeki_act;
    public ushort geigeki_anime;
    public ushort flg1;
    public byte flg2;
    public byte flg3;
    public sbyte dmg_f;
    public byte miss_ritu;
    public byte mikawasi_hosei;
    public byte kaisin1;
    public byte kaisin2;
    public sbyte act;
    public sbyte next_act;
    public byte act_zokusei;
    public short sub_act1;
    public ushort sub_act2;
    public byte sub_act3;
    public byte act_cnt;
    public ushort atk_no;
    public byte atk_hani;
    public byte atk_cnt;
    public ushort atk_data0;
    public ushort baria;
    public byte dmg_ritu;
    public byte trg_id;
    public byte trg_hani;
    public sbyte next_trg;
    public sbyte kabau_i;
    public ushort pic1;
    public byte pic2;
    public byte syubi_type;
    public byte syuzoku;
    public byte sini_cnt;
    public ushort lv;
    public uint hp;
    public uint hp_max;
    public ushort kougeki;
    public ushort syubi;

    public ushort meicyu;

    //模倣使用時の命中力保持用
    public ushort meicyu2;

    public ushort kaihi;
    public byte part_hakai;
    public ushort subayasa;
    public byte ido;
    public ushort exp;
    public ushort gold;
    public byte kira;
    public sbyte chinou;
    public byte kodo_ptn;
    public byte renzoku;
    public byte fukusuu;
    public byte kyodaika;
    public byte syucyu;
    public byte kaifuku;
    public byte syuuri;
    public byte bunretu;
    public byte geigeki;
    public byte komochi;
    public byte oyamochi;
    public ushort teisu_dmg_hosei;
    public byte geigeki_cnt;
    public byte drop_hosei;
    public byte syori_no;

    /// <summary>
    /// Eight entries, the same length as _SM_DATA.zokusei.
    /// </summary>
    public short[] zokusei = new short[8];

    public SM_KODO[] kodo = new SM_KODO[6];
    /// <summary>
    /// Six entries, one for the kodo slot at the same index.
    /// </summary>
    public byte[] kodo_jyotai = new byte[6];
    public ushort[] sibou = new ushort[3];
}
