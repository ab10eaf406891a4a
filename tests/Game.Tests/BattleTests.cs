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

	[Fact]
	public void J41TheBattleBuildsTheTeamAndShowsItsSp()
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
		GL.m_mt_rand.SetSeed(7);
		UnityEngine.Random.seed = 7;
		UT.ChangeScene("Battle");
		Assert.True(f.Until(() => f.TextOf("sp_st01") == "321" && f.Shows("T_btn_battlego")));
	}
}
