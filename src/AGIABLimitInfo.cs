/// <summary>
/// The player's birth year and monthly payment limit.
/// </summary>
public class AGIABLimitInfo
{
    public int birthday_year;
    public int payment_limit;
    public int payment_now;
}
