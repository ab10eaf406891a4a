/*
 * Enumerates animation playback modes, with underlying values 0 to 3 in order.
 */
using UnityEngine;

public enum AnimMode {
	ANIM_MODE_DEFAULT,
	ANIM_MODE_LOOP,
	ANIM_MODE_ONETIME,
	ANIM_MODE_ONETIME_STOP		// ANIM_MODE_ONETIMEで最後まで行ったら非表示にする	
}
