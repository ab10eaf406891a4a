using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The team menu (J13, J35) from the garage top's team button (611).
public class TeamTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TeamTests(StartFixture fixture) { f = fixture; }

	[Fact]
	public void J13TheFormationRenamesTheTeamAndSetTeamSavesIt()
	{
		// A player past the tutorial with his first character (as Tutorial.SetGender gives it); his first vehicle has no
		// engine, so it can't move.
		f.Player(p => { p["set_frame"][0]["set_user_engine"] = 0; p["set_frame"][0]["set_user_engine_w"] = 0; });
		// The team menu (the garage top menu's team button: the garage's main menu has one by the same name), its first
		// button (the formation), the team and its edit.
		Assert.True(f.TapUntil(() => f.Shows("btn_withicon"), "garagemenu(Clone)/btn_gmenu_team/T_btn_gmenu_team"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "btn_withicon"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_teamselect_teamname"), "T_btn_tmslct_hensyu"), f.Log());
		// The name: the dialog, the keyboard, OK; UserWork.SetTeam saves it.
		Assert.True(f.TapUntil(() => f.Shows("T_textarea"), "T_btn_teamselect_teamname"), f.Log());
		f.Host.TapObject("T_textarea");
		f.Until(() => false, 30);
		f.Host.Text("BRAVO");
		Assert.True(f.Until(() => f.Shows("\"BRAVO\"")), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("text_teamname") == "BRAVO", "T_btn_dialog_ok"), f.Log());
		Assert.Equal("BRAVO", (string)f.State()["team"][0]["team_name"]);
		// Leaving with a team whose vehicle can't move asks first: cancel stays in the formation, OK leaves for the team
		// select.
		Assert.True(f.TapUntil(() => f.Shows("自走不能"), "T_btn_teamselect_kettei"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("自走不能"), "T_btn_dialog_cancel"), f.Log());
		Assert.True(f.Shows("T_btn_teamselect_teamname"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("自走不能"), "T_btn_teamselect_kettei"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "T_btn_dialog_ok"), f.Log());
		Assert.False(f.Shows("T_btn_teamselect_teamname"), f.Log());
	}

	[Fact]
	public void J13TheCompareWindowPutsAnotherVehicleIntoTheSlotAndTheGarageTopShowsTheTeam()
	{
		// A player with his first character and a second vehicle, BETA: a copy of the first one's chassis alone (no
		// weapon, no engine).
		f.Player(p =>
		{
			LitJson.JsonData frame = LitJson.JsonMapper.ToObject(p["set_frame"][0].ToJson());
			int serial = (int)p["next_serial"] + 1;
			p["next_serial"] = serial;
			foreach (LitJson.JsonData part in p["parts_list"])
			{
				if ((int)part["user_item_serial"] == (int)frame["set_user_chassis"])
				{
					LitJson.JsonData chassis = LitJson.JsonMapper.ToObject(part.ToJson());
					chassis["user_item_serial"] = serial;
					p["parts_list"].Add(chassis);
					break;
				}
			}
			frame["user_set_id"] = 1;
			frame["set_name"] = "BETA";
			frame["set_user_chassis"] = serial;
			foreach (string k in new[] { "set_user_engine", "set_user_c_unit", "set_chassis_hole_id_1", "set_chassis_hole_id_2" })
			{
				frame[k] = 0;
			}
			p["set_frame"].Add(frame);
		});
		string power = f.TextOf("text_sentoryoku_num");
		Assert.NotEqual("0", power);
		Assert.True(f.TapUntil(() => f.Shows("btn_withicon"), "garagemenu(Clone)/btn_gmenu_team/T_btn_gmenu_team"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "btn_withicon"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_teamselect_teamname"), "T_btn_tmslct_hensyu"), f.Log());
		// The first slot's vehicle: the list opens at it; the arrow turns to BETA, the compare window sets the two side
		// by side, decide puts BETA in the slot and UserWork.SetTeam saves it.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_3C_kurumahikaku"), "cursor_shita"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("\"BETA\""), "T_btn_kuruma_yazirusi_right"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_2R_kettei"), "T_btn_3C_kurumahikaku"), f.Log());
		Assert.Equal("BETA", f.TextOf("teamF_kurumaname_R"));
		Assert.NotEqual("BETA", f.TextOf("teamF_kurumaname_L"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_teamselect_teamname") && !f.Shows("T_btn_2R_kettei"), "T_btn_2R_kettei"), f.Log());
		Assert.Equal(1, (int)f.State()["team"][0]["set_team_1"]);
		Assert.True(f.Until(() => f.TextOf("text_teamsentounum") == "0", 300), f.Log());
		// BETA can't move: OK leaves anyway; back (its touch at the top left, where the team's tank models take none) to the
		// garage top, whose team plate shows the team's new strength.
		Assert.True(f.TapUntil(() => f.Shows("自走不能"), "T_btn_teamselect_kettei"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "T_btn_dialog_ok"), f.Log());
		int n = 0;
		Assert.True(f.Until(() => { if (++n % 30 == 0) { f.Host.Tap(48, 600); } return f.TextOf("text_sentoryoku_num") == "0"; }), f.Log());
	}

	[Fact]
	public void J13TheCompareWindowPutsAnotherCharacterIntoTheSlot()
	{
		// A player with his first character, the soldier, in the first slot, a mechanic in the second and a hunter besides;
		// the list lists the newest first: the soldier, the mechanic, the hunter.
		int hunter = 0, mechanic = 0;
		f.Player(p =>
		{
			hunter = CharacterTests.Give(p, 28, 1, 1, 2, 3, 1);
			mechanic = CharacterTests.Give(p, 27, 1, 2, 1);
			p["team"][0]["set_character_2"] = mechanic;
		});
		int soldier = (int)f.State()["team"][0]["set_character_1"];
		Assert.True(f.TapUntil(() => f.Shows("btn_withicon"), "garagemenu(Clone)/btn_gmenu_team/T_btn_gmenu_team"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "btn_withicon"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_teamselect_teamname"), "T_btn_tmslct_hensyu"), f.Log());
		// The first slot's character: the list opens at the soldier, where compare stays off; the list's down mark moves
		// the cursor on (a tap on a row would take that row at once), compare sets the slot's character and the chosen one
		// side by side.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_3C_charahikaku"), "cursor_ue"), f.Log());
		Down("整備士メカニック");
		Assert.True(f.TapUntil(() => f.Shows("T_btn_2R_kettei"), "T_btn_3C_charahikaku"), f.Log());
		Assert.True(f.Until(() => f.Shows("\"兵士ソルジャー\"") && f.Shows("\"整備士メカニック\""), 300), f.Log());
		// The mechanic is in the team already: decide gives the screen's message and saves nothing; back to the list.
		Assert.True(f.TapUntil(() => f.Shows("既にチームに登録されています。"), "T_btn_2R_kettei"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("既にチームに登録されています。"), "T_btn_close"), f.Log());
		Assert.Equal(soldier, (int)f.State()["team"][0]["set_character_1"]);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_3C_charahikaku"), "T_btn_2L_modoru"), f.Log());
		// The hunter: decide puts it in the slot, UserWork.SetTeam saves it, the formation's first card shows it.
		Down("ハンターハンター");
		Assert.True(f.TapUntil(() => f.Shows("T_btn_2R_kettei"), "T_btn_3C_charahikaku"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_teamselect_teamname") && !f.Shows("T_btn_2R_kettei"), "T_btn_2R_kettei"), f.Log());
		Assert.Equal(hunter, (int)f.State()["team"][0]["set_character_1"]);
		Assert.True(f.Until(() => f.TextOf("charaname") == "ハンター", 300), f.Log());
	}

	[Fact]
	public void J13TheTeamSelectKeepsTheBorrowedVehiclesStrengthAcrossTheArrows()
	{
		// BETA borrows ALPHA's first team's vehicle (J35's register and borrow).
		f.Player(p => p["user_name"] = "ALPHA");
		int a = UserWork.UserId;
		LitJson.JsonData team = f.State()["team"][0];
		Assert.True(f.Api(AGAPI.Rental.Register((int)team["set_team_1"], (int)team["set_character_1"], 100).WaitForAPI()));
		f.Player(p => p["user_name"] = "BETA");
		Assert.True(f.Api(AGAPI.Rental.Decide(a, 1).WaitForAPI()));
		Assert.True(f.TapUntil(() => f.Shows("btn_withicon"), "garagemenu(Clone)/btn_gmenu_team/T_btn_gmenu_team"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "btn_withicon"), f.Log());
		// The strength counts the borrowed vehicle; to the next team and back, the first team's strength is the same.
		string power = f.TextOf("text_teamsentounum");
		Assert.True(f.TapUntil(() => f.TextOf("teamnum") == "2", "T_btn_tmslct_yazirusi_L"), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("teamnum") == "1", "T_btn_tmslct_yazirusi_R"), f.Log());
		Assert.Equal(power, f.TextOf("text_teamsentounum"));
	}

	/// <summary>Taps the list's down mark until the character panel shows the one titled so (a tap made while the list
	/// still opens is lost).</summary>
	void Down(string title)
	{
		Func<bool> shown = () => f.Shows("charapage_katagaki (568, 320) \"" + title + "\"");
		for (int i = 0; i < 10 && !shown(); i++)
		{
			f.Host.TapObject("btn_list_down");
			f.Until(shown, 100);
		}
		Assert.True(shown(), f.Log());
	}
}
