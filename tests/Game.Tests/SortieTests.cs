using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The sortie (J14-J16) from the garage top's sortie button: the team check, the quest kind, the quest chosen and its
// start window.
public class SortieTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public SortieTests(StartFixture fixture) { f = fixture; }

	static IEnumerator Then(IEnumerator wait, Action done)
	{
		yield return GL.StartCoroutine(wait);
		done();
	}

	/// <summary>A player past the tutorial with his first character (as Tutorial.SetGender gives it) at the garage top.</summary>
	void Garage()
	{
		f.GarageTop();
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
	}

	string Log() { return string.Join("\n", f.Host.Errors) + f.Host.Show(); }

	[Fact]
	public void J14TheStoryQuestListOpensTheQuestsStartWindow()
	{
		Garage();
		// The team check, then the quest kinds, the story quests and quest 1's start window.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"), Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_story"), Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[1].quest_name + "\"", f.Host.Show());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_quewin_OK"), "btn_list_main"), Log());
		// The start window names the quest and the list its fuel cost.
		Assert.Equal("1-1", f.TextOf("questart_erianum02"));
		Assert.Equal(DATA.QUEST_DATA[1].quest_name, f.TextOf("questart_erianame02"));
		Assert.Matches("nenryo_num \\([^)]*\\) \"" + DATA.QUEST_DATA[1].use_fuel + "\"", f.Host.Show());
		Assert.Equal(1, GL.m_map.m_quest_id);
		// Start: Map.Start takes the quest's fuel and the scene changes to the map.
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_quewin_OK"), Log());
		Assert.Equal(fuel - DATA.QUEST_DATA[1].use_fuel, (int)f.State()["fuel"]);
	}

	[Fact]
	public void J14TooLittleFuelGivesTheFuelMessage()
	{
		f.GarageTop(p => { p["fuel"] = 0; p["fuel_start_time"] = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"); });
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"), Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_story"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_quewin_OK"), "btn_list_main"), Log());
		Assert.True(f.TapUntil(() => f.Shows("燃料が足りません"), "T_btn_quewin_OK"), Log());
		Assert.Equal(0, (int)f.State()["fuel"]);
		// Cancel keeps the start window.
		Assert.True(f.TapUntil(() => !f.Shows("燃料が足りません"), "T_btn_dialog_cancel"), Log());
		Assert.Equal("Menu", f.Host.Scene);
		Assert.True(f.Shows("T_btn_quewin_OK"), Log());
	}
	[Fact]
	public void J15TheSearchQuestAsksAboutItsFuelAndStartsTheMap()
	{
		// Search opens once story quest 1-1 is cleared.
		f.GarageTop(p => p["quest_progress"]["1"] = 1);
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_tansaku"), "T_btn_tmslct_go"), Log());
		Assert.True(f.TapUntil(() => f.Shows("list_tassei_star01"), "T_btn_syutsuselect_tansaku"), Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[2].quest_name + "\"", f.Host.Show());
		// The row asks before the fuel is spent; OK runs Map.Start.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "btn_list_main"), Log());
		Assert.True(f.Shows("消費燃料は『" + DATA.QUEST_DATA[2].use_fuel + "』です。"), Log());
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_dialog_ok"), Log());
		Assert.Equal(2, GL.m_map.m_quest_id);
		Assert.Equal(fuel - DATA.QUEST_DATA[2].use_fuel, (int)f.State()["fuel"]);
	}
	[Fact]
	public void J15TheGuerrillaQuestIsListedWhileItsTimeRunsAndStartsTheMap()
	{
		f.GarageTop();
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		// No guerrilla runs: the event button stands off the screen (x 1000 from the middle); the dangerous zone lists its
		// quest.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_geriraevent"), "T_btn_tmslct_go"), Log());
		Assert.True(f.Shows("T_btn_syutsuselect_geriraevent (1568, "), Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_dzone"), Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[4].quest_name + "\"", f.Host.Show());
		// The server's schedule (the player's file) opens guerrilla quest 5 with its fuel halved (bonus 8) for an hour; the
		// sortie fetches the list again.
		LitJson.JsonData p = f.State();
		p["quest_guerrilla"] = LitJson.JsonMapper.ToObject("{\"5\": [{\"bonus_id\": 8, \"finish_time\": \"" + DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") + "\"}]}");
		System.IO.File.WriteAllText(f.StateFile, p.ToJson());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsugeki"), "T_btn_1pageback"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_geriraevent"), "T_btn_tmslct_go"), Log());
		Assert.True(f.Shows("T_btn_syutsuselect_geriraevent (568, "), Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_geriraevent"), Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[5].quest_name + "\"", f.Host.Show());
		// The row asks before the fuel is spent, at the bonus's cost: cancel keeps the list, OK runs Map.Start.
		int use = DATA.QUEST_DATA[5].use_fuel * DATA.GUERRILLA_BONUS[8].data1 / 100;
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_cancel"), "btn_list_main"), Log());
		Assert.True(f.Shows("消費燃料は『" + use + "』です。"), Log());
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_dialog_cancel"), "T_btn_dialog_cancel"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "btn_list_main"), Log());
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_dialog_ok"), Log());
		Assert.Equal(5, GL.m_map.m_quest_id);
		Assert.Equal(fuel - use, (int)f.State()["fuel"]);
	}
	[Fact]
	public void J16TheWantedPosterStartsItsMap()
	{
		// The wanted list opens at user class 7.
		f.GarageTop(p => p["user_admin"]["exp"] = 600);
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_wanted"), "T_btn_tmslct_go"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_wnted_toubatu"), "T_btn_syutsuselect_wanted"), Log());
		Assert.True(f.Until(() => f.TextOf("wanted_name") == DATA.QUEST_DATA[3].wanted_name, 300), Log());
		// The hunt asks before the fuel is spent; OK runs Map.Start.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "T_btn_wnted_toubatu"), Log());
		Assert.True(f.Shows("消費燃料は『" + DATA.QUEST_DATA[3].use_fuel + "』です。"), Log());
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_dialog_ok"), Log());
		Assert.Equal(3, GL.m_map.m_quest_id);
		Assert.Equal(fuel - DATA.QUEST_DATA[3].use_fuel, (int)f.State()["fuel"]);
	}
}
