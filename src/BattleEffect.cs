/*
 * Builds battle effect models from a numeric effect id or an explicit asset path. Create turns the
 * id into an asset name and a sound id, builds the instance, puts it on the effect layer,
 * registers it with BattleScene and then plays the sound. A negative id gives the same effect with
 * its sound suppressed. The constructor attaches a ControlEffect to the model before setting the
 * animation and position.
 */
using valnetor;
using UnityEngine;

public class BattleEffect : BattleChara {
	private ControlEffect ControlEffect_obj = null;
	public string filePath;
	private Vector3 scale;
	/// <summary>
	/// Countdown value stored by DelayFree.
	/// </summary>
	public int DelayTime;
	public int PlayTime;
	public END_FEEDBACK end_feedback;
	public bool idel_block;
	public BattleEffect(string path, Vector3 pos, AnimMode animMode, bool byEffectData32)
        : base(path, false, true, byEffectData32)
    {
		ControlEffect_obj = GetModel().AddComponent<ControlEffect>();
		ControlEffect_obj.Init(GetModel(), false);
		end_feedback = null;
		DelayTime = 0;

		type = TYPE.TYPE_EFFECT;
		SetAnim(0, animMode);
		SetPos(pos.x, pos.y, pos.z);
		toujyou_f = 1;
	}

	public static BattleEffect Create(int number, Vector3 pos, AnimMode animMode = 0,
		BattleEffect BTE = null, string effectPath = null)
    {
		string path = null;
		int se = -1;
		bool hide_flag = false;
		bool idel_block;
		bool byEffectData32 = false;
		// Negating keeps the asset lookup the same while hide_flag later cancels the sound, so
		// -1005 loads the same effect as 1005 but silently.
		if(number < 0) {
			number = -number;
			hide_flag = true;
		}
		if (effectPath != null) {
			path = effectPath;
			idel_block = false;
			byEffectData32 = true;
		}
		else if (number < 1000) {
			path = effectPath;
			idel_block = false;
		}
		else if (number < BtEffectID_EFH) {
			// Assuming 1005 is below BtEffectID_EFH, id 1005 gives path "efg005" (padded to three
			// digits) and sound 497. The efh and efm ranges below follow the same pattern, each
			// offset from its own base.
			path = $"efg{number - 1000:D3}";
			se = 492 + number - 1000;
			idel_block = true;
		}
		else if(number < BtEffectID_EFM) {
			path = $"efh{number - BtEffectID_EFH:D3}";
			se = 923 + number - BtEffectID_EFH;
			idel_block = true;
		}
		else if (number < BtEffectID_EFS) {
			path = $"efm{number - BtEffectID_EFM:D3}";
			se = F_WISH_FUTURE_EVENT_D_FOUND + number - BtEffectID_EFM;
			idel_block = true;
		}
		else {
			path = $"efs{number - BtEffectID_EFS:D3}";
			idel_block = false;
		}
		if (hide_flag) {
			se = -1;
		}
		var effect = new BattleEffect(path, pos, animMode, byEffectData32);
		effect.idel_block = idel_block;
		effect.filePath = path;
		effect.GetModel().SetLayer(LAYER.USER_6);
		BattleScene.AddEffectModel(effect, BTE);
		if(se != -1) {
			SSND.PLAY_SE(se);
		}
		return effect;
	}

	public static void Destroy(BattleEffect BTE) {
		BTE.GetModel().Delete();
	}

	public void DelayFree(int timer) {
		DelayTime = timer;
	}

	public string GetName() {
		return filePath;
	}
}
