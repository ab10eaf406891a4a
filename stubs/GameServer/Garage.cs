// Stand-in for the game's server: the UserWork, Shop, Custom and TrumpCard entries (the garage).
using System;
using System.Linq;
using LitJson;
using static GameServer.Api;

namespace GameServer
{
	static class UserWork
	{
		/// <summary>The garage state; login bonuses and rental income are handed over once.</summary>
		static JsonData Garage(Call c)
		{
			JsonData p = c.P, g = Obj("AGGarage");
			g["friend"] = Friend.List(p);
			g["fuel"] = Player.FuelData(p);
			p["ticket"] = Arr(Each(p["ticket"]).Where(t => Time(t["expire"]) > DateTime.Now));
			g["ticket"] = p["ticket"];
			g["present"] = p["present"];
			g["information"] = Support.GetInformation(c);
			g["login_bonus"] = p["login_bonus"];
			p["login_bonus"] = Arr();
			g["guerrilla_bonus"] = Arr();
			g["rental_reward"] = null;
			if (Int(p["rental_income"]) > 0) {
				JsonData rr = Obj("AGRentalReward");
				rr["gold"] = p["rental_income"];
				Add(p["user_admin"], "gold", Int(p["rental_income"]));
				p["rental_income"] = 0;
				g["rental_reward"] = rr;
			}
			g["challenge_hunt"] = CHunt.List(p);
			g["navi_image_id"] = p["navi_image_id"];
			return g;
		}

		// [session, present_list_id[]]
		static JsonData ReceivePresent(Call c)
		{
			int[] ids = Ints(c.Arg(1));
			foreach (JsonData pr in Each(c.P["present"]).Where(x => ids.Contains(Int(x["id"])))) {
				Player.Give(c.P, Int(pr["item_id"]), Int(pr["item_num"]));
			}
			c.P["present"] = Arr(Each(c.P["present"]).Where(x => !ids.Contains(Int(x["id"]))));
			JsonData r = Obj("AGReceivePresent");
			foreach (string k in new[] { "item_list", "parts_list", "present", "user_admin", "user_card" }) {
				r[k] = c.P[k];
			}
			return r;
		}

		// [session, AGTeam]: a character may stand in a team once.
		static JsonData SetTeam(Call c)
		{
			JsonData t = c.Arg(1);
			int[] members = Enumerable.Range(1, 3).Select(i => Int(t["set_character_" + i])).Where(s => s > 0).ToArray();
			if (members.Distinct().Count() != members.Length) {
				return c.Fail(ERROR_TEAM_OVERLAP_CHARACTER);
			}
			if (members.Any(s => Player.Part(c.P, s) == null)) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			t["__class"] = "AGTeam";
			c.P["team"] = Arr(Each(c.P["team"]).Where(x => Int(x["user_team_id"]) != Int(t["user_team_id"])).Concat(new[] { t }).OrderBy(x => Int(x["user_team_id"])));
			return c.P["team"];
		}

		// [session, AGSetFrame]: every part fitted must be the player's.
		static JsonData SetTank(Call c)
		{
			JsonData f = c.Arg(1);
			foreach (string k in f.Keys.ToArray()) {
				if (k.StartsWith("set_user_") || k.StartsWith("set_chassis_hole_")) {
					int serial = Int(f[k]);
					if (serial != 0 && Player.Part(c.P, serial) == null) {
						return c.Fail(ERROR_DATA_MISMATCH);
					}
				}
			}
			f["__class"] = "AGSetFrame";
			c.P["set_frame"] = Arr(Each(c.P["set_frame"]).Where(x => Int(x["user_set_id"]) != Int(f["user_set_id"])).Concat(new[] { f }).OrderBy(x => Int(x["user_set_id"])));
			return c.P["set_frame"];
		}

		/// <summary>[session, facilities_id (FACILITY_TYPE)]: the next level's materials from facilities_extend.json.</summary>
		static JsonData FacilityUpgrade(Call c)
		{
			JsonData a = c.P["user_admin"];
			string field = Player.FacilityField[c.I(1)];
			JsonData next = Player.Facility(c.I(1), Int(a[field]) + 1);
			if (next == null) {
				return c.Fail(ERROR_FACILITY_MAX_LEVEL_PARKING + (c.I(1) == 3 ? 1 : 0));
			}
			if (Int(a["gold"]) < Int(next["gold"]) || Int(a["old_iron"]) < Int(next["tetukuzu"]) || Int(a["high_tech_scrap"]) < Int(next["scrap"]) || Int(a["lumber"]) < Int(next["mokuzai"])) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			Add(a, "gold", -Int(next["gold"]));
			Add(a, "old_iron", -Int(next["tetukuzu"]));
			Add(a, "high_tech_scrap", -Int(next["scrap"]));
			Add(a, "lumber", -Int(next["mokuzai"]));
			Add(a, field, 1);
			return Upgraded(c.P);
		}

		public const int PCOIN_EXTEND_PRICE = 10, PCOIN_EXTEND_STEP = 5;

		/// <summary>[session, facilities_id]: garage (2) or warehouse (3) room bought with platinum coins.</summary>
		static JsonData FacilityUpgradePCoin(Call c)
		{
			if (!Player.Pay(c.P, 0, PCOIN_EXTEND_PRICE)) {
				return c.Fail(ERROR_COIN_SHORTAGE);
			}
			Add(c.P["user_admin"], c.I(1) == 3 ? "warehouse_pcoin" : "garage_pcoin", PCOIN_EXTEND_STEP);
			return Upgraded(c.P);
		}

		static JsonData Upgraded(JsonData p)
		{
			JsonData r = Obj("AGFacilityUpgradeResult");
			r["user_admin"] = p["user_admin"];
			r["fuel"] = Player.FuelData(p);
			return r;
		}

		// [session, parts_id, lock_flag]: the lock is bit 2 of possess_flag.
		static JsonData SetPartsLock(Call c)
		{
			JsonData part = Player.Part(c.P, c.I(1));
			if (part == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			part["possess_flag"] = (Int(part["possess_flag"]) & ~2) | (c.I(2) != 0 ? 2 : 0);
			return c.P["parts_list"];
		}

		/// <summary>[session, item_no]: one is used up; a ticket (item_effect.json kouka 5-7: exp, attack,
		/// skill up) runs for its data2 minutes.</summary>
		static JsonData UseTicket(Call c)
		{
			int id = c.I(1);
			if (Player.Count(c.P, id) <= 0) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			Player.AddItem(c.P, id, -1);
			JsonData effect = Player.Effect(id);
			if (effect != null && Int(effect["kouka"]) >= 5 && Int(effect["kouka"]) <= 7) {
				JsonData t = Obj("AGTicket");
				t["item_id"] = id;
				t["expire"] = Time(DateTime.Now.AddMinutes(Int(effect["data2"])));
				c.P["ticket"].Add(t);
			}
			JsonData r = Obj("AGUseTicketResult");
			r["item_list"] = c.P["item_list"];
			r["ticket"] = c.P["ticket"];
			return r;
		}

		static JsonData GetGloryHistory(Call c)
		{
			return Glory(c.P);
		}

		public static JsonData Glory(JsonData p)
		{
			JsonData g = Copy(p["glory"]);
			g["__class"] = "AGGloryHistory";
			g["user_name"] = p["user_name"];
			g["user_icon"] = p["user_icon"];
			g["user_level"] = Player.Level(p);
			g["gold"] = p["user_admin"]["gold"];
			g["last_login_time"] = p["last_login_time"];
			return g;
		}
	}

	static class Shop
	{
		static JsonData GetList(Call c)
		{
			return Arr(Each(Table("server/shop.json")).Select(s => { JsonData i = Copy(s); i["__class"] = "AGShopItem"; return i; }));
		}

		// [session, item_id, count]: the shop's price times the count.
		static JsonData PurchaseItem(Call c)
		{
			JsonData s = Each(Table("server/shop.json")).FirstOrDefault(x => Int(x["item_id"]) == c.I(1));
			if (s == null || c.I(2) <= 0) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (!Player.Pay(c.P, Int(s["gold"]) * c.I(2))) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			Player.Give(c.P, c.I(1), c.I(2));
			return ItemResult(c.P);
		}

		static JsonData ItemResult(JsonData p)
		{
			JsonData r = Obj("AGShopItemResult");
			r["item_list"] = p["item_list"];
			r["user_admin"] = p["user_admin"];
			return r;
		}

		/// <summary>[session, parts serials]: each sells for its item's price; locked or fitted parts don't sell.</summary>
		static JsonData SellParts(Call c)
		{
			int[] serials = Ints(c.Arg(1));
			foreach (int s in serials) {
				JsonData part = Player.Part(c.P, s);
				if (part == null || (Int(part["possess_flag"]) & 2) != 0 || Player.InUse(c.P, s)) {
					return c.Fail(ERROR_ITEM_THROW_AWAY);
				}
			}
			foreach (int s in serials) {
				Add(c.P["user_admin"], "gold", Int(Player.Item(Int(Player.Part(c.P, s)["item_no"]))["nedan"]));
				Player.RemovePart(c.P, s);
			}
			JsonData r = Obj("AGShopPartsResult");
			r["parts_list"] = c.P["parts_list"];
			r["user_admin"] = c.P["user_admin"];
			return r;
		}

		// [session, item_id, count]
		static JsonData SellItem(Call c)
		{
			if (c.I(2) <= 0 || Player.Count(c.P, c.I(1)) < c.I(2) || Int(Player.Item(c.I(1))["nedan"]) <= 1) {
				return c.Fail(ERROR_ITEM_THROW_AWAY);
			}
			Player.AddItem(c.P, c.I(1), -c.I(2));
			Add(c.P["user_admin"], "gold", Int(Player.Item(c.I(1))["nedan"]) * c.I(2));
			return ItemResult(c.P);
		}

		public const int REFUEL_PRICE = 5;

		/// <summary>A full tank for platinum coins.</summary>
		static JsonData Refuel(Call c)
		{
			if (Player.Fuel(c.P) >= Player.FuelMax(c.P)) {
				return c.Fail(ERROR_FUEL_FULLCHARGE);
			}
			if (!Player.Pay(c.P, 0, REFUEL_PRICE)) {
				return c.Fail(ERROR_COIN_SHORTAGE);
			}
			Player.SetFuel(c.P, Player.FuelMax(c.P));
			JsonData r = Obj("AGRefuelResult");
			r["fuel"] = Player.FuelData(c.P);
			r["user_admin"] = c.P["user_admin"];
			return r;
		}
	}

	/// <summary>Customising: a part's three customise levels are item_para_1_0..2 with their gauges in
	/// item_para_2_0..2 (customize_gauge.json), its holes item_para_3_0, double engine / C-unit item_para_3_1 / 3_2.</summary>
	static class Custom
	{
		public const int HOLE_PRICE = 5000, SUPER_PRICE = 10000, DOUBLE_PRICE = 20000, PAINT_ITEM = 25, METAL_ITEM = 26, MAX_HOLES = 6;

		static JsonData Chassis(Call c)
		{
			JsonData frame = Each(c.P["set_frame"]).FirstOrDefault(f => Int(f["user_set_id"]) == c.I(1));
			return frame == null ? null : Player.Part(c.P, Int(frame["set_user_chassis"]));
		}

		static JsonData Result(JsonData p, string cls = "AGCustomizeResult")
		{
			JsonData r = Obj(cls);
			r["user_admin"] = p["user_admin"];
			r["item_list"] = p["item_list"];
			r["parts_list"] = p["parts_list"];
			return r;
		}

		// [session, user_set_id, hole_kind]
		static JsonData AddHole(Call c)
		{
			JsonData ch = Chassis(c);
			if (ch == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (Int(ch["item_para_3_0"]) >= MAX_HOLES) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!Player.Pay(c.P, HOLE_PRICE)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			Add(ch, "item_para_3_0", 1);
			return Result(c.P);
		}

		/// <summary>Back to the chassis' own holes (item_chassis.json ana); what sat in the added ones comes off.</summary>
		static JsonData InitialHole(Call c)
		{
			JsonData ch = Chassis(c);
			if (ch == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			int holes = InitHoles(Int(ch["item_no"]));
			ch["item_para_3_0"] = holes;
			JsonData frame = Each(c.P["set_frame"]).First(f => Int(f["user_set_id"]) == c.I(1));
			for (int i = holes + 1; i <= MAX_HOLES; i++) {
				frame["set_chassis_hole_id_" + i] = 0;
			}
			return Result(c.P);
		}

		public static int InitHoles(int itemNo)
		{
			JsonData ana = Table("item_chassis.json")[Int(Player.Item(itemNo)["index"])]["ana"];
			int n = 0;
			while (n < ana.Count && Int(ana[n]) != 0) {
				n++;
			}
			return n;
		}

		/// <summary>The limit break of a chassis at its full customise level.</summary>
		static JsonData Super(Call c)
		{
			JsonData ch = Chassis(c);
			if (ch == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (Int(ch["item_super"]) != 0) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!Player.Pay(c.P, SUPER_PRICE)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			ch["item_super"] = 1;
			return Result(c.P);
		}

		static JsonData DoubleEngine(Call c)
		{
			return Double(c, "item_para_3_1");
		}

		static JsonData DoubleCUnit(Call c)
		{
			return Double(c, "item_para_3_2");
		}

		static JsonData Double(Call c, string flag)
		{
			JsonData ch = Chassis(c);
			if (ch == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (Int(ch[flag]) != 0) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!Player.Pay(c.P, DOUBLE_PRICE)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			ch[flag] = 1;
			return Result(c.P);
		}

		/// <summary>[session, parts serials]: each part melts into rare metal (one per customise level, at least one).</summary>
		static JsonData Metallurgy(Call c)
		{
			int[] serials = Ints(c.Arg(1));
			JsonData got = Arr();
			foreach (int s in serials) {
				JsonData part = Player.Part(c.P, s);
				if (part == null || (Int(part["possess_flag"]) & 2) != 0 || Player.InUse(c.P, s)) {
					return c.Fail(ERROR_ITEM_THROW_AWAY);
				}
			}
			foreach (int s in serials) {
				int n = Math.Max(1, Level(Player.Part(c.P, s)));
				Player.RemovePart(c.P, s);
				Player.AddItem(c.P, METAL_ITEM, n);
				got.Add(n);
			}
			JsonData r = Result(c.P, "AGMetallurgyResult");
			r["result_list"] = got;
			return r;
		}

		static int Level(JsonData part)
		{
			return Int(part["item_para_1_0"]) + Int(part["item_para_1_1"]) + Int(part["item_para_1_2"]);
		}

		/// <summary>[session, target, sources[], buy_flag]: each source of the same kind fills the target's
		/// gauges by its item's kaizo_gauge and costs customize_gauge.json's gold at the target's level.</summary>
		static JsonData PartsSynthesis(Call c)
		{
			JsonData tar = Player.Part(c.P, c.I(1));
			int[] src = Ints(c.Arg(2));
			if (tar == null || src.Contains(c.I(1)) || src.Any(s => Player.Part(c.P, s) == null || Player.InUse(c.P, s) || Player.Catego(Int(Player.Part(c.P, s)["item_no"])) != Player.Catego(Int(tar["item_no"])))) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData gauge = Table("customize_gauge.json");
			if (Level(tar) >= gauge.Count - 1) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!Player.Pay(c.P, Int(gauge[Level(tar)]["gold"]) * src.Length)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			foreach (int s in src) {
				int[] gain = Gauge(Int(Player.Part(c.P, s)["item_no"]));
				for (int i = 0; i < 3; i++) {
					Add(tar, "item_para_2_" + i, gain[i]);
					while (Level(tar) < gauge.Count - 1 && Int(tar["item_para_2_" + i]) >= Int(gauge[Int(tar["item_para_1_" + i])]["exp"])) {
						Add(tar, "item_para_2_" + i, -Int(gauge[Int(tar["item_para_1_" + i])]["exp"]));
						Add(tar, "item_para_1_" + i, 1);
					}
				}
				Player.RemovePart(c.P, s);
			}
			tar["item_kaizo_lv"] = Level(tar);
			return Synthesis(c.P, 0);
		}

		/// <summary>The kaizo_gauge of an item's row in its category's table, per customise stat.</summary>
		static int[] Gauge(int itemNo)
		{
			string[] tables = { "item_chassis.json", "item_engine.json", "item_cunit.json", "item_cannon.json", "item_mg.json", "item_se.json", "item_kotei.json", "item_kotei.json", "item_kotei.json" };
			int cat = Player.Catego(itemNo) - 11;
			if (cat < 0 || cat >= tables.Length) {
				return new int[3];
			}
			JsonData g = Table(tables[cat])[Int(Player.Item(itemNo)["index"])]["kaizo_gauge"];
			return g.IsArray ? Enumerable.Range(0, 3).Select(i => i < g.Count ? Int(g[i]) : 0).ToArray() : new[] { Int(g), 0, 0 };
		}

		static JsonData Synthesis(JsonData p, int effect)
		{
			JsonData r = Obj("AGSynthesisResult");
			r["user_admin"] = p["user_admin"];
			r["parts_list"] = p["parts_list"];
			r["effect_type"] = effect;
			return r;
		}

		/// <summary>[session, target character, sources[]]: exp by character_gousei_exp.json at each source's
		/// level, levels by character_exp.json; gold as much as the exp gained.</summary>
		static JsonData CharaSynthesis(Call c)
		{
			JsonData tar = Player.Part(c.P, c.I(1));
			int[] src = Ints(c.Arg(2));
			if (tar == null || src.Contains(c.I(1)) || src.Any(s => Player.Part(c.P, s) == null || Player.InUse(c.P, s))) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData gousei = Table("character_gousei_exp.json"), exp = Table("character_exp.json");
			int gain = src.Sum(s => Int(gousei[Math.Min(gousei.Count - 1, Int(Player.Part(c.P, s)["item_lv"]))]["exp"]));
			if (!Player.Pay(c.P, gain)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			Add(tar, "item_exp", gain);
			while (Int(tar["item_lv"]) < exp.Count - 1 && Int(tar["item_exp"]) >= Int(exp[Int(tar["item_lv"]) + 1]["exp"])) {
				Add(tar, "item_lv", 1);
			}
			foreach (int s in src) {
				Player.RemovePart(c.P, s);
			}
			return Synthesis(c.P, 0);
		}

		/// <summary>[session, target, source]: the source character's level passes to the target.</summary>
		static JsonData CharaTransmigration(Call c)
		{
			JsonData tar = Player.Part(c.P, c.I(1)), src = Player.Part(c.P, c.I(2));
			if (tar == null || src == null || c.I(1) == c.I(2) || Player.InUse(c.P, c.I(2))) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			tar["item_lv"] = Math.Max(Int(tar["item_lv"]), Int(src["item_lv"]));
			tar["item_exp"] = Math.Max(Int(tar["item_exp"]), Int(src["item_exp"]));
			Player.RemovePart(c.P, c.I(2));
			return Synthesis(c.P, 0);
		}

		/// <summary>[session, character, tension_count, sources[], gold, pCoin]: a new skill (item_para_2_0 counts
		/// the skills learnt), paid with the sources, the gold and the coins the client shows.</summary>
		static JsonData CharaSkillLearn(Call c)
		{
			JsonData tar = Player.Part(c.P, c.I(1));
			int[] src = Ints(c.Arg(3));
			if (tar == null || src.Any(s => Player.Part(c.P, s) == null || Player.InUse(c.P, s))) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (!Player.Pay(c.P, c.I(4), c.I(5))) {
				return c.Fail(c.I(5) > 0 ? ERROR_COIN_SHORTAGE : ERROR_MATERIAL_SHORTAGE);
			}
			foreach (int s in src) {
				Player.RemovePart(c.P, s);
			}
			Add(tar, "item_para_2_0", 1);
			return Synthesis(c.P, 1);
		}

		/// <summary>[session, character, skill kind (0..4), isSysop]: one skill level up (item_para_1_n) for
		/// customize_gauge.json's gold at that level.</summary>
		static JsonData CharaSkillUp(Call c)
		{
			JsonData tar = Player.Part(c.P, c.I(1));
			int kind = c.I(2);
			JsonData gauge = Table("customize_gauge.json");
			if (tar == null || kind < 0 || kind > 4) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			int lv = Int(tar["item_para_1_" + kind]);
			if (lv >= gauge.Count - 1) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!Player.Pay(c.P, Int(gauge[lv]["gold"]))) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			tar["item_para_1_" + kind] = lv + 1;
			return Synthesis(c.P, 2);
		}

		/// <summary>[session, AGPaintShopParam[]]: each recolour takes one paint.</summary>
		static JsonData PaintShop(Call c)
		{
			JsonData list = c.Arg(1);
			if (Player.Count(c.P, PAINT_ITEM) < list.Count) {
				return c.Fail(ERROR_PAINT_SHORTAGE);
			}
			foreach (JsonData pp in Each(list)) {
				JsonData part = Player.Part(c.P, Int(pp["item_serial"]));
				if (part == null) {
					return c.Fail(ERROR_DATA_MISMATCH);
				}
				if (Int(part["item_para_1_3"]) == Int(pp["color"])) {
					return c.Fail(4051);
				}
			}
			foreach (JsonData pp in Each(list)) {
				Player.Part(c.P, Int(pp["item_serial"]))["item_para_1_3"] = pp["color"];
				Player.AddItem(c.P, PAINT_ITEM, -1);
			}
			JsonData r = Obj("AGPaintShopResult");
			r["parts_list"] = c.P["parts_list"];
			r["user_admin"] = c.P["user_admin"];
			return r;
		}
	}

	/// <summary>Trump cards: five slots of AGCard {card_id slot, card_row item, card_lv}.</summary>
	static class TrumpCard
	{
		/// <summary>[session, AGCard[]]: the first card takes the others' levels; the others leave their slots.</summary>
		static JsonData Synthesis(Call c)
		{
			int[] ids = Each(c.Arg(1)).Select(x => Int(x["card_id"])).ToArray();
			JsonData[] cards = ids.Select(id => Each(c.P["user_card"]).FirstOrDefault(x => Int(x["card_id"]) == id)).ToArray();
			if (ids.Length < 2 || cards.Any(x => x == null)) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			Add(cards[0], "card_lv", cards.Skip(1).Sum(x => Int(x["card_lv"])));
			c.P["user_card"] = Arr(Each(c.P["user_card"]).Where(x => !ids.Skip(1).Contains(Int(x["card_id"]))));
			JsonData r = Obj("AGCardSynthesisResult");
			r["user_card"] = c.P["user_card"];
			return r;
		}

		// [session, AGCard]
		static JsonData Remove(Call c)
		{
			int id = Int(c.Arg(1)["card_id"]);
			if (!Each(c.P["user_card"]).Any(x => Int(x["card_id"]) == id)) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			c.P["user_card"] = Arr(Each(c.P["user_card"]).Where(x => Int(x["card_id"]) != id));
			return c.P["user_card"];
		}
	}
}
