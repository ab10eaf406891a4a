/// <summary>
/// Four public 16-bit fields, one public byte and one private byte.
/// </summary>
public class ST_KAIZOU_DATA
{
	public ushort anatype;
	public ushort kaizo_hi;
	public ushort up_ton;
	public ushort model;
	public byte ana;
	private byte 接続数;
}
