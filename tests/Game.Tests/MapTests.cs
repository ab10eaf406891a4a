using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The map (J38-J40): a sortie's Map.Start as the sortie screen makes it from the garage top, then the scene Map; the
// squares of res/json/map/1001.json (quest 1) in their order: 0 start, 1 encounter, 2 box, ..., 7 box, 8 goal.
public class MapTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public MapTests(StartFixture fixture) { f = fixture; }

	/// <summary>Runs the game's wait for an API answer (its callbacks run there) to its end.</summary>
	bool Api(IEnumerator wait)
	{
		bool done = false;
		GL.StartCoroutine(Then(wait, () => done = true));
		return f.Until(() => done);
	}

	static IEnumerator Then(IEnumerator wait, Action done)
	{
		yield return GL.StartCoroutine(wait);
		done();
	}

	/// <summary>The map's squares as `show` lists them (the map camera's first), in the map file's order.</summary>
	List<Vector2> Squares()
	{
		List<Vector2> list = new List<Vector2>();
		foreach (Match m in Regex.Matches(f.Host.Show(), @"^  piece01\(Clone\) \((-?\d+), (-?\d+)\)$", RegexOptions.Multiline))
		{
			list.Add(new Vector2(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)));
		}
		return list;
	}

	void Tap(Vector2 p) { f.Host.Tap(p.x, p.y); }

	/// <summary>A player past the tutorial with its first character (as Tutorial.SetGender gives it) sorties on
	/// quest 1: Map.Start, then the scene Map with its squares on screen.</summary>
	List<Vector2> ToMap()
	{
		f.GarageTop();
		Assert.True(Api(AGAPI.Tutorial.SetGender(1).WaitForAPI()));
		GL.m_map.m_quest_id = 1;
		Assert.True(Api(AGAPI.Map.Start(1, UserWork.CurrentTeamId).WaitForAPI()));
		UT.ChangeScene("Map", false);
		Assert.True(f.Until(() => Squares().Count >= 9 && f.Shows("T_btn_tn_menu")));
		f.Until(() => false, 60);
		return Squares();
	}

	[Fact]
	public void J38TappingASquareMovesTheTankThereAndAnEncounterStartsTheBattle()
	{
		List<Vector2> sq = ToMap();
		LitJson.JsonData p = f.State();
		Assert.Equal(20 - 5, (int)p["fuel"]);
		Assert.Equal(1, (int)p["map_start"]["quest_id"]);
		// A square not next to a reached one: the tank stays.
		Tap(sq[2]);
		f.Until(() => false, 60);
		Assert.Contains("tank01(Clone) (" + sq[0].x + ", ", f.Host.Show());
		// The box next to the start: the tank goes there and finds what the server put in it.
		LitJson.JsonData box = null;
		foreach (LitJson.JsonData d in p["map_start"]["map_detail"]["mass_drop_list"])
		{
			box = (int)d["quest_map_mass_id"] == 7 ? d : box;
		}
		Tap(sq[7]);
		Assert.True(f.Until(() => f.Shows(DATA.GetItemText((ushort)(int)box["item_id"], (uint)(int)box["item_count"]) + "を手に入れた")));
		Assert.Contains("tank01(Clone) (" + sq[7].x + ", ", f.Host.Show());
		Assert.True(f.TapUntil(() => !f.Shows("手に入れた")));
		// The encounter two squares back: the battle.
		f.Until(() => false, 60);
		Tap(sq[1]);
		Assert.True(f.Until(() => f.Host.Scene == "Battle"));
		Assert.Equal(1, GL.m_map.m_select);
	}
}
