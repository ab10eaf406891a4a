/// <summary>
/// The player's money, materials and facility levels.
/// </summary>
public class AGUserAdministration
{
    /// <summary>
    /// exp is unsigned, while every other amount in this record is a signed int.
    /// </summary>
    public uint exp;
    public int gold;
    /// <summary>
    /// platinum_coin_free and platinum_coin are kept as two separate counts rather than as one
    /// total.
    /// </summary>
    public int platinum_coin_free;
    public int platinum_coin;
    public int old_iron;
    public int high_tech_scrap;
    public int lumber;
    public int garage;
    public int warehouse;
    public int fuel_plant;
    public int lovemachine;
    public int development_factory;
    public int skill_dojo;
    public int warehouse_pcoin;
    public int garage_pcoin;
    public int new_parts_serial;
    public int active_team_id;
}
