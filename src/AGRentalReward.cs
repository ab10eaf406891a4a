/// <summary>
/// What lending a tank earned.
/// </summary>
public class AGRentalReward
{
    public int gold;
}
