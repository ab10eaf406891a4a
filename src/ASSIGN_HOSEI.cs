/// <summary>
/// Holds a single unsigned 16-bit value in one public field.
/// </summary>
public class ASSIGN_HOSEI {
	public ushort val;
}
