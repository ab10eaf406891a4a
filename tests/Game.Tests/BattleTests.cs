using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle (J41) and what follows a defeat or the turn limit (J42) as a map encounter starts it: Map.Start, the
// encounter's square, its seeds, the team's SP and the map's logs set as Map sets them, then the scene Battle.
public class BattleTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public BattleTests(StartFixture fixture) { f = fixture; }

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

	/// <summary>The battle as a map encounter starts it: a player past the tutorial with his first character in the team (as
	/// Tutorial.SetGender gives it), the map started, the encounter's square, its seeds, the team's SP and the map's logs set as Map
	/// sets them; until the fight button shows with the SP.</summary>
	void StartBattle(Action<LitJson.JsonData> edit = null, Action data = null)
	{
		f.Player(edit);
		GL.m_map.m_quest_id = 1;
		Assert.True(f.Api(AGAPI.Map.Start(1, UserWork.CurrentTeamId).WaitForAPI()));
		GL.m_map.m_select = 1;
		GL.m_map.m_encount_id = 1;
		GL.m_map.m_btl_back_id = 1;
		GL.m_map.m_tank_sp[0] = 321;
		GL.m_map.m_pass_mass = new List<AGPassingMass>();
		GL.m_map.m_btl_result = new List<AGBattleResult>();
		GL.m_map.m_enemy_destroy = new List<AGEnemyDestroy>();
		GL.m_map.m_enemy_drop_result = new List<AGEnemyDropResult>();
		GL.m_map.m_card_get = new List<AGTrumpCardGet>();
		GL.m_map.m_card_mix = new List<AGTrumpCardMix>();
		GL.m_map.m_card_use = new List<AGTrumpCardUse>();
		GL.m_map.m_item_use = new List<AGItemUse>();
		GL.m_map.m_sp_max = new List<AGSpMax>();
		GL.m_map.m_continue = new List<AGContinue>();
		GL.m_map.m_story_drop = new List<AGStoryDrop>();
		GL.m_map.m_enemy_drop_roll = new List<AGEnemyDropRoll>();
		GL.m_map.m_skill_cnt = 0;
		GL.m_mt_rand.SetSeed(7);
		UnityEngine.Random.seed = 7;
		if (data != null)
		{
			data();
		}
		UT.ChangeScene("Battle");
		Assert.True(f.Until(() => f.TextOf("sp_st01") == "321" && f.Shows("T_btn_battlego")));
	}

	[Fact]
	public void J41TheBattleRunsTheTurnsToTheWinAndBackToTheMap()
	{
		// The map keeps its logs across the battle as it does once the tank has moved (GL.SaveMap(true)).
		StartBattle(null, () => GL.m_map.m_init = true);
		int serial = UserWork.CurrentTeam.member[0];
		uint exp = new valnetor.GDChara(serial).Experience;
		// Battle speed 2 from the battle's options: a skill's cut-in stops the time (Time.timeScale 0) and ends with its animation.
		mm4.GameConfig before = mm4.g_config.Clone();
		Assert.True(f.TapUntil(() => f.Host.Show().Contains("for Scroll"), "T_btn_battleset"));
		f.Until(() => false, 30);
		f.Host.TapObject("T_btn_config_speed2");
		f.Until(() => false, 10);
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_config_speed2"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => BattleMMS.m_cutin_mode == 1));
		// The soldier's ねらいうち (Lv 1: fires at 30%) fires in the third turn: its cut-in (seen frame by frame: it ends by itself,
		// untouched), then the tank's shot with the skill's bonus to its critical rate (character_skill_lvdata.json's data[1]).
		int n = 0;
		Assert.True(f.Until(() =>
		{
			if (++n % 30 == 0)
			{
				f.Host.TapObject("T_btn_battlego");
			}
			return f.Shows("chara_cutin_word(Clone)");
		}), f.Log());
		Assert.Equal(10, mm4.btl_para[9].kaisin2);
		Assert.Equal(1, GL.m_map.m_skill_cnt);
		// Each fight sends the team's tank and the monsters in turn until the last monster falls: the win banner, then the
		// result with the exp and gold of the five monsters (three dogs at 10 and 20, two robot soldiers at 20 and 40).
		Assert.True(TapUntilShown("T_btn_btlrs_next", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
		Assert.Equal("70", f.TextOf("num_btl_pt"));
		Assert.Equal("140", f.TextOf("num_btl_G"));
		// A monster dropped a recovery capsule (the map's enemy table, seed 7): its box flies to the result's first place. The
		// kills and the drop are logged for the map's result.
		Assert.True(f.Until(() => f.TextOf("dropitemname01") == "回復カプセル"), f.Log());
		Assert.Equal(3, GL.m_map.m_enemy_drop_result[0].item_id);
		Assert.Equal(5, GL.m_map.m_enemy_destroy.Sum(d => d.destroy_count));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		Assert.Equal(exp + 70, new valnetor.GDChara(serial).Experience);
		Assert.Equal(1, GL.m_map.m_btl_result[GL.m_map.m_btl_result.Count - 1].result);
		// The map given up, its result sends the skill's count: the records' skill count.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_maptop_yameru"), "T_btn_tn_menu"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "T_btn_maptop_yameru"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_dialog_ok"));
		Assert.Equal(1, (int)f.State()["glory"]["skill_invocation"]);
		mm4.g_config = before;
		before.Save();
	}

	[Fact]
	public void J42ADefeatOffersToContinueForCoinsOrToGiveUp()
	{
		// The monsters of this encounter made strong in the downloaded data, as a test-only row would: they break the tank
		// and bring the crew down in the first turn. The player has 12 coins.
		ushort[] kougeki = null;
		try
		{
			StartBattle(p => { p["user_admin"]["platinum_coin_free"] = 12; p["user_admin"]["platinum_coin"] = 0; }, () =>
			{
				kougeki = new[] { DATA.MON_DATA[1].kougeki, DATA.MON_DATA[2].kougeki };
				DATA.MON_DATA[1].kougeki = DATA.MON_DATA[2].kougeki = 999;
			});
			Assert.True(TapUntilShown("T_btn_exte_continue", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
			Assert.Equal("12", f.TextOf("exte_pcoin_num"));
			Assert.Equal("0", f.TextOf("sp_st01"));
			// Continue: the server takes 10 coins and the fight goes on with the SP full (the panel shows it); lost again, give up
			// goes to the garage.
			Assert.True(f.TapUntil(() => !f.Shows("T_btn_exte_continue"), "T_btn_exte_continue"));
			Assert.True(f.Until(() => f.State()["user_admin"]["platinum_coin_free"].ToString() == "2"));
			Assert.True(f.Until(() => f.TextOf("sp_st01") == "600"), f.TextOf("sp_st01"));
			Assert.True(TapUntilShown("T_btn_exte_giveup", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
			Assert.Equal("2", f.TextOf("exte_pcoin_num"));
			// Too few coins now: the screen's own check opens the coin shop's question; no buys nothing and comes back.
			Assert.True(f.TapUntil(() => f.Shows("プラチナコインが不足しています。"), "T_btn_exte_continue"), string.Join("\n", f.Host.Errors));
			Assert.True(f.TapUntil(() => f.Shows("T_btn_exte_giveup") && !f.Shows("プラチナコインが不足しています。"), "T_btn_dialog_cancel"));
			Assert.Equal("2", f.State()["user_admin"]["platinum_coin_free"].ToString());
			Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_exte_giveup"));
			// The map's result went to the server with the lost battle: the map is over, the coins stay taken.
			Assert.True(f.Until(() => f.State()["map_start"] == null));
			Assert.Equal("2", f.State()["user_admin"]["platinum_coin_free"].ToString());
		}
		finally
		{
			if (kougeki != null)
			{
				DATA.MON_DATA[1].kougeki = kougeki[0];
				DATA.MON_DATA[2].kougeki = kougeki[1];
			}
		}
	}

	[Fact]
	public void J42TheTurnLimitOffersMoreTurnsForFuel()
	{
		// The encounter limited to one turn in the downloaded data, as a test-only row would; the monsters outlast it. The map
		// keeps its logs across the battle as it does once the tank has moved (GL.SaveMap(true)). The soldier in team 0 has no
		// skill (ねらいうち's extra shots would end the fight within the turns).
		byte turn = 0;
		try
		{
			StartBattle(p => { p["team"][0]["set_character_1"] = CharacterTests.Give(p, 26, 1); p["gender_item_id"] = 26; }, () =>
			{
				turn = DATA.ENC_DATA[1].turn;
				DATA.ENC_DATA[1].turn = 1;
				GL.m_map.m_init = true;
			});
			int fuel = (int)f.State()["fuel"];
			Assert.True(TapUntilShown("T_btn_over_continue", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
			// More turns: Map.QuestContinueTurn takes the quest's continue_fuel (3); the fight button is back.
			Assert.True(f.TapUntil(() => !f.Shows("T_btn_over_continue"), "T_btn_over_continue"));
			Assert.True(f.Until(() => (int)f.State()["fuel"] == fuel - 3));
			Assert.True(f.Until(() => f.Shows("T_btn_battlego")));
			// The monsters outlast those too. Giving up at the banner throws away what the battle got: the result shows no exp, gold
			// or loot, though its kills are logged. The map given up, its result pays none of them.
			LitJson.JsonData before = f.State();
			Assert.True(TapUntilShown("T_btn_over_giveup", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
			Assert.True(f.TapUntil(() => f.Shows("T_btn_btlrs_next"), "T_btn_over_giveup"));
			Assert.Equal("0", f.TextOf("num_btl_pt"));
			Assert.Equal("0", f.TextOf("num_btl_G"));
			Assert.Equal("戦利品なし", f.TextOf("dropitemname_none"));
			Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
			Assert.NotEmpty(GL.m_map.m_enemy_destroy);
			Assert.True(f.TapUntil(() => f.Shows("T_btn_maptop_yameru"), "T_btn_tn_menu"));
			Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "T_btn_maptop_yameru"));
			Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_dialog_ok"));
			LitJson.JsonData p = f.State();
			Assert.Equal((int)before["user_admin"]["exp"], (int)p["user_admin"]["exp"]);
			Assert.Equal((int)before["user_admin"]["gold"], (int)p["user_admin"]["gold"]);
			Assert.Equal(0, p["monster_zukan"].Count);
		}
		finally
		{
			DATA.ENC_DATA[1].turn = turn;
		}
	}

	[Fact]
	public void J41TheItemButtonRecoversAVehiclesSp()
	{
		// The player holds two recovery capsules (SP 100); the tank is at 321 of 600.
		StartBattle(p => { p["item_list"].Clear(); LitJson.JsonData it = new LitJson.JsonData(); it["__class"] = "AGItem"; it["item_id"] = 3; it["count"] = 2; p["item_list"].Add(it); });
		Assert.True(f.TapUntil(() => f.TextOf("itemname") == "回復カプセル", "T_btn_item"), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.TextOf("5kirihuda_text_ue01") == "回復カプセル", "kirihuda"));
		f.Host.SlideObject("kirihuda", 0, 200);
		Assert.True(f.Until(() => f.TextOf("text_btn01_num01") == "321"), string.Join("\n", f.Host.Errors));
		// The first vehicle: the capsule's act (attack type 216) gives the tank 100 SP in the fight (the SP panel), one capsule
		// used and logged for the map's result; back to the fight button.
		Assert.True(f.TapUntil(() => !f.Shows("itemname"), "T_btn_item_command01"), string.Join("\n", f.Host.Errors));
		Assert.True(f.Until(() => f.TextOf("sp_st01") == "421" && f.Shows("T_btn_battlego")), string.Join("\n", f.Host.Errors));
		Assert.Equal(1, UserWork.GetItemNum(3));
		Assert.Equal(3, GL.m_map.m_item_use[0].item_id);
	}

	[Fact]
	public void J41TheTrumpCardButtonUsesTheMapsCard()
	{
		// The player holds one card (res/server/new_player.json): fire, level 1.
		StartBattle();
		Assert.True(f.TapUntil(() => f.Shows("window_5kirihuda"), "T_btn_kirihuda"), string.Join("\n", f.Host.Errors));
		// The screen's own check: a flick on a card not selected plays nothing.
		f.Host.SlideObject("kirihuda", 0, 200);
		f.Until(() => false, 60);
		Assert.True(f.Shows("window_5kirihuda"));
		// The card selected shows its name; a flick up plays it: its effect, then the fight button again.
		Assert.True(f.TapUntil(() => f.TextOf("5kirihuda_text_ue01") == "切り札：ファイア", "kirihuda"));
		f.Host.SlideObject("kirihuda", 0, 200);
		Assert.True(f.Until(() => !f.Shows("window_5kirihuda")), string.Join("\n", f.Host.Errors));
		Assert.True(f.Until(() => GL.m_map.m_card_use.Count == 1 && f.Shows("T_btn_battlego")), string.Join("\n", f.Host.Errors));
		// Its act (attack type 215) raised the party's attack by the card's 20% at level 1.
		Assert.Equal(20, mm4.kougeki_hosei);
		// The card left the map's cards and its use is logged for the map's result (Map.Result sends both).
		Assert.Equal(11, GL.m_map.m_card_use[0].card_row);
		Assert.Equal(0, UserWork.GetKirifudaNum());
		Assert.Equal(0, UserWork.Cards[0].card_row);
	}

	[Fact]
	public void J41ATapOnAnotherCardWhileTheFlickedCardFliesOutPlaysTheFlickedCard()
	{
		// The player holds two fire cards, levels 1 and 2; the first is selected and flicked up, the second tapped at once.
		StartBattle(p =>
		{
			p["user_card"].Clear();
			for (int i = 0; i < 2; i++)
			{
				LitJson.JsonData c = new LitJson.JsonData();
				c["__class"] = "AGCard"; c["card_id"] = i; c["card_row"] = 11; c["card_lv"] = i + 1;
				p["user_card"].Add(c);
			}
		});
		Assert.True(f.TapUntil(() => f.Shows("window_5kirihuda"), "T_btn_kirihuda"), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.TextOf("kirihuda_small_level") == "1", "kirihuda"));
		f.Host.SlideObject("kirihuda", 0, 200);
		f.Host.TapObject("kirihuda", 1);
		Assert.True(f.Until(() => GL.m_map.m_card_use.Count == 1 && f.Shows("T_btn_battlego")), string.Join("\n", f.Host.Errors));
		// The flicked card played (20% at level 1); the level 2 card stays.
		Assert.Equal(0, GL.m_map.m_card_use[0].card_id);
		Assert.Equal(20, mm4.kougeki_hosei);
		Assert.Equal(2, UserWork.GetKirifuda2(0).lv);
	}
}
