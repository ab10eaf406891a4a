/// <summary>
/// Reply of GetQuestCheckParam: the state of a player whose quest is checked.
/// </summary>
public class AGQuestCheckParam
{
    public string user_name;
    public int user_icon;
    /// <summary>
    /// invite_code and request_data are strings and start as null until they are assigned.
    /// </summary>
    public string invite_code;
    public int user_level;
    public int map_id;
    public int team_id;
    public string request_data;
    /// <summary>
    /// The nested records and the arrays that follow are reference fields, so each one stays null
    /// until something assigns it.
    /// </summary>
    public AGUserAdministration user_admin;
    public AGParts[] parts_list;
    public AGSetFrame[] set_frame;
    public AGTeam[] team;
    public AGItem[] item_list;
    public AGCard[] user_card;
    public AGTicket[] ticket;
    public AGInformation information;
    public AGRentalReward rental_reward;
    public AGRentalInfo rental_info;
    public AGAnotherRental register_info;
    public int[] item_zukan;
    public int app_version;
    public int gender_item_id;
    public AGMapStart map_start;
}
