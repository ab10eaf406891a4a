/// <summary>
/// A part (or character) the player holds.
/// </summary>
public class AGParts
{
    public int user_item_serial;
    public int possess_flag;
    /// <summary>
    /// Unsigned, unlike the int user_item_serial above, so copying a value between the two fields
    /// needs a cast.
    /// </summary>
    public uint parent_item_serial;
    public ushort item_no;
    /// <summary>
    /// item_kaizo_lv and item_super are bytes and hold 0 to 255, while item_lv below is a ushort
    /// that reaches 65535.
    /// </summary>
    public byte item_kaizo_lv;
    public byte item_super;
    public ushort item_lv;
    public uint item_exp;
    public ushort item_para_1_0;
    public ushort item_para_1_1;
    public ushort item_para_1_2;
    public ushort item_para_1_3;
    public ushort item_para_1_4;
    public ushort item_para_2_0;
    public ushort item_para_2_1;
    public ushort item_para_2_2;
    public byte item_para_3_0;
    public byte item_para_3_1;
    public byte item_para_3_2;
}
