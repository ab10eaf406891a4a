// Stand-in for the game's server: the Map, Gacha and CHunt entries. Random outcomes draw from
// res/server tables with the server's seedable random.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using static GameServer.Api;

namespace GameServer
{
	static class Map
	{
		public const int CONTINUE_PRICE = 10, LUCKY_PERCENT = 10;
		const string WOOD_BOX = "木箱", TRADER = "トレーダー", ENCOUNT = "エンカウント", KIRAKIRA = "キラキラ", CARD = "切り札";

		/// <summary>Quest categories (the client's QUEST_CATEGO); DAILY to LEGEND are the wanted posters (CUiGarageWantedSelect).</summary>
		public const int TUTORIAL = 0, STORY = 1, DAILY = 3, LEGEND = 6, GUERRILLA = 8;
		/// <summary>The guerrilla bonus that cuts a quest's fuel (the client's GUERRILLA_BONUS row 8, FUEL) and its percent.</summary>
		const int FUEL_BONUS = 8, FUEL_BONUS_PERCENT = 50;
		/// <summary>The guerrilla bonuses that the map counts (GUERRILLA_BONUS rows 1 EXP, 2 GOLD, 7 JUKUREN) and their percents.</summary>
		const int EXP_BONUS = 1, EXP_BONUS_PERCENT = 300, GOLD_BONUS = 2, GOLD_BONUS_PERCENT = 300, JUKUREN_BONUS = 7, JUKUREN_BONUS_PERCENT = 200;
		/// <summary>The exp ticket's item_effect kouka (the client's _ITEM_KOUKA.EXP_UP_TICKET) and the love machine (FACILITY_TYPE).</summary>
		const int EXP_UP_TICKET = 5, LOVE_MACHINE = 1;

		/// <summary>The quests of quest_map.json (the id is the row) with the player's progress: the tutorial's,
		/// or else the story quests cleared and the next one, the guerrilla quests while their time runs, and every
		/// quest of the other categories.</summary>
		public static JsonData Quests(JsonData p, bool tutorial)
		{
			JsonData list = Arr(), quests = Table("quest_map.json");
			bool next = true;
			for (int id = 0; id < quests.Count; id++) {
				int cat = Int(quests[id]["category"]);
				if ((cat == TUTORIAL) != tutorial || (cat == STORY && !next)) {
					continue;
				}
				JsonData q = Quest(p, id);
				if (cat == GUERRILLA && q["guerrilla_data"].Count == 0) {
					continue;
				}
				next &= cat != STORY || Int(q["progress"]) == 1;
				list.Add(q);
			}
			return list;
		}

		static JsonData Quest(JsonData p, int id)
		{
			JsonData q = Obj("AGMapQuest");
			q["id"] = id;
			q["progress"] = p["quest_progress"].ContainsKey(id.ToString()) ? p["quest_progress"][id.ToString()] : 0;
			q["progress_lv"] = 0;
			q["progress_lv_max"] = 0;
			q["wanted_lv"] = 0;
			q["wanted_drop"] = null;
			q["guerrilla_data"] = Guerrilla(p, id);
			return q;
		}

		/// <summary>The quest's timed bonuses that have not run out, from the player's "quest_guerrilla" (quest id ->
		/// [{bonus_id (a row of the client's GUERRILLA_BONUS), finish_time}]), as the guerrilla schedule gives them.</summary>
		static JsonData Guerrilla(JsonData p, int id)
		{
			if (!p.ContainsKey("quest_guerrilla") || !p["quest_guerrilla"].ContainsKey(id.ToString())) {
				return Arr();
			}
			return Arr(Each(p["quest_guerrilla"][id.ToString()]).Where(g => Time(g["finish_time"]) > DateTime.Now).Select(g => {
				JsonData m = Obj("AGMapGuerrilla");
				m["bonus_id"] = g["bonus_id"];
				m["finish_time"] = g["finish_time"];
				return m;
			}));
		}

		/// <summary>A value as the map counted it (GL.MapData.SetVal): times the percent where the quest's guerrilla_data at
		/// its start ran that bonus, in float and truncated.</summary>
		static int Bonus(JsonData rows, int bonus, int percent, int val)
		{
			return Each(rows).Any(g => Int(g["bonus_id"]) == bonus) ? (int)(val * ((float)percent / 100)) : val;
		}

		static JsonData GetList(Call c)
		{
			return Quests(c.P, false);
		}

		static JsonData Start(Call c)
		{
			return StartQuest(c, true);
		}

		/// <summary>[session, quest_id, team_id]: takes the quest's fuel and lays out the map: a seed for the
		/// map and each square, lucky squares, box and trader contents and the enemy drops.</summary>
		public static JsonData StartQuest(Call c, bool fuel)
		{
			JsonData quests = Table("quest_map.json"), p = c.P;
			int id = c.I(1);
			if (id < 0 || id >= quests.Count) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData quest = quests[id];
			JsonData team = Each(p["team"]).FirstOrDefault(t => Int(t["user_team_id"]) == c.I(2));
			if (team == null || Enumerable.Range(1, 3).All(i => Int(team["set_character_" + i]) <= 0)) {
				return c.Fail(ERROR_NOTRUN_EMPTY_CHARACTER);
			}
			if (fuel) {
				int use = Int(quest["use_fuel"]);
				if (Each(Guerrilla(p, id)).Any(g => Int(g["bonus_id"]) == FUEL_BONUS)) {
					use = use * FUEL_BONUS_PERCENT / 100;
				}
				if (Player.Fuel(p) < use) {
					return c.Fail(ERROR_FUEL_SHORTAGE);
				}
				Player.SetFuel(p, Player.Fuel(p) - use);
			}
			p["user_admin"]["active_team_id"] = c.I(2);
			JsonData mass = JsonMapper.ToObject(System.IO.File.ReadAllText(System.IO.Path.Combine(Server.ResDir, "json", "map", (string)quest["map_id"] + ".json")));
			Random r = Server.Rand;
			JsonData d = Obj("AGMapDetail");
			d["se"] = r.Next();
			d["fever"] = 0;
			d["boss_change_mass"] = Arr();
			d["lucky_mass"] = Arr();
			d["find_mass"] = Arr();
			d["mass_drop_list"] = Arr();
			d["mass_info"] = Arr();
			d["drop_event"] = Arr();
			d["enemy_mass_drop"] = Arr();
			for (int i = 0; i < mass.Count; i++) {
				string type = (string)mass[i]["mass_type_id"];
				JsonData info = Obj("AGMassInfo");
				info["quest_map_mass_id"] = i;
				info["se"] = r.Next();
				d["mass_info"].Add(info);
				bool lucky = (type == WOOD_BOX || type == KIRAKIRA || type == ENCOUNT) && r.Next(100) < LUCKY_PERCENT;
				if (lucky) {
					d["lucky_mass"].Add(i);
				}
				if (type == WOOD_BOX || type == TRADER || type == KIRAKIRA || type == CARD) {
					JsonData drop = Obj("AGMassDrop");
					// A trader hands over an item (Map.UpdateTrader shows it as a gacha's find, which shows no gold).
					JsonData it = type == CARD ? DrawCard(r) : Draw(r, Int(quest[lucky ? "item_drop_table_lucky_id" : "item_drop_table_usually_id"]), type != TRADER);
					drop["quest_map_mass_id"] = i;
					drop["item_id"] = it == null ? 0 : it["item_id"];
					drop["item_count"] = it == null ? 0 : it["count"];
					drop["limit_break"] = 0;
					d["mass_drop_list"].Add(drop);
				}
				if (Int(mass[i]["use_metal_detector_id"]) != 0) {
					JsonData find = Obj("AGFinderMass");
					JsonData it = Draw(r, Int(quest["item_drop_table_metal_detector_id"]));
					find["quest_map_mass_id"] = i;
					find["item_id"] = it == null ? 0 : it["item_id"];
					find["item_count"] = it == null ? 0 : it["count"];
					find["limit_break"] = 0;
					d["find_mass"].Add(find);
				}
			}
			d["enemy_drop"] = EnemyDrop(Int(quest["monster_drop_table_creature_id"]));
			d["enemy_abiotic_drop"] = EnemyDrop(Int(quest["monster_drop_table_non_creature_id"]));
			d["boss_drop"] = EnemyDrop(Int(quest["boss_drop_rank_1_table_id"]));
			JsonData s = Obj("AGMapStart");
			s["quest_id"] = id;
			s["fuel"] = Player.FuelData(p);
			s["map_detail"] = d;
			s["map_quest"] = Quest(p, id);
			p["map_start"] = s;
			return s;
		}

		/// <summary>A card square's card: one of itemlist.json's cards, each as likely, or null when there is none.</summary>
		static JsonData DrawCard(Random r)
		{
			JsonData items = Table("itemlist.json");
			int[] cards = Enumerable.Range(0, items.Count).Where(i => Int(items[i]["_catego"]) == Player.KIRIFUDA).ToArray();
			if (cards.Length == 0) {
				return null;
			}
			JsonData card = new JsonData();
			card["item_id"] = cards[r.Next(cards.Length)];
			card["count"] = 1;
			return card;
		}

		/// <summary>One row of a res/server/drop.json table by its weights (its gold only where gold is true), or null for none.</summary>
		static JsonData Draw(Random r, int table, bool gold = true)
		{
			JsonData rows = Arr(Each(Drops(table)).Where(x => gold || Int(x["item_id"]) != Player.GOLD));
			int total = Each(rows).Sum(x => Int(x["weight"]));
			if (total <= 0) {
				return null;
			}
			int n = r.Next(total);
			foreach (JsonData x in Each(rows)) {
				if ((n -= Int(x["weight"])) < 0) {
					return Int(x["item_id"]) == 0 ? null : x;
				}
			}
			return null;
		}

		static JsonData Drops(int table)
		{
			JsonData all = Table("server/drop.json");
			return all.ContainsKey(table.ToString()) ? all[table.ToString()] : Arr();
		}

		/// <summary>The drops after a battle as mm4.GetEnemyDrop rolls them: the chance (drop, percent) that a roll
		/// finds something, one roll (check_min), the items by weight, where item 0 stands for the parts by weight.</summary>
		static JsonData EnemyDrop(int table)
		{
			JsonData e = Obj("AGEnemyDrop"), rows = Drops(table);
			int total = Each(rows).Sum(x => Int(x["weight"])), none = Each(rows).Where(x => Int(x["item_id"]) == 0).Sum(x => Int(x["weight"]));
			e["drop"] = total == 0 ? 0 : 100 - none * 100 / total;
			e["proc_id"] = 0;
			e["check_min"] = 1;
			e["item_list"] = Arr();
			e["parts_list"] = Arr();
			foreach (JsonData x in Each(rows).Where(x => Int(x["item_id"]) != 0)) {
				JsonData d = Obj(Player.IsPart(Int(x["item_id"])) ? "AGPartsData" : "AGItemData");
				d["item_id"] = x["item_id"];
				d["expected_val"] = x["weight"];
				if (Player.IsPart(Int(x["item_id"]))) {
					e["parts_list"].Add(d);
				} else {
					d["num"] = x["count"];
					d["proc_id"] = 0;
					e["item_list"].Add(d);
				}
			}
			e["all_parts_expected_val"] = Each(e["parts_list"]).Sum(x => Int(x["expected_val"]));
			if (e["parts_list"].Count > 0) {
				JsonData parts = Obj("AGItemData");
				parts["item_id"] = 0;
				parts["num"] = 1;
				parts["expected_val"] = e["all_parts_expected_val"];
				parts["proc_id"] = 0;
				e["item_list"].Add(parts);
			}
			e["all_item_expected_val"] = Each(e["item_list"]).Sum(x => Int(x["expected_val"]));
			return e;
		}

		static JsonData Result(Call c)
		{
			return ApplyResult(c);
		}

		/// <summary>[session, AGMapHistory]: the map's inventory comes home (parts gained on the map, the levels
		/// and exp the characters fought to, items, the cards in their slots), the monsters of the battles won pay their exp and gold, drops and fill the book, and a cleared quest
		/// (exit_type 1) pays its rewards and counts as cleared; the glory counts the skills, cards used and fused.</summary>
		public static JsonData ApplyResult(Call c)
		{
			JsonData h = c.Arg(1), p = c.P, a = p["user_admin"];
			if (p["map_start"] == null || Int(p["map_start"]["quest_id"]) != Int(h["quest_id"])) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData quest = Table("quest_map.json")[Int(h["quest_id"])];
			foreach (JsonData part in Each(h["parts_list"])) {
				JsonData own = Int(part["possess_flag"]) == 0 ? null : Player.Part(p, Int(part["user_item_serial"]));
				if (Int(part["possess_flag"]) == 0) {
					Player.NewPart(p, Int(part["item_no"]))["item_super"] = part["item_super"];
				} else if (own != null && Int(own["item_no"]) == Int(part["item_no"]) && Int(part["item_lv"]) >= Int(own["item_lv"])) {
					own["item_lv"] = part["item_lv"];
					own["item_exp"] = part["item_exp"];
				}
			}
			foreach (JsonData it in Each(h["item_list"])) {
				Player.AddItem(p, Int(it["item_id"]), Int(it["count"]) - Player.Count(p, Int(it["item_id"])));
			}
			p["user_card"] = Arr(Each(h["user_card"]).Where(x => Int(x["card_row"]) != 0).Select(x => { x["__class"] = "AGCard"; return x; }));
			JsonData monsters = Table("monster.json");
			JsonData log = h["quest_log"], d = p["map_start"]["map_detail"];
			int lv = Player.Level(p), max = Player.FuelMax(p), fuel = Player.Fuel(p);
			// The gold found on the squares reached (a box's or a trader's; a metal detector's where it searched) and the
			// enemies' drops.
			JsonData[] passed = Each(log == null ? null : log["passing_mass"]).ToArray();
			Func<JsonData, bool> reached = x => passed.Any(m => Int(m["quest_map_mass_id"]) == Int(x["quest_map_mass_id"]));
			Func<JsonData, bool> searched = x => passed.Any(m => Int(m["quest_map_mass_id"]) == Int(x["quest_map_mass_id"]) && m["is_find"] != null);
			foreach (JsonData x in Each(d["mass_drop_list"]).Where(reached).Concat(Each(d["find_mass"]).Where(searched))) {
				if (Int(x["item_id"]) == Player.GOLD) {
					Add(a, "gold", Int(x["item_count"]));
				}
			}
			// A battle pays its kills and drops only when won (battle_result 1; 0 lost, 2 turn-over given up): a square's
			// battles in the order logged, a kill's by its battle_count; a drop (logged by square alone) where the square's
			// battles were all won.
			JsonData[] battles = Each(log == null ? null : log["battle_result"]).ToArray();
			Func<JsonData, JsonData[]> fought = x => battles.Where(b => Int(b["quest_map_mass_id"]) == Int(x["quest_map_mass_id"])).ToArray();
			foreach (JsonData x in Each(log == null ? null : log["enemy_drop"]).Where(x => fought(x).Length > 0 && fought(x).All(b => Int(b["result"]) == 1))) {
				Player.Give(p, Int(x["item_id"]), Int(x["item_count"]));
			}
			// A won battle pays its kills' exp and gold as the battle counted them (mm4.GetExp, GetGold): their sum, raised by the
			// love machine's effect_point and the exp also by the exp ticket's data1 where the battle had one (ticket_bonus), then by
			// the quest's running guerrilla bonus (GL.m_map.GetExp, GetGold).
			Dictionary<JsonData, int[]> pay = new Dictionary<JsonData, int[]>(ReferenceEqualityComparer.Instance);
			foreach (JsonData e in Each(log == null ? null : log["enemy_destroy"]).Where(e => Int(e["battle_count"]) < fought(e).Length && Int(fought(e)[Int(e["battle_count"])]["result"]) == 1)) {
				int m = Int(e["monster_id"]), n = Int(e["destroy_count"]);
				// A rare (kira) monster pays at its kira_kiradata rates, as the battle counted it (mm4.kira_data_set).
				JsonData k = Table("kira_kiradata.json")[Int(e["kira"])], b = fought(e)[Int(e["battle_count"])];
				if (m < monsters.Count) {
					int[] sum = pay.ContainsKey(b) ? pay[b] : pay[b] = new int[2];
					sum[0] += Int(monsters[m]["exp"]) * Int(k["exp"]) / 100 * n;
					sum[1] += Int(monsters[m]["gold"]) * Int(k["gold"]) / 100 * n;
				}
				int at = Array.IndexOf(Ints(p["monster_zukan"]), m);
				if (at < 0) {
					p["monster_zukan"].Add(m);
					p["monster_count"].Add(n);
				} else {
					p["monster_count"][at] = Int(p["monster_count"][at]) + n;
				}
				Add(p["glory"], "destroy", n);
			}
			int love = Int(Player.Facility(LOVE_MACHINE, Int(a["lovemachine"]))["effect_point"]);
			int ticket = Each(p["ticket"]).Select(t => Player.Effect(Int(t["item_id"]))).Where(x => x != null && Int(x["kouka"]) == EXP_UP_TICKET).Select(x => Int(x["data1"])).DefaultIfEmpty(0).Max();
			JsonData guerrilla = p["map_start"]["map_quest"]["guerrilla_data"];
			foreach (KeyValuePair<JsonData, int[]> b in pay) {
				Add(a, "exp", Bonus(guerrilla, EXP_BONUS, EXP_BONUS_PERCENT, (int)(b.Value[0] * ((100f + love + (Int(b.Key["ticket_bonus"]) == 1 ? ticket : 0)) / 100f))));
				Add(a, "gold", Bonus(guerrilla, GOLD_BONUS, GOLD_BONUS_PERCENT, (int)(b.Value[1] * ((100f + love) / 100f))));
			}
			if (Int(h["exit_type"]) == 1) {
				Add(a, "exp", Int(quest["get_exp"]));
				Add(a, "gold", Int(quest["get_gold"]));
				for (int i = 1; i <= 2; i++) {
					if (Int(quest["special_reward_" + i + "_item_id"]) != 0) {
						Player.Give(p, Int(quest["special_reward_" + i + "_item_id"]), Int(quest["special_reward_" + i + "_count"]));
					}
				}
				// A story (or the tutorial's) quest counts cleared (1); the others count up their clears to 100, a clear as the
				// map counted it (GL.m_map.GetJukuren(1)).
				string key = h["quest_id"].ToString();
				int progress = p["quest_progress"].ContainsKey(key) ? Int(p["quest_progress"][key]) : 0;
				p["quest_progress"][key] = Int(quest["category"]) <= STORY ? 1 : Math.Min(100, progress + Bonus(guerrilla, JUKUREN_BONUS, JUKUREN_BONUS_PERCENT, 1));
				Add(p["glory"], "quest_clear", 1);
				Add(p["glory"], "wanted_clear", Int(quest["category"]) >= DAILY && Int(quest["category"]) <= LEGEND ? 1 : 0);
			}
			Add(p["glory"], "skill_invocation", log == null ? 0 : Int(log["skill_count"]));
			Add(p["glory"], "trump_card_use", Each(log == null ? null : log["trump_card_use"]).Count());
			Add(p["glory"], "trump_card_synthesis", Each(log == null ? null : log["trump_card_mix"]).Count());
			// A level up fills the fuel (CUiMapResultLevelupNormal): the fuel, the new maximum and what the maximum grew by,
			// unless the fuel was over the old maximum.
			if (Player.Level(p) > lv && fuel <= max) {
				Player.SetFuel(p, fuel + Player.FuelMax(p) * 2 - max);
			}
			p["map_start"] = null;
			JsonData r = Obj("AGMapResult");
			foreach (string k in new[] { "user_admin", "parts_list", "item_list" }) {
				r[k] = p[k];
			}
			r["user_card"] = Player.Cards(p);
			return r;
		}

		/// <summary>[session, AGContinueInfo]: another go after a defeat, for platinum coins.</summary>
		static JsonData QuestContinue(Call c)
		{
			if (c.P["map_start"] == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (!Player.Pay(c.P, 0, CONTINUE_PRICE)) {
				return c.Fail(ERROR_COIN_SHORTAGE);
			}
			return c.P["user_admin"];
		}

		/// <summary>[session, AGContinueInfo]: more turns for the quest's continue_fuel.</summary>
		static JsonData QuestContinueTurn(Call c)
		{
			JsonData info = c.Arg(1);
			int need = Int(Table("quest_map.json")[Int(info["quest_id"])]["continue_fuel"]);
			if (Player.Fuel(c.P) < need) {
				return c.Fail(ERROR_FUEL_SHORTAGE);
			}
			Player.SetFuel(c.P, Player.Fuel(c.P) - need);
			return Player.FuelData(c.P);
		}

		/// <summary>The map still under way, if any.</summary>
		static JsonData CheckData(Call c)
		{
			return c.P["map_start"];
		}
	}

	/// <summary>res/server/gacha.json: pools of {item_id, weight}; charge and sp cost coins or their
	/// ticket item, free costs gold; the tutorial draw is free.</summary>
	static class Gacha
	{
		static JsonData GetList(Call c)
		{
			JsonData g = Table("server/gacha.json"), l = Obj("AGGachaList");
			l["sp_flag"] = g.ContainsKey("sp") ? 1 : 0;
			foreach (string k in new[] { "sp", "charge", "free" }) {
				l["banner_" + k] = g.ContainsKey(k) ? g[k]["banner"] : Arr();
				l["gacha_id_" + k] = g.ContainsKey(k) ? g[k]["id"] : 0;
			}
			return l;
		}

		// [session, count, pay_kind (0 coins, 1 gacha ticket), gacha_id]
		static JsonData GachaCharge(Call c)
		{
			return Draw(c, "charge", c.I(1), c.I(2) == 1);
		}

		static JsonData GachaSp(Call c)
		{
			return Draw(c, "sp", c.I(1), c.I(2) == 1);
		}

		static JsonData GachaFree(Call c)
		{
			return Draw(c, "free", c.I(1), false);
		}

		public static JsonData Draw(Call c, string kind, int times, bool ticket)
		{
			JsonData g = Table("server/gacha.json").ContainsKey(kind) ? Table("server/gacha.json")[kind] : null;
			if (g == null || times <= 0 || (c.Args.Count > 3 && kind != "tutorial" && c.I(3) != Int(g["id"]))) {
				return c.Fail(ERROR_GACHA_UPDATED);
			}
			if (kind == "tutorial") {
				if (Int(c.P["tutorial_gacha"]) != 0) {
					return c.Fail(ERROR_DATA_MISMATCH);
				}
				c.P["tutorial_gacha"] = 1;
			} else if (ticket) {
				int tid = Int(g["ticket"]);
				if (Player.Count(c.P, tid) < times) {
					return c.Fail(ERROR_MATERIAL_SHORTAGE);
				}
				Player.AddItem(c.P, tid, -times);
			} else if (!Player.Pay(c.P, Int(g["gold"]) * times, Int(g["coin"]) * times)) {
				return c.Fail(Int(g["coin"]) > 0 ? ERROR_COIN_SHORTAGE : ERROR_MATERIAL_SHORTAGE);
			}
			JsonData got = Arr();
			int total = Each(g["pool"]).Sum(x => Int(x["weight"]));
			for (int i = 0; i < times; i++) {
				int n = Server.Rand.Next(total);
				JsonData hit = Each(g["pool"]).First(x => (n -= Int(x["weight"])) < 0);
				got.Add(Player.NewPart(c.P, Int(hit["item_id"]))["user_item_serial"]);
			}
			JsonData r = Obj("AGGachaResult");
			r["get_parts"] = got;
			r["user_admin"] = c.P["user_admin"];
			r["parts_list"] = c.P["parts_list"];
			r["item_list"] = c.P["item_list"];
			return r;
		}
	}

	/// <summary>Challenge hunts (challenge_hunt.json, id = row): progress counts from the player's glory
	/// history (type 0 monsters destroyed, 1 quests cleared); complete_flag 1 once data1 is reached (the
	/// client checks those for their reward and marks them new); a hunt whose reward was taken leaves the list.</summary>
	static class CHunt
	{
		public static JsonData List(JsonData p)
		{
			JsonData hunts = Table("challenge_hunt.json"), list = Arr();
			for (int id = 0; id < hunts.Count; id++) {
				if (Ints(p["hunt_rewarded"]).Contains(id)) {
					continue;
				}
				JsonData h = Obj("AGCHuntData");
				h["hunt_id"] = id;
				h["progress"] = Int(p["glory"][Int(hunts[id]["type"]) == 0 ? "destroy" : "quest_clear"]);
				h["complete_flag"] = Int(h["progress"]) >= Int(hunts[id]["data1"]) ? 1 : 0;
				h["is_new"] = 0;
				list.Add(h);
			}
			return list;
		}

		// [session, tab_id]
		static JsonData GetList(Call c)
		{
			return List(c.P);
		}

		// [session, hunt ids]: each reached hunt's reward goes to the present box once.
		static JsonData GetReward(Call c)
		{
			JsonData hunts = Table("challenge_hunt.json");
			foreach (int id in Ints(c.Arg(1))) {
				JsonData h = Each(List(c.P)).FirstOrDefault(x => Int(x["hunt_id"]) == id);
				if (h == null || Int(h["complete_flag"]) != 1) {
					return c.Fail(ERROR_DATA_MISMATCH);
				}
				c.P["hunt_rewarded"].Add(id);
				Player.AddPresent(c.P, Int(hunts[id]["reward_id"]), Int(hunts[id]["reward_num"]), (string)hunts[id]["title"]);
			}
			JsonData r = Obj("AGCHuntReward");
			r["hunt_data"] = List(c.P);
			r["present"] = c.P["present"];
			return r;
		}
	}
}
