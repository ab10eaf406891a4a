/// <summary>
/// A part and the colour to paint it.
/// </summary>
public class AGPaintShopParam
{
    public int item_serial;
    public byte color;
}
