using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The unlock guides (J44): once a player reaches a class or a holding, the garage's next entry plays a guide
// (UnlockTutorial.Check / Play, Menu): the screen greys and one part is lifted above it, the only one that takes the touch.
public class UnlockTutorialTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public UnlockTutorialTests(StartFixture fixture) { f = fixture; }

	/// <summary>The guide's mark in the device's save (0 closed, 1 opened, 2 seen).</summary>
	static int Mark(UnlockTutorial.TYPE type)
	{
		return File.Exists(UserIO.documentPath + "unlock") ? UserIO.LoadSimple("unlock", "SAVE_KEY_PLACEHOLDER")[(int)type] : 0;
	}

	bool GarageTop() { return f.Shows("T_btn_gmenu_map"); }

	/// <summary>Waits until the guide lifts the part above its grey, then taps it until it is let down (the step ended).</summary>
	void TapLifted(string name)
	{
		GameObject go = null;
		Assert.True(f.Until(() => Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.NONE && (go = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
			.FirstOrDefault(o => o.name == name && o.layer == (int)Menu.TUTORIAL_LAYER)) != null), name + "\n" + f.Log());
		// The nth copy of its name, as `show` lists them (the garage menu's team button is the second of that name).
		UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		int nth = GameObject.Find(name) == go ? 0 : Array.FindAll(all, a => a.name == name).ToList().IndexOf(go);
		int n = 0;
		Assert.True(f.Until(() => { if (n++ % 30 == 0) { f.Host.TapObject(name, nth); } return go == null || go.layer != (int)Menu.TUTORIAL_LAYER; }), name + "\n" + f.Log());
	}

	/// <summary>The guide ends: the grey is gone and the guide is marked seen.</summary>
	void Ended(UnlockTutorial.TYPE type)
	{
		Assert.True(f.Until(() => !Menu.m_unlock_tutorial && Mark(type) == 2), type + "\n" + f.Log());
	}

	/// <summary>The garage's next entry: to the town and back.</summary>
	void Reenter()
	{
		Assert.True(f.TapUntil(() => f.Shows("ここはドゥームストーンの町です。"), "T_btn_gmenu_map"), f.Log());
		Assert.True(f.TapUntil(GarageTop, "T_btn_1pageback"), f.Log());
	}

	[Fact]
	public void AnOlderSaveWithFewerMarksKeepsThemAndTheNewGuidesStartClosed()
	{
		// A save made before the later guides were added: three marks only.
		UserIO.SaveSimple("unlock", new byte[] { 2, 2, 2 }, "SAVE_KEY_PLACEHOLDER");
		UnlockTutorial unlock = new UnlockTutorial();
		Assert.False(unlock.IsPlay(UnlockTutorial.SCENE.GARAGE_IN));
		unlock.Save();
		Assert.Equal(2, Mark(UnlockTutorial.TYPE.C_CENTER));
		Assert.Equal(0, Mark(UnlockTutorial.TYPE.W_C_UNIT));
	}

	[Fact]
	public void J44TheExtensionAndPartsGuidesPlayToTheirEnds()
	{
		// Class 10 (the extension shop) and ten engines, C-units and guns (a new player holds four: six engines more).
		f.GarageTop(p =>
		{
			p["user_admin"]["exp"] = 1000;
			for (int i = 0; i < 6; i++)
			{
				LitJson.JsonData engine = LitJson.JsonMapper.ToObject(p["parts_list"][1].ToJson());
				p["next_serial"] = (int)p["next_serial"] + 1;
				engine["user_item_serial"] = p["next_serial"];
				p["parts_list"].Add(engine);
			}
		});
		// One guide an entry, in UnlockTutorial's order; those before the extension shop's: the challenge center's and the
		// wanted list's (talk only, their texts are missing), the rental's and the customise shop's.
		Ended(UnlockTutorial.TYPE.C_CENTER);
		Reenter();
		Ended(UnlockTutorial.TYPE.WANTED);
		Reenter();
		TapLifted("T_btn_gmenu_team");
		Ended(UnlockTutorial.TYPE.R_TANK01);
		Assert.True(f.TapUntil(GarageTop, "T_btn_1pageback"), f.Log());
		TapLifted("T_btn_gmenu_map");
		TapLifted("btn_withicon");
		Ended(UnlockTutorial.TYPE.KAIZO01);
		Assert.True(f.TapUntil(GarageTop, "T_btn_1pageback"), f.Log());
		// The extension shop's guide: the town's facilities, then each facility's bar in turn, its name and level lit.
		TapLifted("T_btn_gmenu_map");
		TapLifted("btn_withicon");
		for (int i = 2; i <= 6; i++)
		{
			TapLifted("T_btn_gkakucyou_top_listbar0" + i);
		}
		Ended(UnlockTutorial.TYPE.KAKUCYO01);
		// The screen takes touches again: the parking's window opens.
		Assert.True(f.TapUntil(() => f.TextOf("kakutyo_Lv_ue_bunshi_L") == "0", "T_btn_gkakucyou_top_listbar03"), f.Log());
		Assert.True(f.TapUntil(GarageTop, "T_btn_1pageback"), f.Log());
		// The parts guide: the warehouse's parts, the synthesis tab, the base's frame (the base list opens).
		TapLifted("T_btn_gmenu_soko");
		TapLifted("T_btn_sokotop_parts");
		TapLifted("T_btn_souko_modechenge");
		TapLifted("T_btn_kuruma_kaizou_gouseipartssentaku");
		Ended(UnlockTutorial.TYPE.PARTS01);
		// Back at the garage no guide comes again, and the garage takes every touch.
		Assert.True(f.TapUntil(GarageTop, "T_btn_1pageback"), f.Log());
		f.Until(() => false, 100);
		Assert.False(Menu.m_unlock_tutorial);
		Assert.True(f.TapUntil(() => f.Shows("ここはドゥームストーンの町です。"), "T_btn_gmenu_map"), f.Log());
		Assert.Equal(2, Mark(UnlockTutorial.TYPE.KAKUCYO01));
		Assert.Equal(2, Mark(UnlockTutorial.TYPE.PARTS01));
	}
}
