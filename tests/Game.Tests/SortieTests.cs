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
	}
}
