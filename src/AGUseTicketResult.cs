/// <summary>
/// Reply of UseTicket.
/// </summary>
public class AGUseTicketResult
{
    public AGItem[] item_list;
    public AGTicket[] ticket;
}
