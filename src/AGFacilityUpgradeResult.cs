/// <summary>
/// Reply of FacilityUpgrade and FacilityUpgradePCoin.
/// </summary>
public class AGFacilityUpgradeResult
{
    public AGUserAdministration user_admin;
    public AGFuel fuel;
}
