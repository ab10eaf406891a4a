using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The battle (J41) as a map encounter starts it: Map.Start, the encounter's square, its seeds and the team's
// full SP set as Map sets them, then the scene Battle.
public class BattleTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public BattleTests(StartFixture fixture) { f = fixture; }

	static IEnumerator Then(IEnumerator routine, Action end)
	{
		yield return GL.StartCoroutine(routine);
		end();
	}

	/// <summary>Taps the button every 30 frames until the screen shows part (`show` is read only then); false after max frames.</summary>
	bool TapUntilShown(string part, string button, int max = 12000)
	{
		for (int n = 0; n < max; n += 30)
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

	[Fact]
	public void J41TheBattleRunsTheTurnsToTheWinAndBackToTheMap()
	{
		// A player past the tutorial with his first character in the team (as Tutorial.SetGender gives it).
		f.GarageTop();
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		GL.m_map.m_quest_id = 1;
		done = false;
		GL.StartCoroutine(Then(AGAPI.Map.Start(1, UserWork.CurrentTeamId).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
		GL.m_map.m_select = 1;
		GL.m_map.m_encount_id = 1;
		GL.m_map.m_btl_back_id = 1;
		GL.m_map.m_tank_sp[0] = 321;
		GL.m_map.m_btl_result = new System.Collections.Generic.List<AGBattleResult>();
		GL.m_mt_rand.SetSeed(7);
		UnityEngine.Random.seed = 7;
		UT.ChangeScene("Battle");
		Assert.True(f.Until(() => f.TextOf("sp_st01") == "321" && f.Shows("T_btn_battlego")));
		int serial = UserWork.CurrentTeam.member[0];
		uint exp = new valnetor.GDChara(serial).Experience;
		// Each fight sends the team's tank and the monsters in turn until the last monster falls: the win banner, then the
		// result with the exp and gold of the five monsters (three dogs at 10 and 20, two robot soldiers at 20 and 40).
		Assert.True(TapUntilShown("T_btn_btlrs_next", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
		Assert.Equal("70", f.TextOf("num_btl_pt"));
		Assert.Equal("140", f.TextOf("num_btl_G"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		Assert.Equal(exp + 70, new valnetor.GDChara(serial).Experience);
		Assert.Equal(1, GL.m_map.m_btl_result[GL.m_map.m_btl_result.Count - 1].result);
	}
}
