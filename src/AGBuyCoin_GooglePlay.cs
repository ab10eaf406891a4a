/// <summary>
/// A Google Play purchase sent for the server to verify.
/// </summary>
public class AGBuyCoin_GooglePlay
{
    public string json_data;
    public string signature;
}
