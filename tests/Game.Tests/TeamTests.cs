using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The team menu (J13, J35) from the garage top's team button (611).
public class TeamTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TeamTests(StartFixture fixture) { f = fixture; }

	static IEnumerator Then(IEnumerator wait, Action done)
	{
		yield return GL.StartCoroutine(wait);
		done();
	}

	string Log() { return string.Join("\n", f.Host.Errors) + f.Host.Show(); }

	[Fact]
	public void J13TheFormationRenamesTheTeamAndSetTeamSavesIt()
	{
		// A player past the tutorial with his first character (as Tutorial.SetGender gives it).
		f.GarageTop();
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		// The team menu (the garage top menu's team button: the garage's main menu has one by the same name), its first
		// button (the formation), the team and its edit.
		Assert.True(f.TapUntil(() => f.Shows("btn_withicon"), "garagemenu(Clone)/btn_gmenu_team/T_btn_gmenu_team"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_hensyu"), "btn_withicon"), Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_teamselect_teamname"), "T_btn_tmslct_hensyu"), Log());
		// The name: the dialog, the keyboard, OK; UserWork.SetTeam saves it.
		Assert.True(f.TapUntil(() => f.Shows("T_textarea"), "T_btn_teamselect_teamname"), Log());
		f.Host.TapObject("T_textarea");
		f.Until(() => false, 30);
		f.Host.Text("BRAVO");
		Assert.True(f.Until(() => f.Shows("\"BRAVO\"")), Log());
		Assert.True(f.TapUntil(() => f.TextOf("text_teamname") == "BRAVO", "T_btn_dialog_ok"), Log());
		Assert.Equal("BRAVO", (string)f.State()["team"][0]["team_name"]);
	}
}
