/// <summary>
/// Groups eight private fixed-width numeric fields into one record; the class itself declares no
/// constructor or methods.
/// </summary>
internal class MD_WANTED
{
	private uint 最少施設;

	private ushort 冒険レベル;

	private ushort 賞金額;

	private ushort 写真;

	private byte 行動範囲;

	private byte 地名;

	private sbyte 施設名A;

	private sbyte 施設名B;
}
/// <summary>
/// A smaller record holding two private 16-bit unsigned fields.
/// </summary>
internal class MD_WANTED_SUGO
{
	private ushort 写真;
	private ushort 地名;

}
internal class PAINT_COLOR_DATA_IDX
{
	private byte 一定数;

	private byte 八系統;

}
internal class PAINT_COLOR_DATA
{
	private sbyte colorOffset;

	private byte colorType;

	private ushort colorId;

	private short colorValue;

}
