/// <summary>
/// Record of public 16-bit and byte fields plus one private byte.
/// </summary>
public class ST_ANA_DATA
{
    public ushort kotei;
    public ushort vup;
    public byte ichi;
    public byte type;
    public byte kaizo_lv;
    private byte 接続数;
}
