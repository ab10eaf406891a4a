using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The map (J38-J40): a sortie's Map.Start as the sortie screen makes it from the garage top, then the scene Map; the
// squares of res/json/map/1001.json (quest 1) in their order: 0 start, 1 encounter, 2 box, ..., 7 box, 8 goal, 9 card.
public class MapTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public MapTests(StartFixture fixture) { f = fixture; }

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
	/// quest 1: Map.Start (the server's draws from the seed where one is given), then the scene Map with its squares on screen.</summary>
	List<Vector2> ToMap(Action<LitJson.JsonData> edit = null, int quest = 1, int seed = 0)
	{
		f.Player(edit);
		if (seed != 0)
		{
			typeof(GameServer.Server).GetProperty("Rand").SetValue(null, new System.Random(seed));
		}
		GL.m_map.m_quest_id = quest;
		Assert.True(f.Api(AGAPI.Map.Start(quest, UserWork.CurrentTeamId).WaitForAPI()));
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
		Assert.Equal(20 - DATA.QUEST_DATA[1].use_fuel, (int)p["fuel"]);
		Assert.Equal(1, (int)p["map_start"]["quest_id"]);
		// A square not next to a reached one: the tank stays.
		Tap(sq[2]);
		f.Until(() => false, 60);
		Assert.Contains("tank01(Clone) (" + sq[0].x + ", ", f.Host.Show());
		// The box next to the start: the tank goes there and finds what the server put in it.
		OpenBox(sq);
		Assert.Contains("tank01(Clone) (" + sq[7].x + ", ", f.Host.Show());
		// The encounter two squares back: the battle, won.
		Tap(sq[1]);
		Assert.True(f.Until(() => f.Host.Scene == "Battle"));
		Assert.Equal(1, GL.m_map.m_select);
		sq = Win();
		// The strong encounter (square 3) past it: its effect (ui_encount_kaiten) plays to its end, then its battle, won.
		Tap(sq[3]);
		Assert.True(f.Until(() => f.Host.Scene == "Battle"), f.Log());
		Assert.Equal(3, GL.m_map.m_select);
		sq = Win();
		// The trader (square 4): her talk, then what the server put there shown as a find; its OK, her thanks.
		LitJson.JsonData trade = Drop(4);
		Tap(sq[4]);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tanchiki_ok")), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("ありがとうございました"), "T_btn_tanchiki_ok"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("ありがとうございました")));
		f.Until(() => false, 60);
		// The boss (square 5) past the box at square 2: its effect (ui_encount_break) to its end, the battle won, the map's
		// results to the garage: Map.Result brings the trader's item home.
		OpenBox(Squares(), 2);
		Tap(Squares()[5]);
		Assert.True(f.Until(() => f.Host.Scene == "Battle"), f.Log());
		Assert.Equal(5, GL.m_map.m_select);
		Win(false);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_close"), "T_btn_maprs_garage"), f.Log());
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_close"));
		Assert.Equal(Count(p["item_list"], "item_id", (int)trade["item_id"]) + (int)trade["item_count"], Count(f.State()["item_list"], "item_id", (int)trade["item_id"]));
	}

	/// <summary>The battle's fight button until the win's result, its next (the banner and the result's show waited through);
	/// back on the map, its squares as they show.</summary>
	List<Vector2> Win(bool map = true)
	{
		int n = 0;
		Assert.True(f.Until(() => (++n % 30 != 0 || !f.Host.TapObject("T_btn_battlego")) && f.Shows("T_btn_btlrs_next"), 12000), f.Log());
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		Assert.True(f.Until(() => !map || Squares().Count >= 9 && f.Shows("T_btn_tn_menu")));
		f.Until(() => false, 60);
		return Squares();
	}

	static int Count(LitJson.JsonData items, string key, int id)
	{
		int n = 0;
		foreach (LitJson.JsonData it in items)
		{
			n += (int)it[key] == id ? (key == "item_no" ? 1 : (int)it["count"]) : 0;
		}
		return n;
	}

	/// <summary>What the server put on the square (map_detail.mass_drop_list).</summary>
	LitJson.JsonData Drop(int at)
	{
		LitJson.JsonData box = null;
		foreach (LitJson.JsonData d in f.State()["map_start"]["map_detail"]["mass_drop_list"])
		{
			box = (int)d["quest_map_mass_id"] == at ? d : box;
		}
		return box;
	}

	/// <summary>A box (the one next to the start, square 7): the tank goes there, its message is read and closed; what it held.</summary>
	LitJson.JsonData OpenBox(List<Vector2> sq, int at = 7)
	{
		LitJson.JsonData box = Drop(at);
		Tap(sq[at]);
		Assert.True(f.Until(() => f.Shows(DATA.GetItemText((ushort)(int)box["item_id"], (uint)(int)box["item_count"]) + "を手に入れた")));
		Assert.True(f.TapUntil(() => !f.Shows("手に入れた")));
		// The tank settles on the square before the next tap.
		f.Until(() => false, 60);
		return box;
	}

	[Fact]
	public void J40ReachingTheGoalClearsTheMapAndTheResultsGoBackToTheGarage()
	{
		// The exp ticket (item 5, +50 %) in force, the love machine at level 1 (+1 % exp and gold) and the quest's guerrilla
		// bonuses exp and gold x3 (GUERRILLA_BONUS rows 1, 2) running.
		List<Vector2> sq = ToMap(p => { p["ticket"].Add(Ticket(5)); p["user_admin"]["lovemachine"] = 1; p["quest_guerrilla"] = Guerrilla(1, 1, 2); }, 1, 24);
		LitJson.JsonData before = f.State();
		LitJson.JsonData box = OpenBox(sq);
		// The encounter two squares back: the battle won, its exp and gold as it counted them (the ticket's and the love
		// machine's rates, then the guerrilla's) and the kills kept for the map's result, and (the server's seed 24) a monster's drop, the part
		// 20mm砲 (item 21) in its box "鉄の金庫"; the map again, centred on the tank.
		Tap(sq[1]);
		Assert.True(f.Until(() => f.Host.Scene == "Battle"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_btlrs_next"), "T_btn_battlego"), f.Log());
		int exp = int.Parse(f.TextOf("num_btl_pt"));
		Assert.True(f.Until(() => f.TextOf("dropitemname01") == "鉄の金庫"), f.Log());
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		Assert.True(f.Until(() => Squares().Count >= 9 && f.Shows("T_btn_tn_menu")));
		f.Until(() => false, 60);
		sq = Squares();
		QUEST_DATA quest = DATA.QUEST_DATA[1];
		// The goal next to the box: the clear, then the results: exp and gold got, the gold held (the box's, the battle's),
		// the level up with its fuel, the clear reward, the loot: the part's box (the player has had one: no show of it).
		Tap(sq[8]);
		Assert.True(f.Until(() => f.TextOf("num_maprs_pt") != null, 3000));
		Assert.Equal(quest.get_exp.ToString(), f.TextOf("num_maprs_pt"));
		Assert.Equal(quest.get_gold.ToString(), f.TextOf("num_maprs_G"));
		int gold = int.Parse(f.TextOf("num_maprs_gold_syo"));
		Assert.True(f.TapUntil(() => f.TextOf("class_new_num") == "2", "T_btn_maprs_next"));
		int fuel = int.Parse(f.TextOf("nenryou_new_num_bunshi")), fuelMax = int.Parse(f.TextOf("nenryou_new_num_bunbo"));
		Assert.True(f.TapUntil(() => f.TextOf("text_dropitem") == DATA.GetItemText((ushort)quest.special_reward_1_item_id, (uint)quest.special_reward_1_count), "T_btn_maprs_next"));
		Assert.True(f.TapUntil(() => f.Shows("icon_dropbox"), "T_btn_maprs_next"), f.Log());
		// Map.Result, Map.GetList; the last story quest says so; then the garage.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_close"), "T_btn_maprs_garage"), f.Log());
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_close"));
		LitJson.JsonData p = f.State();
		Assert.Equal((int)before["user_admin"]["exp"] + quest.get_exp + exp, (int)p["user_admin"]["exp"]);
		Assert.Equal(gold + quest.get_gold, (int)p["user_admin"]["gold"]);
		// The window counts the quest's exp only, the server the battle's too (README step 7): its class is higher, the fuel
		// filled as the window's, to the maximum of the garage's class.
		Assert.Equal(fuel + 2 * (UserWork.GetFuelMax() - fuelMax), (int)p["fuel"]);
		Assert.NotEqual(0, p["monster_zukan"].Count);
		Assert.Equal(1, (int)p["quest_progress"]["1"]);
		Assert.Equal(Count(before["item_list"], "item_id", (int)box["item_id"]) + (int)box["item_count"], Count(p["item_list"], "item_id", (int)box["item_id"]));
		Assert.Equal(Count(before["parts_list"], "item_no", quest.special_reward_1_item_id) + 1, Count(p["parts_list"], "item_no", quest.special_reward_1_item_id));
		Assert.Equal(Count(before["parts_list"], "item_no", 21) + 1, Count(p["parts_list"], "item_no", 21));
		Assert.Null(p["map_start"]);
		// J16's wanted quest (quest 3, a daily) cleared the same way: the capture result first, the wanted's name and reward.
		sq = ToMap(null, 3);
		OpenBox(sq);
		Tap(sq[8]);
		Assert.True(f.Until(() => f.TextOf("wanted_G1") != null, 3000), f.Log());
		Assert.Equal(DATA.QUEST_DATA[3].wanted_name, f.TextOf("wanted_name"));
		Assert.Equal(DATA.QUEST_DATA[3].get_gold.ToString(), f.TextOf("wanted_G1"));
		Assert.True(f.TapUntil(() => f.TextOf("num_maprs_G") == DATA.QUEST_DATA[3].get_gold.ToString(), "T_btn_btlrs_next001_ui"), f.Log());
		// A search quest (quest 2) cleared with its guerrilla mastery x2 (row 7) running: after the exp and gold its mastery,
		// 2 points of the 3 of its highest step, and the server counts them.
		sq = ToMap(p => p["quest_guerrilla"] = Guerrilla(2, 7), 2);
		OpenBox(sq);
		Tap(sq[8]);
		Assert.True(f.Until(() => f.TextOf("num_maprs_pt") != null, 3000));
		Assert.True(f.TapUntil(() => f.TextOf("jyukurennum_bunshi") == "2", "T_btn_maprs_next"), f.Log());
		Assert.Equal("3", f.TextOf("jyukurennum_bunbo"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_maprs_garage"), f.Log());
		Assert.Equal(2, (int)f.State()["quest_progress"]["2"]);
	}

	[Fact]
	public void J39TheMapMenuShowsTheLootAndGivingUpGoesBackToTheGarage()
	{
		ToMap();
		LitJson.JsonData before = f.State();
		Assert.True(f.TapUntil(() => f.TextOf("mapareaname") == DATA.QUEST_DATA[1].quest_name, "T_btn_tn_menu"));
		// The loot so far: none yet, one page.
		Assert.True(f.TapUntil(() => f.Shows("戦利品一覧"), "T_btn_maptop_senrihin"));
		Assert.Equal("1", f.TextOf("systemfont_page_bunbo"));
		Assert.True(f.TapUntil(() => !f.Shows("戦利品一覧"), "T_btn_1pageback"));
		// Give up: the screen asks first; cancel stays on the map.
		Assert.True(f.TapUntil(() => f.Shows("探索を途中であきらめた"), "T_btn_maptop_yameru"));
		Assert.True(f.TapUntil(() => !f.Shows("探索を途中であきらめた"), "T_btn_dialog_cancel"));
		Assert.Equal("Map", f.Host.Scene);
		Assert.True(f.TapUntil(() => f.Shows("探索を途中であきらめた"), "T_btn_maptop_yameru"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_dialog_ok"));
		// Map.Result with the give-up flag: the map is over, nothing cleared, the fuel stays spent.
		LitJson.JsonData p = f.State();
		Assert.Null(p["map_start"]);
		Assert.False(p["quest_progress"].ContainsKey("1"));
		Assert.Equal((int)before["user_admin"]["exp"], (int)p["user_admin"]["exp"]);
		Assert.Equal((int)before["fuel"], (int)p["fuel"]);
	}

	[Fact]
	public void J39TheMapMenuShowsTheTeamAndUsesATicket()
	{
		List<AGTicket> tickets = new List<AGTicket>(UserWork.Tickets);
		try
		{
			// The player holds two experience tickets.
			ToMap(p => { p["item_list"].Clear(); p["item_list"].Add(Item(5, 2)); });
			Assert.True(f.TapUntil(() => f.TextOf("mapareaname") == DATA.QUEST_DATA[1].quest_name, "T_btn_tn_menu"));
			// Status: the team formation to look at, its name and strength; back to the menu.
			Assert.True(f.TapUntil(() => f.TextOf("text_teamname") == UserWork.CurrentTeam.name, "T_btn_maptop_tuyosa"));
			Assert.Equal(UserWork.calcTeamCombatPower().ToString(), f.TextOf("text_teamsentounum"));
			// The slot's character (its upper touch area): its page with its title and name and level; back to the formation.
			valnetor.GDChara c = new valnetor.GDChara(UserWork.CurrentTeam.member[0]);
			Assert.True(f.TapUntil(() => f.TextOf("rental_chara_katagaki") == c.Title + c.Name, "cursor_ue"), f.Log());
			Assert.Equal(c.Level.ToString(), f.TextOf("rental_chara_Lvnum"));
			Assert.True(f.TapUntil(() => f.TextOf("text_teamname") != null, "T_btn_1pageback"));
			Assert.True(f.TapUntil(() => !f.Shows("text_teamname"), "T_btn_1pageback"));
			// Items: the ticket's card; selected, then flicked up: UserWork.UseTicket, the server's ticket runs.
			Assert.True(f.TapUntil(() => f.TextOf("itemname") == "経験値アップチケット", "T_btn_maptop_item"));
			Assert.Equal("2", f.TextOf("kirihuda03_level"));
			Assert.True(f.TapUntil(() => f.TextOf("5kirihuda_text_ue01") == "経験値アップチケット", "kirihuda"));
			f.Host.SlideObject("kirihuda", 0, 200);
			Assert.True(f.Until(() => f.State().ContainsKey("ticket") && f.State()["ticket"].Count == 1), string.Join("\n", f.Host.Errors));
			Assert.Equal(5, (int)f.State()["ticket"][0]["item_id"]);
			Assert.Equal(1, Count(f.State()["item_list"], "item_id", 5));
			Assert.True(f.Until(() => !f.Shows("itemname") && f.Shows("T_btn_maptop_item")));
		}
		finally
		{
			UserWork.Tickets = tickets;
		}
	}

	[Fact]
	public void J39CardFusionOnTheMapJoinsTwoCardsAndTheServerKeepsTheFusedCard()
	{
		// The player holds two fire cards, levels 1 and 2.
		ToMap(p => { p["user_card"].Clear(); p["user_card"].Add(Card(0, 11, 1)); p["user_card"].Add(Card(1, 11, 2)); });
		// The card tag opens the fusion: both cards, each with its check button.
		Assert.True(f.TapUntil(() => f.Shows("同じ切り札は、合成して"), "T_btn_kirihuda"), string.Join("\n", f.Host.Errors));
		f.Until(() => false, 60);
		// Each card's check button (the rows are clones of one prefab: the first, then the second of that name).
		Assert.True(f.Host.TapObject("btn_kirihuda_gousei", 0));
		f.Until(() => false, 30);
		// The screen's own check: fusion takes no touch while fewer than two cards are checked.
		f.Host.TapObject("T_btn_gousei_under");
		f.Until(() => false, 60);
		Assert.True(f.Shows("同じ切り札は、合成して"));
		Assert.True(f.Host.TapObject("btn_kirihuda_gousei", 1));
		f.Until(() => false, 30);
		// Fusion: the effect, then the window again with the one card of level 3.
		Assert.True(f.TapUntil(() => !f.Shows("同じ切り札は、合成して"), "T_btn_gousei_under"), string.Join("\n", f.Host.Errors));
		Assert.True(f.Until(() => f.Shows("同じ切り札は、合成して") && f.TextOf("kirihuda03_level") != null), string.Join("\n", f.Host.Errors));
		f.Until(() => false, 60);
		Assert.Single(Regex.Matches(f.Host.Show(), @"^  btn_kirihuda_gousei ", RegexOptions.Multiline));
		Assert.Equal("3", f.TextOf("kirihuda03_level"));
		Assert.True(f.TapUntil(() => !f.Shows("同じ切り札は、合成して"), "T_btn_cancel"));
		// Given up, Map.Result takes the cards home: the server file holds the one card of level 3.
		Assert.True(f.TapUntil(() => f.TextOf("mapareaname") != null, "T_btn_tn_menu"));
		Assert.True(f.TapUntil(() => f.Shows("探索を途中であきらめた"), "T_btn_maptop_yameru"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_dialog_ok"));
		LitJson.JsonData cards = f.State()["user_card"];
		Assert.Equal(1, cards.Count);
		Assert.Equal(11, (int)cards[0]["card_row"]);
		Assert.Equal(3, (int)cards[0]["card_lv"]);
	}

	[Fact]
	public void J39TheMetalDetectorFindsWhatTheServerBuriedThere()
	{
		// The player holds two metal detectors; the box next to the start (square 7) has something buried (the map's
		// find_mass, drawn by the server at Map.Start).
		List<Vector2> sq = ToMap(p => { p["item_list"].Clear(); p["item_list"].Add(Item(7, 2)); });
		LitJson.JsonData find = null;
		foreach (LitJson.JsonData d in f.State()["map_start"]["map_detail"]["find_mass"])
		{
			find = (int)d["quest_map_mass_id"] == 7 ? d : find;
		}
		LitJson.JsonData box = OpenBox(sq);
		Assert.Equal("2", f.TextOf("tanchiki_nokori"));
		// A flick right on the detector: the find's show ends on the list of what was found (one icon), its OK closes it.
		f.Host.SlideObject("T_btn_tnchi", 200, 0);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tanchiki_ok"), "T_BG_gacha_ensyutu"), string.Join("\n", f.Host.Errors));
		Assert.Single(Regex.Matches(f.Host.Show(), @"^  T_chara_select_icon_flame ", RegexOptions.Multiline));
		Assert.True(f.TapUntil(() => !f.Shows("gacha_ensyutu"), "T_btn_tanchiki_ok"));
		Assert.True(f.Until(() => f.TextOf("tanchiki_nokori") == "1"));
		// The screen's own check: a square searched once is not searched again; the detector stays.
		f.Host.SlideObject("T_btn_tnchi", 200, 0);
		f.Until(() => false, 120);
		Assert.Equal("1", f.TextOf("tanchiki_nokori"));
		Assert.False(f.Shows("gacha_ensyutu"));
		// Given up, Map.Result takes the map's items home: one detector, the box's and the find's items.
		Assert.True(f.TapUntil(() => f.TextOf("mapareaname") != null, "T_btn_tn_menu"));
		Assert.True(f.TapUntil(() => f.Shows("探索を途中であきらめた"), "T_btn_maptop_yameru"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_dialog_ok"));
		LitJson.JsonData items = f.State()["item_list"];
		Assert.Equal(1, Count(items, "item_id", 7));
		int found = (int)find["item_count"] + ((int)box["item_id"] == (int)find["item_id"] ? (int)box["item_count"] : 0);
		Assert.Equal(found, Count(items, "item_id", (int)find["item_id"]));
	}

	[Fact]
	public void J39ACardFoundWithFiveFullSlotsIsFusedIntoAHeldCard()
	{
		// The player's five card slots are full: fire cards of levels 1 to 5.
		List<Vector2> sq = ToMap(p => { p["user_card"].Clear(); for (int i = 0; i < 5; i++) { p["user_card"].Add(Card(i, 11, i + 1)); } });
		// The card square next to the start (square 9): the server put a card there; with no free slot the map opens the
		// fusion with the found card as a sixth.
		int found = 0;
		foreach (LitJson.JsonData d in f.State()["map_start"]["map_detail"]["mass_drop_list"])
		{
			found = (int)d["quest_map_mass_id"] == 9 ? (int)d["item_id"] : found;
		}
		Assert.Equal(11, found);
		Tap(sq[9]);
		Assert.True(f.Until(() => f.Shows("切り札：ファイアを見つけた！")), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("同じ切り札は、合成して")), string.Join("\n", f.Host.Errors));
		f.Until(() => false, 60);
		Assert.Equal(6, Regex.Matches(f.Host.Show(), @"^  btn_kirihuda_gousei ", RegexOptions.Multiline).Count);
		Assert.True(f.Shows("T_btn_haki01"));
		// The found card (the sixth) and the first held card checked: fusion.
		Assert.True(f.Host.TapObject("btn_kirihuda_gousei", 5));
		f.Until(() => false, 30);
		// The screen's own check: fusion takes no touch while one card is checked.
		f.Host.TapObject("T_btn_gousei_under");
		f.Until(() => false, 60);
		Assert.True(f.Shows("同じ切り札は、合成して"));
		Assert.True(f.Host.TapObject("btn_kirihuda_gousei", 0));
		f.Until(() => false, 30);
		Assert.True(f.TapUntil(() => !f.Shows("同じ切り札は、合成して"), "T_btn_gousei_under"), string.Join("\n", f.Host.Errors));
		// Back on the map: the card tag shows the first card at level 2, the five slots as they were.
		Assert.True(f.Until(() => f.TextOf("btl_cardlevel01") == "2" && !f.Shows("map_kirihuda_gousei")), string.Join("\n", f.Host.Errors));
		Assert.Equal("5", f.TextOf("btl_cardlevel05"));
		// Given up, Map.Result takes the cards home: still five, the first one level 2.
		Assert.True(f.TapUntil(() => f.TextOf("mapareaname") != null, "T_btn_tn_menu"));
		Assert.True(f.TapUntil(() => f.Shows("探索を途中であきらめた"), "T_btn_maptop_yameru"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Menu", "T_btn_dialog_ok"));
		LitJson.JsonData cards = f.State()["user_card"];
		Assert.Equal(5, cards.Count);
		Assert.Equal(2, (int)cards[0]["card_lv"]);
		Assert.Equal(2, (int)cards[1]["card_lv"]);
	}

	static LitJson.JsonData Card(int slot, int row, int lv)
	{
		LitJson.JsonData c = new LitJson.JsonData();
		c["__class"] = "AGCard";
		c["card_id"] = slot;
		c["card_row"] = row;
		c["card_lv"] = lv;
		return c;
	}

	static LitJson.JsonData Item(int id, int n)
	{
		LitJson.JsonData it = new LitJson.JsonData();
		it["__class"] = "AGItem";
		it["item_id"] = id;
		it["count"] = n;
		return it;
	}

	/// <summary>The server's guerrilla schedule (the player's "quest_guerrilla"): the quest's bonuses running for an hour.</summary>
	static LitJson.JsonData Guerrilla(int quest, params int[] bonuses)
	{
		LitJson.JsonData rows = new LitJson.JsonData(), g = new LitJson.JsonData();
		rows.SetJsonType(LitJson.JsonType.Array);
		foreach (int id in bonuses)
		{
			LitJson.JsonData row = new LitJson.JsonData();
			row["bonus_id"] = id;
			row["finish_time"] = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");
			rows.Add(row);
		}
		g[quest.ToString()] = rows;
		return g;
	}

	static LitJson.JsonData Ticket(int id)
	{
		LitJson.JsonData t = new LitJson.JsonData();
		t["__class"] = "AGTicket";
		t["item_id"] = id;
		t["expire"] = DateTime.Now.AddMinutes(60).ToString("yyyy-MM-dd HH:mm:ss");
		return t;
	}
}
