/// <summary>
/// Reply of CHunt.GetReward.
/// </summary>
public class AGCHuntReward
{
    public AGCHuntData[] hunt_data;
    public AGPresent[] present;
}
