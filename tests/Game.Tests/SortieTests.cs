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

	[Fact]
	public void J14TheStoryQuestListOpensTheQuestsStartWindow()
	{
		f.Player();
		// The team check, then the quest kinds, the story quests and quest 1's start window.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_story"), f.Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[1].quest_name + "\"", f.Host.Show());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_quewin_OK"), "btn_list_main"), f.Log());
		// The start window names the quest and the list its fuel cost.
		Assert.Equal("1-1", f.TextOf("questart_erianum02"));
		Assert.Equal(DATA.QUEST_DATA[1].quest_name, f.TextOf("questart_erianame02"));
		Assert.Matches("nenryo_num \\([^)]*\\) \"" + DATA.QUEST_DATA[1].use_fuel + "\"", f.Host.Show());
		Assert.Equal(1, GL.m_map.m_quest_id);
		// Start: Map.Start takes the quest's fuel and the scene changes to the map.
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_quewin_OK"), f.Log());
		Assert.Equal(fuel - DATA.QUEST_DATA[1].use_fuel, (int)f.State()["fuel"]);
	}

	[Fact]
	public void J14TooLittleFuelGivesTheFuelMessage()
	{
		f.Player(p => { p["fuel"] = 0; p["fuel_start_time"] = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"); });
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_story"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_quewin_OK"), "btn_list_main"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("燃料が足りません"), "T_btn_quewin_OK"), f.Log());
		Assert.Equal(0, (int)f.State()["fuel"]);
		// Cancel keeps the start window.
		Assert.True(f.TapUntil(() => !f.Shows("燃料が足りません"), "T_btn_dialog_cancel"), f.Log());
		Assert.Equal("Menu", f.Host.Scene);
		Assert.True(f.Shows("T_btn_quewin_OK"), f.Log());
	}
	[Fact]
	public void J14TheQuestListFailingToLoadGoesBackToTheTeamCheck()
	{
		f.Player();
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		// The server fails on the player's file: each try of the quest list asks, and once they are spent the team check is
		// back.
		string file = System.IO.File.ReadAllText(f.StateFile);
		System.IO.File.WriteAllText(f.StateFile, "{");
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_tmslct_go"), "T_btn_tmslct_go"), f.Log());
		int n = 0;
		bool back = f.Until(() => { if (++n % 30 == 0 && !f.Host.TapObject("T_btn_dialog_cancel")) f.Host.TapObject("T_btn_close"); return f.Shows("T_btn_tmslct_go"); });
		System.IO.File.WriteAllText(f.StateFile, file);
		Assert.True(back, f.Log());
		// With the server well again, the sortie goes on.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"), f.Log());
	}
	[Fact]
	public void J15TheSearchQuestAsksAboutItsFuelAndStartsTheMap()
	{
		// Search opens once story quest 1-1 is cleared.
		f.Player(p => p["quest_progress"]["1"] = 1);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_tansaku"), "T_btn_tmslct_go"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("list_tassei_star01"), "T_btn_syutsuselect_tansaku"), f.Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[2].quest_name + "\"", f.Host.Show());
		// The row asks before the fuel is spent; OK runs Map.Start.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "btn_list_main"), f.Log());
		Assert.True(f.Shows("消費燃料は『" + DATA.QUEST_DATA[2].use_fuel + "』です。"), f.Log());
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_dialog_ok"), f.Log());
		Assert.Equal(2, GL.m_map.m_quest_id);
		Assert.Equal(fuel - DATA.QUEST_DATA[2].use_fuel, (int)f.State()["fuel"]);
	}
	[Fact]
	public void J15TheGuerrillaQuestIsListedWhileItsTimeRunsAndStartsTheMap()
	{
		f.Player();
		// No guerrilla runs: the event button stands off the screen (x 1000 from the middle); the dangerous zone lists its
		// quest.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_geriraevent"), "T_btn_tmslct_go"), f.Log());
		Assert.True(f.Shows("T_btn_syutsuselect_geriraevent (1568, "), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_dzone"), f.Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[4].quest_name + "\"", f.Host.Show());
		// The server's schedule (the player's file) opens guerrilla quest 5 with its fuel halved (bonus 8) for an hour; the
		// sortie fetches the list again.
		LitJson.JsonData p = f.State();
		p["quest_guerrilla"] = LitJson.JsonMapper.ToObject("{\"5\": [{\"bonus_id\": 8, \"finish_time\": \"" + DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") + "\"}]}");
		System.IO.File.WriteAllText(f.StateFile, p.ToJson());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsugeki"), "T_btn_1pageback"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_geriraevent"), "T_btn_tmslct_go"), f.Log());
		Assert.True(f.Shows("T_btn_syutsuselect_geriraevent (568, "), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_geriraevent"), f.Log());
		Assert.Matches("storyquestname \\([^)]*\\) \"" + DATA.QUEST_DATA[5].quest_name + "\"", f.Host.Show());
		// The row asks before the fuel is spent, at the bonus's cost: cancel keeps the list, OK runs Map.Start.
		int use = DATA.QUEST_DATA[5].use_fuel * DATA.GUERRILLA_BONUS[8].data1 / 100;
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_cancel"), "btn_list_main"), f.Log());
		Assert.True(f.Shows("消費燃料は『" + use + "』です。"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_dialog_cancel"), "T_btn_dialog_cancel"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "btn_list_main"), f.Log());
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_dialog_ok"), f.Log());
		Assert.Equal(5, GL.m_map.m_quest_id);
		Assert.Equal(fuel - use, (int)f.State()["fuel"]);
	}
	[Fact]
	public void J16TheWantedPosterStartsItsMap()
	{
		// The wanted list opens at user class 7.
		f.Player(p => p["user_admin"]["exp"] = 600);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_wanted"), "T_btn_tmslct_go"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_wnted_toubatu"), "T_btn_syutsuselect_wanted"), f.Log());
		Assert.True(f.Until(() => f.TextOf("wanted_name") == DATA.QUEST_DATA[3].wanted_name, 300), f.Log());
		// The details: the encounter level and the fuel; their hunt asks before the fuel is spent; OK runs Map.Start.
		Assert.True(f.TapUntil(() => f.TextOf("nenyo_num") == DATA.QUEST_DATA[3].use_fuel.ToString(), "T_btn_wanted_syousai"), f.Log());
		Assert.Equal(DATA.QUEST_DATA[3].boss_lv.ToString(), f.TextOf("ezlevel_num"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "T_btn_1C_toubatu"), f.Log());
		Assert.True(f.Shows("消費燃料は『" + DATA.QUEST_DATA[3].use_fuel + "』です。"), f.Log());
		int fuel = (int)f.State()["fuel"];
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_dialog_ok"), f.Log());
		Assert.Equal(3, GL.m_map.m_quest_id);
		Assert.Equal(fuel - DATA.QUEST_DATA[3].use_fuel, (int)f.State()["fuel"]);
	}
}
