/// <summary>
/// Reply of Rental.Decide.
/// </summary>
public class AGRentalDecideResult
{
    public AGUserAdministration user_admin;
    public AGRentalInfo info;
}
