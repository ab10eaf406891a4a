/*
 * Times a limit against Time.realtimeSinceStartup, so time scaling does not affect it; Set
 * restarts the count and End reports once the limit has passed.
 */
using UnityEngine;

//一連の時間処理をしてくれる
public class StopWatch
{
	float m_start;
	float m_limit;
	
	public StopWatch(float iSecond)
	{
		Set(iSecond);
	}
	
	//測定をセット
	public void Set(float iSecond)
	{
		m_start = Time.realtimeSinceStartup;
		m_limit = iSecond;
	}

	//終わっていたらtrue
	public bool End()
	{
		if ((Time.realtimeSinceStartup - m_start) >= m_limit) {
			return true;
		}
		return false;
	}
}
