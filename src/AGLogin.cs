/// <summary>
/// Reply of Login, SetName, SetIcon and SetGender: the player's whole state.
/// </summary>
public class AGLogin
{
    public string session_id;
    public string user_name;
    public int user_icon;
    public int tutorial_point;
    public string invite_code;
    public AGUserAdministration user_admin;
    public AGParts[] parts_list;
    /// <summary>
    /// One AGSetFrame per tank, each holding the serials of the parts set on it.
    /// </summary>
    public AGSetFrame[] set_frame;
    public AGTeam[] team;
    public AGItem[] item_list;
    public AGCard[] user_card;
    /// <summary>
    /// The tank this player borrows, with its owner and the time the loan expires.
    /// </summary>
    public AGRentalInfo rental_info;
    /// <summary>
    /// The same type as AGFriend.another_rental: the tank this player lends out, with its parts and
    /// gold.
    /// </summary>
    public AGAnotherRental register_info;
    public int[] item_zukan;
    public int[] monster_zukan;
    public int[] monster_count;
    public int app_version;
    public int gender_item_id;
    public int unlock_flag;
}
