/// <summary>
/// Holds two unsigned 16-bit fields, id and e, with no behavior.
/// </summary>
public class ITEM_MODEL {
	public ushort id;
	public ushort e;
}
