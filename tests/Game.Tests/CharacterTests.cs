using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The characters (J20-J23) from the garage top's menu (37). A player past the tutorial has none: the edit of his server
// file gives him characters (itemlist.json 26-29, character.json's skills), as the README says.
public abstract class CharacterTests
{
	protected readonly StartFixture f;

	protected CharacterTests(StartFixture fixture) { f = fixture; }

	/// <summary>A character of item_no at level lv with its skills (id, level pairs) in the player's file, as the server
	/// makes one; its serial.</summary>
	internal static int Give(LitJson.JsonData p, int itemNo, int lv, params int[] skills)
	{
		LitJson.JsonData c = LitJson.JsonMapper.ToObject(p["parts_list"][0].ToJson());
		int serial = (int)p["next_serial"] + 1;
		p["next_serial"] = serial;
		c["user_item_serial"] = serial;
		c["item_no"] = itemNo;
		c["item_lv"] = lv;
		c["item_para_1_0"] = itemNo;
		c["item_para_1_3"] = 0;
		for (int i = 0; i < 3; i++)
		{
			c["item_para_2_" + i] = i * 2 < skills.Length ? skills[i * 2] : 0;
			c["item_para_3_" + i] = i * 2 < skills.Length ? skills[i * 2 + 1] : 0;
		}
		p["parts_list"].Add(c);
		return serial;
	}

	/// <summary>The list's row that shows the character's name (its place on screen).</summary>
	protected Match Row(string name)
	{
		return Regex.Match(f.Host.Show(), "^  list03_charaname \\((-?\\d+), (-?\\d+)\\) \"" + name + "\"$", RegexOptions.Multiline);
	}

	protected void TapRow(string name, bool second = false)
	{
		Match m = second ? Row(name).NextMatch() : Row(name);
		Assert.True(m.Success, name);
		f.Host.Tap(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
		f.Until(() => false, 30);
	}

	/// <summary>Taps the button (up to ten times) until cond holds; fails with what the screen shows.</summary>
	protected void Tap(string button, Func<bool> cond)
	{
		for (int i = 0; i < 10 && !cond(); i++)
		{
			f.Host.TapObject(button);
			f.Until(cond, 120);
		}
		Assert.True(cond(), button + "\n" + f.Host.Show() + string.Join("\n", f.Host.Errors));
	}

	/// <summary>Taps empty space (up to twenty times) until cond holds, as a player ends an effect.</summary>
	protected void TapSpace(Func<bool> cond)
	{
		for (int i = 0; i < 20 && !cond(); i++)
		{
			f.Host.Tap(10, 10);
			f.Until(cond, 60);
		}
		Assert.True(cond(), f.Host.Show() + string.Join("\n", f.Host.Errors));
	}

	/// <summary>The garage top with the soldier (Lv 3), the mechanic and the hunter (its two skills); their serials.</summary>
	protected int[] ToCharacters(Action<LitJson.JsonData> edit = null)
	{
		int[] serials = new int[3];
		f.GarageTop(p => { serials[0] = Give(p, 26, 3, 1, 1); serials[1] = Give(p, 27, 1, 2, 1); serials[2] = Give(p, 28, 1, 1, 2, 3, 1); if (edit != null) { edit(p); } });
		// The list opens at the newest, the hunter.
		Tap("T_btn_gmenu_chara", () => f.Shows("T_keyL_big"));
		Assert.True(f.Until(() => f.TextOf("charapage_katagaki") == "ハンターハンター", 300), f.Host.Show() + string.Join("\n", f.Host.Errors));
		return serials;
	}

	internal static LitJson.JsonData Part(LitJson.JsonData p, int serial)
	{
		foreach (LitJson.JsonData part in p["parts_list"])
		{
			if ((int)part["user_item_serial"] == serial)
			{
				return part;
			}
		}
		return null;
	}
}

// J20: the list and the lock, in a game of its own (a screen left open does not carry into the next job).
public class CharacterListTests : CharacterTests, IClassFixture<StartFixture>
{
	public CharacterListTests(StartFixture fixture) : base(fixture) { }

	[Fact]
	public void J20TheListShowsTheCharactersAndTheKeyLocksOne()
	{
		int[] s = ToCharacters();
		foreach (string name in new[] { "ソルジャー", "メカニック", "ハンター" })
		{
			Assert.True(Row(name).Success, name);
		}
		// Its first skill's details: Lv 2's value (character_skill_lvdata.json's data[2]).
		Assert.True(f.TapUntil(() => f.TextOf("charapage_skillname01L") == "ねらいうち", "T_btn_charagamen_skill01"), f.Host.Show());
		Assert.Contains("威力が12%上がる", f.TextOf("charapage_skilltext01"));
		// A tap closes it; the key locks the hunter: the list's record of it says so and the server keeps it.
		f.Host.Tap(10, 10);
		f.Until(() => false, 30);
		Assert.True(f.Host.TapObject("T_keyL_big"));
		Assert.True(f.Until(() => UserWork.GetParts(s[2]).HasPossessFlag2, 600), string.Join("\n", f.Host.Errors));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0, 300));
		Assert.NotEqual(0, (int)Part(f.State(), s[2])["possess_flag"] & 2);
		Assert.Equal(0, (int)Part(f.State(), s[0])["possess_flag"] & 2);
		// The soldier's row gives his job (character.json's job as GDChara.JobName reads it).
		Match m = Row("ソルジャー");
		Assert.Contains("list03_charajob (" + m.Groups[1] + ", " + m.Groups[2] + ") \"ソルジャー\"", f.Host.Show());
	}
}

// J21: the level up, in a game of its own (a screen left open does not carry into the next job).
public class CharacterLevelUpTests : CharacterTests, IClassFixture<StartFixture>
{
	public CharacterLevelUpTests(StartFixture fixture) : base(fixture) { }

	[Fact]
	public void J21TheSoldierRaisesTheHunterButTheLockedMechanicIsNoMaterial()
	{
		// The mechanic locked (J20).
		int[] s = ToCharacters(p => p["parts_list"][p["parts_list"].Count - 2]["possess_flag"] = 3);
		Tap("T_btn_kyoukagousei_s", () => f.Shows(" T_btn_kyoukagousei ("));
		Tap("T_icon_sozaislctR_parts01", () => f.Shows("T_btn_2L_kettei"));
		f.Until(() => false, 60);
		// The locked mechanic is refused, the soldier taken: one material.
		TapRow("メカニック");
		TapRow("ソルジャー");
		Tap("T_btn_2L_kettei", () => f.TextOf("charapage_slctbunshi") == "1");
		// Taken out again by a touch on its slot, the soldier (Lv 3) takes all its exp with it; then it is taken again.
		Assert.NotEqual("0", f.TextOf("charapage_successnum"));
		Tap("T_icon_sozaislctR_parts01", () => f.TextOf("charapage_slctbunshi") == "0");
		Assert.Equal("0", f.TextOf("charapage_successnum"));
		Tap("T_icon_sozaislctR_parts01", () => f.Shows("T_btn_2L_kettei"));
		f.Until(() => false, 60);
		TapRow("ソルジャー");
		Tap("T_btn_2L_kettei", () => f.TextOf("charapage_slctbunshi") == "1");
		// Rare materials ask first; then Custom.CharaSynthesis and its effect, played through untouched (its clips, art missing,
		// end at once): a tap at its end closes it, the level up shows.
		Tap("T_btn_kyoukagousei", () => f.Shows("T_btn_dialog_ok"));
		Tap("T_btn_dialog_ok", () => f.Shows("for GouseiTypeA"));
		f.Until(() => false, 120);
		TapSpace(() => f.TextOf("chara_Lvup_level_af") != null);
		Assert.Equal("1", f.TextOf("chara_Lvup_level_bf"));
		Assert.Equal("2", f.TextOf("chara_Lvup_level_af"));
		LitJson.JsonData state = f.State();
		Assert.Equal(2, (int)Part(state, s[2])["item_lv"]);
		Assert.Null(Part(state, s[0]));
		Assert.NotNull(Part(state, s[1]));
		// The window's close button (64): back at the level up's screen, the base without materials.
		Tap("T_btn_LvUP_close", () => !f.Shows("chara_Lvup_level_af") && f.Shows(" T_btn_kyoukagousei ("));
		Assert.Equal("0", f.TextOf("charapage_slctbunshi"));
	}
}

// J22: the skill add, in a game of its own (a screen left open does not carry into the next job).
public class CharacterSkillAddTests : CharacterTests, IClassFixture<StartFixture>
{
	public CharacterSkillAddTests(StartFixture fixture) : base(fixture) { }

	[Fact]
	public void J22TheMechanicTeachesTheHunterRepairInItsThirdSlot()
	{
		int[] s = ToCharacters();
		int gold = (int)f.State()["user_admin"]["gold"];
		Tap("T_btn_tokugihuka_s", () => f.Shows("T_jyodan_slct_mae"));
		f.Until(() => false, 60);
		// The slot: the third, empty.
		f.Host.TapObject("T_jyodan_slct_mae");
		f.Until(() => false, 60);
		f.Host.TapObject("T_btn_tokugilvup_tokugisentaku_skill03");
		f.Until(() => false, 60);
		// The teacher: the mechanic (修理); the cost by the hunter's rarity.
		Tap("T_gedan_slct_mae", () => f.Shows("list_charamain_area"));
		f.Until(() => false, 60);
		TapRow("メカニック");
		Assert.True(f.Until(() => f.TextOf("kuruma_hiyou_num") == "30000", 300), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// A support from the list that picks several at once: the soldier; decided, the chance's plus shows.
		Tap("T_btn_tokugihuka_support", () => f.Shows("list_charaslct01_area"));
		f.Until(() => Row("ソルジャー").Success);
		f.Until(() => false, 60);
		TapRow("ソルジャー");
		Tap("T_btn_2L_kettei", () => f.Shows(" T_btn_tokugigousei_tokugihuka ("));
		Assert.Equal("10", f.TextOf("charapage_seikounumplus"));
		// Taken out again in the list, which is then left by its back button: its plus goes with it; then it is taken again.
		Tap("T_btn_tokugihuka_support", () => f.Shows("list_charaslct01_area"));
		f.Until(() => false, 60);
		TapRow("ソルジャー");
		f.Host.Tap(48, 600);
		Assert.True(f.Until(() => f.Shows(" T_btn_tokugigousei_tokugihuka ("), 300), f.Host.Show());
		Assert.Equal("0", f.TextOf("charapage_seikounumplus"));
		Tap("T_btn_tokugihuka_support", () => f.Shows("list_charaslct01_area"));
		f.Until(() => false, 60);
		TapRow("ソルジャー");
		Tap("T_btn_2L_kettei", () => f.Shows(" T_btn_tokugigousei_tokugihuka ("));
		Assert.Equal("10", f.TextOf("charapage_seikounumplus"));
		// Rare characters ask first; then Custom.CharaSkillLearn and its effect, the support flying in, played through
		// untouched (its clips, art missing, end at once): a tap at its end closes it.
		Tap("T_btn_tokugigousei_tokugihuka", () => f.Shows("T_btn_dialog_ok") || f.Shows("for GouseiTypeB"));
		if (f.Shows("T_btn_dialog_ok"))
		{
			Tap("T_btn_dialog_ok", () => f.Shows("for GouseiTypeB"));
		}
		f.Until(() => false, 300);
		Assert.Equal("特技「修理」が付加された！", f.TextOf("mozi_skill_up"));
		LitJson.JsonData state = f.State();
		Assert.Equal(2, (int)Part(state, s[2])["item_para_2_2"]);
		Assert.Null(Part(state, s[1]));
		Assert.Null(Part(state, s[0]));
		Assert.Equal(gold - 30000, (int)state["user_admin"]["gold"]);
		TapSpace(() => f.Shows("T_jyodan_slct_mae") && !f.Shows("for Gousei"));
	}
}

// J23: the skill level up, in a game of its own (a screen left open does not carry into the next job).
public class CharacterSkillLevelUpTests : CharacterTests, IClassFixture<StartFixture>
{
	public CharacterSkillLevelUpTests(StartFixture fixture) : base(fixture) { }

	[Fact]
	public void J23AHunterRaisesTheHuntersFirstSkill()
	{
		// A second hunter, the newest (the base): its ねらいうち at Lv 9, to the last level (10; character_skill_lvdata.json's
		// data[10]).
		int hunter = 0;
		int[] s = ToCharacters(p => hunter = Give(p, 28, 1, 1, 9, 3, 1));
		Tap("T_btn_tokugilvup_s", () => f.Shows("T_jyodan_slct_mae"));
		f.Until(() => false, 60);
		// The skill: its first slot.
		f.Host.TapObject("T_jyodan_slct_mae");
		f.Until(() => false, 60);
		f.Host.TapObject("T_btn_tokugilvup_tokugisentaku_skill01");
		f.Until(() => false, 60);
		// The material: the list shows the base's job only; the other hunter, below the base.
		Tap("T_gedan_slct_mae", () => f.Shows("list_charajoblimit_area"));
		f.Until(() => false, 60);
		// The mechanic's row, hidden (another job), takes no tap.
		TapRow("メカニック");
		Assert.True(f.Shows("list_charajoblimit_area"), f.Host.Show());
		TapRow("ハンター", true);
		Assert.True(f.Until(() => !f.Shows("list_charajoblimit_area"), 300), f.Host.Show());
		Assert.Equal("狙いすました一撃で、威力が26%上がる。", f.TextOf("charapage_skilltext01"));
		// Rare materials ask first; then Custom.CharaSkillUp and its effect.
		Tap("T_btn_tokugilvup_tokugilvup", () => f.Shows("T_btn_dialog_ok"));
		Tap("T_btn_dialog_ok", () => f.TextOf("mozi_skill_up") != null);
		Assert.Equal("特技「ねらいうち」のレベルが上昇した！", f.TextOf("mozi_skill_up"));
		LitJson.JsonData state = f.State();
		Assert.Equal(10, (int)Part(state, hunter)["item_para_3_0"]);
		Assert.Null(Part(state, s[2]));
		// The effect ends: its camera goes and touches come back.
		TapSpace(() => f.Shows("T_jyodan_slct_mae") && !f.Shows("for Gousei"));
	}
}
