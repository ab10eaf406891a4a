/*
 * Gives indexer syntax over tanks by passing each index to UserWork.GetTank; it holds no state.
 */
using valnetor;

public partial class DATA
{
	public class _TANK_T_ACCESSOR
	{
		public _STANK this[int idx]
		{
			get
			{
				return UserWork.GetTank(idx);
			}
		}
	}
}
