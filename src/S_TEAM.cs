/// <summary>
/// チーム変数
/// </summary>
public class S_TEAM : System.ICloneable
{
    public string name;
    public sbyte[] tank;
    public int[] member;

	public S_TEAM()
	{
        // Four tank slots and four member slots, each starting at -1 to mark it empty.
        tank = UT.CreateArray<sbyte>(4, -1);
        member = UT.CreateArray<int>(4, -1);
	}

	public int GetTankCount()
	{
		int count = 0;
		for (int i=0; i < tank.Length; i++)
		{
			// Counts only slots holding a non-negative tank index.
			if (tank[i] >= 0)
				count++;
		}
		return count;
	}

    public object Clone()
    {
        // Array.Clone gives the copy its own tank and member arrays, so editing the clone leaves
        // the source team unchanged.
        return new S_TEAM { name = this.name, tank = (sbyte[])this.tank.Clone(), member = (int[])this.member.Clone() };
    }
}
