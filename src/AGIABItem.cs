/// <summary>
/// A coin pack on sale.
/// </summary>
public class AGIABItem
{
    public string product_id;
    public int amount;
}
