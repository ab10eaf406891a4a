/*
 * Builds a serializable record of a tank's name and six equipment item names from game data for a
 * given tank number.
 */
using UnityEngine;
using valnetor;

[System.Serializable]
public class TankSoubi : mm4
{
	[SerializeField]
	public string name;
	[SerializeField]
	public string ana1;
	[SerializeField]
    public string ana2;
	[SerializeField]
    public string ana3;
	[SerializeField]
    public string ana4;
	[SerializeField]
    public string ana5;
	[SerializeField]
    public string ana6;

	public TankSoubi( int tankNo )
	{
		set( tankNo );
	}
	public void set( int tankNo )
	{
		valnetor.GDTank tank = new valnetor.GDTank( tankNo );
        if (tank != null)
        {
            name = tank.Name;
            // Slots 5 through 10 of soubi_parts fill ana1 through ana6 in order; each slot's no is
            // looked up as an item to get its name.
            ana1 = new GDCItemData((int)tank.soubi_parts[5].no).Name();
            ana2 = new GDCItemData((int)tank.soubi_parts[6].no).Name();
            ana3 = new GDCItemData((int)tank.soubi_parts[7].no).Name();
            ana4 = new GDCItemData((int)tank.soubi_parts[8].no).Name();
            ana5 = new GDCItemData((int)tank.soubi_parts[9].no).Name();
            ana6 = new GDCItemData((int)tank.soubi_parts[10].no).Name();
        }
	}
}
