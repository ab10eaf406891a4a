/// <summary>
/// A friend, a friend request or a player who lends a tank.
/// </summary>
public class AGFriend
{
    public class AG_FRIEND_STATUS
    {
        public const int REQUEST = 3;
    }

    public int user_id;
    public int status;
    public int is_new;
    public AGGloryHistory glory_history;
    public AGAnotherRental another_rental;
}
