/// <summary>
/// Character view for one rental offer, pairing a W and a D panel that shows the offer at a given
/// index.
/// </summary>
public class CUiGarageRentalRentalChara
{
	private enum eMODE
	{
		NORMAL,
		RELEASE
	}

	private CUiGarageFriendCheckCharaW m_w;

	private CUiGarageFriendCheckCharaD m_d;

	private int m_mode;

	public void initialize(int _CardOrder, bool _IsScroll = false)
	{
		m_w = new CUiGarageFriendCheckCharaW();
		m_w.initialize(_IsScroll);
		m_d = new CUiGarageFriendCheckCharaD();
		m_d.initialize();
		m_d.set_chara_type_rental();
		// _CardOrder is an index into UserWork.RentalSearchFriends.
		m_d.set_chara_status(_CardOrder);
		m_mode = 0;
	}

	public void release()
	{
		if (m_w != null)
		{
			m_w.release();
			m_w = null;
		}
		if (m_d != null)
		{
			m_d.release();
			m_d = null;
		}
	}

	public void update()
	{
		int mode = m_mode;
		if (mode != 0)
		{
		}
		else
		{
			update_normal();
		}
	}

	private void update_normal()
	{
	}

	/// <summary>
	/// Points the D panel at another index; the caller wraps the index first.
	/// </summary>
	public void set_chara_status(int _CardOrder)
	{
		m_d.set_chara_status(_CardOrder);
	}

	public bool is_end()
	{
		if (m_mode == 1)
		{
			return true;
		}
		return false;
	}
}
