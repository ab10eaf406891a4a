/// <summary>
/// Stores act_name, tokusei, hani, anime and act_msg for one action as public fields; ActName and
/// ActMsg return the two strings unchanged, including null.
/// </summary>
public class _SM_ACT
{
		public string act_name;
		public ushort tokusei;
		public byte hani;
		public ushort anime;
		public string act_msg;

		public _SM_ACT()
		{
		}

    //--------------------------------------------------------------------
    public string ActName()
    {
        return act_name;
    }
    public string ActMsg()
    {
        return act_msg;
    }
    //--------------------------------------------------------------------
}
