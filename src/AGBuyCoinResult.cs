/// <summary>
/// Reply of BuyCoin_GooglePlay.
/// </summary>
public class AGBuyCoinResult
{
    public int platinum_coin;
}
