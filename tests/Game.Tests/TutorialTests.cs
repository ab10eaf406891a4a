using System;
using System.Collections;
using System.IO;
using Xunit;

public class TutorialTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TutorialTests(StartFixture fixture) { f = fixture; }

	static bool Touchable(string name)
	{
		UnityEngine.GameObject go = UnityEngine.GameObject.Find(name);
		return go != null && go.GetComponent<UnityEngine.Collider>().enabled;
	}

	/// <summary>A value of the player's server file, null while the server is writing it.</summary>
	string Saved(Func<LitJson.JsonData, LitJson.JsonData> value)
	{
		try {
			return value(f.State()).ToString();
		} catch (Exception) {
			return null;
		}
	}

	int Point() { return int.Parse(Saved(p => p["tutorial_point"]) ?? "-1"); }

	/// <summary>Taps the button every 30 frames until the screen shows part (`show` is read only then).</summary>
	bool TapUntilShown(string part, string button, int max = 12000)
	{
		for (int i = 0; i < max; i += 30)
		{
			f.Host.TapObject(button);
			f.Until(() => false, 30);
			if (f.Shows(part))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>Types a name into the open name dialog and closes it.</summary>
	void Name(string name)
	{
		Assert.True(f.TapUntil(() => Touchable("T_textarea")));
		f.Host.TapObject("T_textarea");
		f.Until(() => false, 30);
		f.Host.Text(name);
		f.Until(() => false, 30);
		f.Host.TapObject("T_btn_close");
		f.Until(() => false, 30);
	}

	[Fact]
	public void J07NewPlayerGoesThroughTheTutorial()
	{
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		Assert.True(f.Until(() => f.Shows("名前入力")));
		// An empty name is refused: the dialog comes back and the server file keeps no name.
		Name("");
		f.Until(() => false, 100);
		Assert.True(f.Shows("名前入力") && !f.Shows("tank01(Clone)"));
		Assert.Equal(0, Point());
		Name("テスト");
		Assert.True(f.Until(() => f.Shows("tank01(Clone)") && f.Shows("名前入力")));
		Assert.True(f.Until(() => Point() == 2 && Saved(p => p["user_name"]) == "テスト", 100));
		Name("タンク");
		Assert.True(f.TapUntil(() => Touchable("T_btn_dialog_ok"), "T_btn_charaselct_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("tutorial_charaselct"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => Point() == 4));
		Assert.Equal("タンク", Saved(p => p["set_frame"][0]["set_name"]));
		// The garage comes up in its tutorial layout and leads through the sortie, one button at a time: the sortie
		// button, the team check, the story quests, the tutorial's quest and its start window.
		Assert.True(f.Until(() => f.Shows("T_btn_syutsugeki") && Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.NONE));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"));
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_story"));
		Assert.True(f.Shows(DATA.QUEST_DATA[0].quest_name));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_quewin_OK"), "btn_list_main"));
		// The quest 0-1 starts: the map of the tutorial's quest.
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_quewin_OK"));
		Assert.Equal(0, GL.m_map.m_quest_id);
		Assert.Equal(5, Point());
		Assert.Equal("0", Saved(p => p["map_start"]["quest_id"]));
		int n = 0;
		// Quest 0-1's map: the tutorial points at the next square; the tank moves there and the tutorial points on at the
		// encounter; its battle: the tutorial points at the fight button.
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(689, 311); return GL.m_tutorial_proc == GL.TUTORIAL_PROC.BTL_START_1; }));
		Assert.Equal("Battle", f.Host.Scene);
		f.Until(() => false, 2);
		Assert.True(TapUntilShown("T_btn_btlrs_next", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		// Back on the map the tutorial points at the goal; the map's clear shows the quest's exp.
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(689, 311); return f.TextOf("num_maprs_pt") != null; }));
		Assert.Equal(DATA.QUEST_DATA[0].get_exp.ToString(), f.TextOf("num_maprs_pt"));
		// The results lead back to the garage, the tutorial one step on (6: quest 0-1 cleared).
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.TapObject(f.Shows("T_btn_maprs_next") ? "T_btn_maprs_next" : f.Shows("T_btn_maprs_garage") ? "T_btn_maprs_garage" : "T_btn_close"); return f.Host.Scene == "Menu"; }));
		Assert.True(f.Until(() => Point() == 6));
	}

	static IEnumerator Then(IEnumerator routine, Action end)
	{
		yield return GL.StartCoroutine(routine);
		end();
	}

	/// <summary>Taps, every 30 frames, whichever of the buttons the tutorial points at (it lights it up) until cond holds.</summary>
	bool TapPointed(Func<bool> cond, params string[] buttons)
	{
		int n = 0;
		return f.Until(() =>
		{
			if (++n % 30 == 0 && Menu.m_tutorial_obj != null)
			{
				string b = Array.Find(buttons, t => Menu.m_tutorial_obj.Exists(o => o != null && Array.Exists(o.GetComponentsInChildren<UnityEngine.Transform>(), c => c.name == t)));
				if (b != null)
				{
					f.Host.TapObject(b);
				}
			}
			return cond();
		});
	}

	[Fact]
	public void J07AfterQuest01TheGarageTutorialLeadsThroughTheGoldGachaTheWarehouseToTheVehicles()
	{
		// A player with quest 0-1 cleared (tutorial point 6, as J07NewPlayerGoesThroughTheTutorial ends) and his character.
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu" && f.Shows("名前入力")));
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done && Saved(s => s["user_admin"]["gold"]) != null));
		LitJson.JsonData p = f.State();
		p["tutorial_point"] = 6;
		File.WriteAllText(f.StateFile, p.ToJson());
		int gold = (int)p["user_admin"]["gold"], parts = p["parts_list"].Count;
		f.Restart();
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu"));
		// The garage menu's gacha, the next banner (the gold gacha's), which the tutorial then points at.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_gacha_top_right"), "T_btn_gmenu_gacha"));
		Assert.True(f.TapUntil(() => Menu.m_tutorial_obj != null && Menu.m_tutorial_obj.Exists(o => o.name == "gacha_top01"), "T_btn_gacha_top_right"));
		int n = 0;
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(568, 320); return f.Shows("T_btn_coin_draw01"); }));
		Assert.True(f.Until(() => Point() == 7));
		// One draw of 1000 gold, the tutorial's own: the server is not asked (the client takes the gold for the show).
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1time_draw_o"), "T_btn_coin_draw01"));
		Assert.Equal(gold.ToString(), f.TextOf("num_gacha_ticket"));
		Assert.Equal("1000", f.TextOf("num_gacha_coin_gold01"));
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_1time_draw_o"), "T_btn_1time_draw_o"));
		Assert.Equal(gold - 1000, UserWork.Gold);
		Assert.Equal(gold.ToString(), Saved(s => s["user_admin"]["gold"]));
		Assert.Equal(parts, f.State()["parts_list"].Count);
		// The show, the list of what was got; then the menu's warehouse and its parts list (point 8), the menu's vehicles.
		Assert.True(f.Until(() => f.Shows("gacha_ensyutu")));
		int m = 0;
		string[] show = { "T_BG_gacha_ensyutu", "T_btn_gacha_tugi", "T_btn_uketotte_syuuryou" };
		Assert.True(f.Until(() => { if (++m % 30 == 0) f.Host.TapObject(show[m / 30 % 3]); return !f.Shows("gacha_ensyutu"); }));
		Assert.True(TapPointed(() => f.Shows("T_btn_sokotop_parts"), "T_btn_menu", "T_btn_menu_soko"));
		Assert.True(TapPointed(() => Point() == 8, "T_btn_sokotop_parts"));
		Assert.True(TapPointed(() => f.Shows("T_btn_kuruma_soubitab"), "T_btn_menu", "T_btn_menu_kuruma"));
		// The vehicles' list: the tutorial asks for its down mark (btn_list_down, no touch area yet: as far as it runs now).
		Assert.True(f.Until(() => Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL_HOLE_2));
	}
}
