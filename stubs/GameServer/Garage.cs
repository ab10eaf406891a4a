// Stand-in for the game's server: the UserWork, Shop, Custom and TrumpCard entries (the garage).
using System;
using System.Linq;
using LitJson;
using static GameServer.Api;

namespace GameServer
{
	static class UserWork
	{
		/// <summary>The garage state; login bonuses and the rental income paid at login are reported once.</summary>
		static JsonData Garage(Call c)
		{
			JsonData p = c.P, g = Obj("AGGarage");
			g["friend"] = Friend.List(p);
			g["fuel"] = Player.FuelData(p);
			p["ticket"] = Arr(Each(p["ticket"]).Where(t => Time(t["expire"]) > DateTime.Now));
			g["ticket"] = p["ticket"];
			g["present"] = p["present"];
			g["information"] = Support.Information();
			g["login_bonus"] = p["login_bonus"];
			p["login_bonus"] = Arr();
			g["guerrilla_bonus"] = Arr();
			g["rental_reward"] = null;
			if (Int(p["rental_paid"]) > 0) {
				JsonData rr = Obj("AGRentalReward");
				rr["gold"] = p["rental_paid"];
				p["rental_paid"] = 0;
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
			foreach (string k in new[] { "item_list", "parts_list", "present", "user_admin" }) {
				r[k] = c.P[k];
			}
			r["user_card"] = Player.Cards(c.P);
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

		/// <summary>[session, facilities_id (FACILITY_TYPE)]: a level's row in facilities_extend.json holds what extending
		/// from that level takes (the client's check and its count of levels read it so: the top level's row has none).</summary>
		static JsonData FacilityUpgrade(Call c)
		{
			JsonData a = c.P["user_admin"];
			string field = Player.FacilityField[c.I(1)];
			JsonData next = Player.Facility(c.I(1), Int(a[field]));
			if (Player.Facility(c.I(1), Int(a[field]) + 1) == null) {
				return c.Fail(c.I(1) == 3 ? ERROR_FACILITY_MAX_LEVEL_WAREHOUSE : ERROR_FACILITY_MAX_LEVEL_PARKING);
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

		public const int PCOIN_EXTEND_PRICE = 10, PCOIN_EXTEND_STEP = 1;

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
			// The default icon (-1) is the leader character, as the client finds its own (UserWork.UserIcon).
			JsonData leader = Player.Part(p, Int(p["team"][0]["set_character_1"]));
			g["user_icon"] = Int(p["user_icon"]) != -1 || leader == null ? p["user_icon"] : leader["item_no"];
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

		public const int REFUEL_PRICE = 10;

		/// <summary>A full tank more for platinum coins: the fuel may pass the tank, as the confirm dialog says.</summary>
		static JsonData Refuel(Call c)
		{
			if (Player.Fuel(c.P) >= Player.FuelMax(c.P)) {
				return c.Fail(ERROR_FUEL_FULLCHARGE);
			}
			if (!Player.Pay(c.P, 0, REFUEL_PRICE)) {
				return c.Fail(ERROR_COIN_SHORTAGE);
			}
			Player.SetFuel(c.P, Player.Fuel(c.P) + Player.FuelMax(c.P));
			JsonData r = Obj("AGRefuelResult");
			r["fuel"] = Player.FuelData(c.P);
			r["user_admin"] = c.P["user_admin"];
			return r;
		}
	}

	/// <summary>Customising, at the costs the client's screens show. A part's three customise levels are
	/// item_para_1_0..2 with their gauges item_para_2_0..2 (customize_gauge.json), a chassis' holes
	/// item_para_3_0, its double engine / C-unit item_para_3_1 / 3_2, a C-unit's trait levels
	/// item_para_3_0..2; a character's skills are item_para_2_n (id) and item_para_3_n (level).</summary>
	static class Custom
	{
		public const int METAL_RARE = 13, METAMITE = 14, HOLE_GOLD = 10000, CLOSE_GOLD = 3000, SUPER_GOLD = 3000, SUPER_STEP = 5,
			DOUBLE_GOLD = 50000, DOUBLE_METAMITE = 5, METAL_GOLD = 1000, PAINT_CHASSIS = 50, PAINT_WEAPON = 20, KAIZO_CAP = 99, TRAIT_MAX = 10, MAX_HOLES = 6;
		const int T_SYASI = 11, T_CUNIT = 13;

		// The tables of parts by category from T_SYASI on.
		static readonly string[] tables = { "item_chassis.json", "item_engine.json", "item_cunit.json", "item_cannon.json", "item_mg.json", "item_se.json", "item_kotei.json", "item_kotei.json", "item_kotei.json" };

		static JsonData Row(int itemNo)
		{
			int cat = Player.Catego(itemNo) - T_SYASI;
			return cat < 0 || cat >= tables.Length ? null : Table(tables[cat])[Int(Player.Item(itemNo)["index"])];
		}

		/// <summary>The part of the first argument if it is the player's and of the given category (0: any part).</summary>
		static JsonData Target(Call c, int catego = 0)
		{
			JsonData part = Player.Part(c.P, c.I(1));
			return part == null || Row(Int(part["item_no"])) == null || (catego != 0 && Player.Catego(Int(part["item_no"])) != catego) ? null : part;
		}

		static JsonData Result(JsonData p, string cls = "AGCustomizeResult")
		{
			JsonData r = Obj(cls);
			r["user_admin"] = p["user_admin"];
			r["item_list"] = p["item_list"];
			r["parts_list"] = p["parts_list"];
			return r;
		}

		static bool PayItems(JsonData p, int gold, int item, int count)
		{
			if (Player.Count(p, item) < count || !Player.Pay(p, gold)) {
				return false;
			}
			Player.AddItem(p, item, -count);
			return true;
		}

		/// <summary>[session, chassis serial, holes to add]: new hole n (from 0) costs n + 1 metamite and 10000 gold each.</summary>
		static JsonData AddHole(Call c)
		{
			JsonData ch = Target(c, T_SYASI);
			int before = ch == null ? 0 : Int(ch["item_para_3_0"]), after = before + c.I(2);
			if (ch == null || c.I(2) <= 0) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (after > MaxHoles(Int(ch["item_no"]))) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			int metamite = Enumerable.Range(before, after - before).Sum(i => i + 1);
			if (!PayItems(c.P, metamite * HOLE_GOLD, METAMITE, metamite)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			ch["item_para_3_0"] = after;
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

		/// <summary>As many holes as chassis_anakaizou.json lets the chassis' base type add after its own.</summary>
		static int MaxHoles(int itemNo)
		{
			JsonData chassis = Table("item_chassis.json")[Int(Player.Item(itemNo)["index"])];
			int group = Int(Table("chassis_base_type.json")[Int(chassis["kihon"])]["ana_kaizo"]);
			int n = InitHoles(itemNo);
			while (n < 5 && Ints(Table("chassis_anakaizou.json")[group * 6 + n]["kaizo"]).Take(3).Any(k => k != 0)) {
				n++;
			}
			return n;
		}

		/// <summary>[session, chassis serial]: back to its own holes for 3000 gold; what sat in the added ones comes off.</summary>
		static JsonData InitialHole(Call c)
		{
			JsonData ch = Target(c, T_SYASI);
			if (ch == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (!Player.Pay(c.P, CLOSE_GOLD)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			int holes = InitHoles(Int(ch["item_no"]));
			ch["item_para_3_0"] = holes;
			foreach (JsonData frame in Each(c.P["set_frame"]).Where(f => Int(f["set_user_chassis"]) == c.I(1))) {
				for (int i = holes + 1; i <= MAX_HOLES; i++) {
					frame["set_chassis_hole_id_" + i] = 0;
				}
			}
			return Result(c.P);
		}

		static int Level(JsonData part)
		{
			return Int(part["item_para_1_0"]) + Int(part["item_para_1_1"]) + Int(part["item_para_1_2"]);
		}

		/// <summary>_ST_ITEM.CalcKaizoMax: the table's kaizo_max plus the limit breaks, at most 99.</summary>
		static int KaizoMax(JsonData part)
		{
			return Math.Min(KAIZO_CAP, Int(Row(Int(part["item_no"]))["kaizo_max"]) + Int(part["item_super"]));
		}

		/// <summary>[session, part serial]: a part customised to its limit breaks it by 5 more levels, for
		/// a tenth of its limit in rare metal and 3000 gold; the glory counts it (super_count).</summary>
		static JsonData Super(Call c)
		{
			JsonData part = Target(c);
			if (part == null || Level(part) < KaizoMax(part)) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (Level(part) >= KAIZO_CAP) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!PayItems(c.P, SUPER_GOLD, METAL_RARE, KaizoMax(part) / 10)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			part["item_super"] = Math.Min(KAIZO_CAP - Int(Row(Int(part["item_no"]))["kaizo_max"]), Int(part["item_super"]) + SUPER_STEP);
			Add(c.P["glory"], "super_count", 1);
			return Result(c.P);
		}

		static JsonData DoubleEngine(Call c)
		{
			return Double(c, "item_para_3_1", "item_para_3_2");
		}

		static JsonData DoubleCUnit(Call c)
		{
			return Double(c, "item_para_3_2", "item_para_3_1");
		}

		/// <summary>[session, chassis serial]: room for a second engine or C-unit, for 50000 gold and 5 metamite; it
		/// takes the place of the other (the screen asks first and takes that second part off).</summary>
		static JsonData Double(Call c, string flag, string other)
		{
			JsonData ch = Target(c, T_SYASI);
			if (ch == null) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (Int(ch[flag]) != 0) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!PayItems(c.P, DOUBLE_GOLD, METAMITE, DOUBLE_METAMITE)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			ch[flag] = 1;
			ch[other] = 0;
			return Result(c.P);
		}

		/// <summary>[session, parts serials]: for 1000 gold a part, each part melts into as much rare metal as its rarity (none
		/// for a common one).</summary>
		static JsonData Metallurgy(Call c)
		{
			int[] serials = Ints(c.Arg(1));
			if (serials.Any(s => Player.Part(c.P, s) == null || (Int(Player.Part(c.P, s)["possess_flag"]) & 2) != 0 || Player.InUse(c.P, s))) {
				return c.Fail(ERROR_ITEM_THROW_AWAY);
			}
			if (!Player.Pay(c.P, serials.Length * METAL_GOLD)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			JsonData got = Arr();
			foreach (int s in serials) {
				int n = Int(Player.Item(Int(Player.Part(c.P, s)["item_no"]))["rare"]);
				Player.RemovePart(c.P, s);
				if (n > 0) {
					Player.AddItem(c.P, METAL_RARE, n);
				}
				got.Add(n);
			}
			JsonData r = Result(c.P, "AGMetallurgyResult");
			r["result_list"] = got;
			return r;
		}

		/// <summary>[session, target, sources[], trait]: each source of the same category fills the target's gauges by its
		/// kaizo_gauge and costs customize_gauge.json's gold at the target's level; levels stop at the limit. A C-unit's
		/// chosen trait rises with each level gained. The glory counts the synthesis (custom_count). The effect
		/// (CUiCharaGouseiTypeA plays 1-3, each grander) is 1 with no level gained, 2 with one, 3 with more.</summary>
		static JsonData PartsSynthesis(Call c)
		{
			JsonData tar = Target(c);
			int[] src = Ints(c.Arg(2));
			if (tar == null || src.Length == 0 || src.Contains(c.I(1)) || src.Any(s => Player.Part(c.P, s) == null || Player.InUse(c.P, s) || (Int(Player.Part(c.P, s)["possess_flag"]) & 2) != 0
				|| Player.Catego(Int(Player.Part(c.P, s)["item_no"])) != Player.Catego(Int(tar["item_no"])))) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData gauge = Table("customize_gauge.json");
			int max = KaizoMax(tar), before = Level(tar);
			if (before >= max) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			if (!Player.Pay(c.P, Int(gauge[before]["gold"]) * src.Length)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			foreach (int s in src) {
				int[] gain = Gauge(Int(Player.Part(c.P, s)["item_no"]));
				for (int i = 0; i < 3; i++) {
					Add(tar, "item_para_2_" + i, gain[i]);
					while (Level(tar) < max && Int(tar["item_para_2_" + i]) >= Int(gauge[Int(tar["item_para_1_" + i])]["exp"])) {
						Add(tar, "item_para_2_" + i, -Int(gauge[Int(tar["item_para_1_" + i])]["exp"]));
						Add(tar, "item_para_1_" + i, 1);
					}
				}
				Player.RemovePart(c.P, s);
			}
			int trait = c.I(3);
			if (Player.Catego(Int(tar["item_no"])) == T_CUNIT && trait >= 0 && trait < 3 && Int(tar["item_para_3_" + trait]) != 0) {
				tar["item_para_3_" + trait] = Math.Min(TRAIT_MAX, Int(tar["item_para_3_" + trait]) + Level(tar) - before);
			}
			tar["item_kaizo_lv"] = Level(tar);
			// A part at its limit opens the limit break and rare metal (UserWork.IsUnlockGenkaiToppa): the login's unlock bit 1.
			if (Level(tar) >= max) {
				c.P["unlock_flag"] = Int(c.P["unlock_flag"]) | 1;
			}
			Add(c.P["glory"], "custom_count", 1);
			return Synthesis(c.P, Math.Min(3, 1 + Level(tar) - before));
		}

		/// <summary>The kaizo_gauge of an item's row, per customise stat.</summary>
		static int[] Gauge(int itemNo)
		{
			JsonData g = Row(itemNo)["kaizo_gauge"];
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

		static bool Characters(Call c, int tar, int[] src)
		{
			return Player.Part(c.P, tar) != null && !src.Contains(tar) && new[] { tar }.Concat(src).All(s => Player.Part(c.P, s) != null && Player.Catego(Int(Player.Part(c.P, s)["item_no"])) == 38)
				&& src.All(s => !Player.InUse(c.P, s) && (Int(Player.Part(c.P, s)["possess_flag"]) & 2) == 0);
		}

		/// <summary>[session, character, materials[]]: each material gives character_gousei_exp.json's exp for its rarity plus
		/// a fifth of its own exp; item_exp is the exp within the level and character_exp.json each level's need. The effect
		/// is a plain success (1; CUiCharaGouseiTypeA plays 1-3).</summary>
		static JsonData CharaSynthesis(Call c)
		{
			int[] src = Ints(c.Arg(2));
			if (src.Length == 0 || !Characters(c, c.I(1), src)) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData tar = Player.Part(c.P, c.I(1)), gousei = Table("character_gousei_exp.json"), exp = Table("character_exp.json");
			foreach (int s in src) {
				JsonData m = Player.Part(c.P, s);
				int cumulative = Enumerable.Range(0, Int(m["item_lv"])).Sum(i => Int(exp[i]["exp"])) + Int(m["item_exp"]);
				Add(tar, "item_exp", Int(gousei[Int(Player.Item(Int(m["item_no"]))["rare"])]["exp"]) + cumulative / 5);
				Player.RemovePart(c.P, s);
			}
			while (Int(tar["item_lv"]) < exp.Count - 1 && Int(tar["item_exp"]) >= Int(exp[Int(tar["item_lv"])]["exp"])) {
				Add(tar, "item_exp", -Int(exp[Int(tar["item_lv"])]["exp"]));
				Add(tar, "item_lv", 1);
			}
			if (Int(tar["item_lv"]) == exp.Count - 1) {
				tar["item_exp"] = 0;
			}
			return Synthesis(c.P, 1);
		}

		/// <summary>[session, target, source]: the source character's level passes to the target.</summary>
		static JsonData CharaTransmigration(Call c)
		{
			if (!Characters(c, c.I(1), new[] { c.I(2) })) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData tar = Player.Part(c.P, c.I(1)), src = Player.Part(c.P, c.I(2));
			if (Int(src["item_lv"]) > Int(tar["item_lv"])) {
				tar["item_lv"] = src["item_lv"];
				tar["item_exp"] = src["item_exp"];
			}
			Player.RemovePart(c.P, c.I(2));
			return Synthesis(c.P, 0);
		}

		/// <summary>[session, character, donor, materials[], slot, 0]: the donor's first skill goes into the slot (0-2), for
		/// the gold the screen asks by the character's rarity; donor and materials are used up.</summary>
		static JsonData CharaSkillLearn(Call c)
		{
			int[] src = Ints(c.Arg(3)).Concat(new[] { c.I(2) }).ToArray();
			int slot = c.I(4);
			if (slot < 0 || slot > 2 || !Characters(c, c.I(1), src)) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData tar = Player.Part(c.P, c.I(1)), donor = Player.Part(c.P, c.I(2));
			int[] cost = { 10000, 10000, 20000, 30000, 50000 };
			if (!Player.Pay(c.P, cost[Math.Min(4, Int(Player.Item(Int(tar["item_no"]))["rare"]))], c.I(5))) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			tar["item_para_2_" + slot] = donor["item_para_2_0"];
			tar["item_para_3_" + slot] = Math.Max(1, Int(donor["item_para_3_0"]));
			foreach (int s in src) {
				Player.RemovePart(c.P, s);
			}
			return Synthesis(c.P, 0);
		}

		/// <summary>[session, character, material, skill slot]: the slot's skill one level up (as far as
		/// character_skill_lvdata.json goes: its data[lv], level 0 first); the material is used up.</summary>
		static JsonData CharaSkillUp(Call c)
		{
			int slot = c.I(3);
			if (slot < 0 || slot > 2 || !Characters(c, c.I(1), new[] { c.I(2) })) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			JsonData tar = Player.Part(c.P, c.I(1));
			int skill = Int(tar["item_para_2_" + slot]), lv = Int(tar["item_para_3_" + slot]);
			if (skill == 0) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (lv >= Table("character_skill_lvdata.json")[skill]["data"].Count - 1) {
				return c.Fail(ERROR_MAX_CUSTOM_LEVEL);
			}
			tar["item_para_3_" + slot] = lv + 1;
			Player.RemovePart(c.P, c.I(2));
			return Synthesis(c.P, 0);
		}

		/// <summary>[session, AGPaintShopParam[]]: 50 gold for a chassis, 20 for a weapon.</summary>
		static JsonData PaintShop(Call c)
		{
			JsonData list = c.Arg(1);
			int gold = 0;
			foreach (JsonData pp in Each(list)) {
				JsonData part = Player.Part(c.P, Int(pp["item_serial"]));
				if (part == null) {
					return c.Fail(ERROR_DATA_MISMATCH);
				}
				if (Int(part["item_para_1_3"]) == Int(pp["color"])) {
					return c.Fail(ERROR_PAINT_NOT_CHANGE);
				}
				gold += Player.Catego(Int(part["item_no"])) == T_SYASI ? PAINT_CHASSIS : PAINT_WEAPON;
			}
			if (!Player.Pay(c.P, gold)) {
				return c.Fail(ERROR_PAINT_SHORTAGE);
			}
			foreach (JsonData pp in Each(list)) {
				Player.Part(c.P, Int(pp["item_serial"]))["item_para_1_3"] = pp["color"];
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
