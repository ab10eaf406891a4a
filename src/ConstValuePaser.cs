/// <summary>
/// マスターデータの定数値 (JSON の数値から読む)
/// </summary>
public class ConstValuePaser<T>
{
	private T m_value;

	public ConstValuePaser(T value)
	{
		m_value = value;
	}

	public static implicit operator T(ConstValuePaser<T> v)
	{
		return v.m_value;
	}
}
