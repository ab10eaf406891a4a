/// <summary>
/// Reply of UserWork.Garage: what the garage shows.
/// </summary>
public class AGGarage
{
    public AGFriend[] friend;
    public AGFuel fuel;
    public AGTicket[] ticket;
    public AGPresent[] present;
    public AGInformation information;
    public AGLoginBonus[] login_bonus;
    public AGGuerrillaBonus[] guerrilla_bonus;
    public AGRentalReward rental_reward;
    public AGCHuntData[] challenge_hunt;
    public int navi_image_id;
}
