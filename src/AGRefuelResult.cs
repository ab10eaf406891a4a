/// <summary>
/// Reply of Shop.Refuel.
/// </summary>
public class AGRefuelResult
{
    public AGFuel fuel;
    public AGUserAdministration user_admin;
}
