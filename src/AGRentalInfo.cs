using System;

/// <summary>
/// The tank the player borrows and its owner.
/// </summary>
public class AGRentalInfo
{
    public AGFriend friend;
    public DateTime expire;
}
