/*
 * Steps an Animation, or else a ParticleSystem, forward by hand while Time.timeScale is zero,
 * advancing it by one fixed step on each Update call.
 */
using UnityEngine;

//ゲームポーズ中でも再生されるアニメ用
public class AlwaysAnimation : MonoBehaviour {
	
	public bool m_end;

	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0.0f) {
			if (this.animation != null) {
				string play_name = UT.GetAnimPlayName(this.animation);
				// The step is about 1/30 s per Update; once length is reached, the time is held
				// there and m_end is set.
				float time = this.animation[play_name].time + 0.033333333f;
				float length = this.animation[play_name].length;
				
				if (time < 0.0f) {
					time = 0.0f;
				}
				else if (time >= length) {
					time = length;
					m_end = true;
				}

				this.animation[play_name].time = time;
			}
			else if (this.particleSystem != null) {
				float time = this.particleSystem.time + 0.033333333f;
				this.particleSystem.time = time;
			}
		}
	}
}
