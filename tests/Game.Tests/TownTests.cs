using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// The town's facilities (J33) and challenges (J34): from the garage top, town (40), then the town's menu buttons (top_button
// prefabs, all named btn_withicon, tapped where `show` puts them, in slot order: shop, customise, hunt, facilities).
public class TownTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TownTests(StartFixture fixture) { f = fixture; }

	/// <summary>Taps the town menu's button in the slot until cond holds.</summary>
	bool TapSlot(int slot, Func<bool> cond)
	{
		int n = 0;
		return f.Until(() =>
		{
			MatchCollection b = Regex.Matches(f.Host.Show(), @"^  btn_withicon \((-?\d+), (-?\d+)\)", RegexOptions.Multiline);
			if (++n % 30 == 0 && b.Count > slot)
			{
				f.Host.Tap(float.Parse(b[slot].Groups[1].Value), float.Parse(b[slot].Groups[2].Value));
			}
			return cond();
		});
	}

	/// <summary>A player of class 10 and more (exp 1000), so that the town's facilities and hunt open.</summary>
	void ToTown(Action<LitJson.JsonData> edit)
	{
		f.GarageTop(p => { p["user_admin"]["exp"] = 1000; edit(p); });
		Assert.True(f.TapUntil(() => f.Shows("ここはドゥームストーンの町です。"), "T_btn_gmenu_map"));
	}

	[Fact]
	public void J33ParkingGrowsForMaterialsAndGold()
	{
		ToTown(p =>
		{
			LitJson.JsonData a = p["user_admin"];
			a["gold"] = 5000;
			a["old_iron"] = 20;
			a["high_tech_scrap"] = 0;
			a["lumber"] = 10;
		});
		Assert.True(TapSlot(3, () => f.TextOf("Chushajou_Lvnum_bunshi") == "0"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal("3", f.TextOf("Chushajou_Lvnum_bunbo"));
		// The first tap chooses the parking, the second opens it: level 0, room for no more cars yet.
		Assert.True(f.TapUntil(() => f.TextOf("kakutyo_Lv_ue_bunshi_L") == "0", "T_btn_gkakucyou_top_listbar03"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("素材とゴールドを消費して"), "T_btn_gkakucyou_left"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("sistmmess_gkakucyou_lvelup"), "T_btn_dialog_ok"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.TextOf("kakutyo_Lv_ue_bunshi_L") == "1", "bg_gkakucyouo_grey"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal("1", f.TextOf("kakutyo_up_ue_num_L"));
		LitJson.JsonData s = f.State()["user_admin"];
		Assert.Equal(1, (int)s["garage"]);
		Assert.Equal(4000, (int)s["gold"]);
		Assert.Equal(10, (int)s["old_iron"]);
		Assert.Equal(5, (int)s["lumber"]);
		// Level 1 takes 30 iron: with 10 the materials button takes no touch.
		f.Host.TapObject("T_btn_gkakucyou_left");
		f.Until(() => false, 60);
		Assert.False(f.Shows("素材とゴールドを消費して"));
		Assert.Equal(1, (int)f.State()["user_admin"]["garage"]);
	}

	[Fact]
	public void J34HuntRewardGoesToThePresentsAndTheRecordsShowTheHistory()
	{
		// res/json/game_data/challenge_hunt.json: hunt 0 wants 10 monsters (none yet), hunt 1 one quest cleared (reached). A spare
		// V4 engine to synthesise.
		int mat = 0;
		ToTown(p => { p["glory"]["quest_clear"] = 1; p["glory"]["destroy"] = 4; p["user_name"] = "ALPHA"; p["user_icon"] = 26; mat = VehicleTests.AddPart(p, 17); });
		int presents = f.State()["present"].Count;
		Assert.True(TapSlot(2, () => f.Shows("チャレンジセンターでは")), f.Host.Show() + string.Join("\n", f.Host.Errors));
		f.Until(() => false, 30);
		Assert.True(TapSlot(0, () => f.TextOf("text_mozi_challenge") == "モンスターを10体倒せ"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal("4", f.TextOf("text_num_tassei_bunshi"));
		// A hunt not reached takes no touch; the reached one comes checked: its reward alone goes to the present box.
		Match row = Regex.Match(f.Host.Show(), "text_mozi_challenge \\((\\d+), (\\d+)\\) \"モンスターを10体倒せ\"");
		f.Host.Tap(int.Parse(row.Groups[1].Value), int.Parse(row.Groups[2].Value) - 30);
		f.Until(() => false, 60);
		f.Host.TapObject("T_btn_challecenter_challehant_ikkatu");
		Assert.True(f.Until(() => f.Shows("チャレンジハント報酬として")), f.Host.Show() + string.Join("\n", f.Host.Errors));
		LitJson.JsonData s = f.State();
		Assert.Equal(presents + 1, s["present"].Count);
		Assert.Equal(59, (int)s["present"][presents]["item_id"]);
		Assert.Contains(1, LitJson.JsonMapper.ToObject<int[]>(s["hunt_rewarded"].ToJson()));
		Assert.True(f.TapUntil(() => !f.Shows("チャレンジハント報酬として"), "T_btn_close"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// Nothing reached now: the reward button takes no touch.
		f.Until(() => false, 60);
		f.Host.TapObject("T_btn_challecenter_challehant_ikkatu");
		f.Until(() => false, 60);
		Assert.False(f.Shows("チャレンジハント報酬として"));
		Assert.Equal(presents + 1, f.State()["present"].Count);
		// A parts synthesis (J19) counts in the glory. Back to the menu, then the records: UserWork.GetGloryHistory as the server
		// keeps it.
		Assert.True(f.Api(AGAPI.Custom.PartsSynthesis((int)f.State()["set_frame"][0]["set_user_engine"], new[] { mat }, 0).WaitForAPI()));
		Assert.True(f.TapUntil(() => f.Shows("チャレンジセンターでは"), "T_btn_1pageback"), f.Host.Show());
		f.Until(() => false, 30);
		Assert.True(TapSlot(2, () => f.TextOf("text_num05") == "1"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal("4", f.TextOf("text_num09"));
		Assert.Equal("1", f.TextOf("text_num06"));
		Assert.Equal(1, (int)f.State()["glory"]["custom_count"]);
		Assert.Equal("ALPHA", f.TextOf("text_username"));
	}

	[Fact]
	public void J34EncyclopediaTabsListThePlayersZukan()
	{
		// The zukan holds the buggy (15), the hunter (28, job 0) and the mechanic (27, job 1).
		ToTown(p => { p["item_zukan"] = LitJson.JsonMapper.ToObject("[15, 28, 27]"); });
		Assert.True(TapSlot(2, () => f.Shows("チャレンジセンターでは")), f.Host.Show() + string.Join("\n", f.Host.Errors));
		f.Until(() => false, 30);
		// The parts tab first, on its chassis list.
		Assert.True(TapSlot(1, () => f.TextOf("list03_soubihenkouparts") == "バギー"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// The characters tab, on its first job's list: the hunter, not the mechanic.
		Assert.True(f.TapUntil(() => f.TextOf("list03_charaname") == "ハンター", "T_btn_charengsenter_zukan_charatab"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.False(f.Shows("メカニック"));
		Assert.True(f.TapUntil(() => f.TextOf("list03_charaname") == "メカニック", "T_btn_list_tab02"), f.Host.Show() + string.Join("\n", f.Host.Errors));
	}
}
