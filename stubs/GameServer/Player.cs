// Stand-in for the game's server: the player state and the rules every entry group shares
// (granting items, fuel regeneration, level from exp), read from the master data in res/.
using System;
using System.Linq;
using LitJson;
using static GameServer.Api;

namespace GameServer
{
	static class Player
	{
		// ITEM_CATEGO values of itemlist.json's _catego.
		const int T_SYASI = 11, T_CUNIT = 13, T_TAIHOU = 14, T_K_TAIHOU = 17, T_K_SE = 19, SCRAP = 24, TETUKUZU = 25, LUMBER = 26, CHARA = 38;
		public const int KIRIFUDA = 37;
		public const int GOLD = 1, FUEL_REGENE_INTERVAL_SEC = 300, CARD_SLOTS = 5;

		/// <summary>A new player from res/server/new_player.json: the starting kit.</summary>
		public static JsonData Create()
		{
			JsonData p = Copy(Table("server/new_player.json"));
			int id = Players().DefaultIfEmpty(100000).Max() + 1;
			p["user_id"] = id;
			p["password"] = Token(16);
			p["session_id"] = "";
			p["sequence"] = 0;
			p["invite_code"] = (id * 7 + 1000003).ToString("X");
			p["fuel_start_time"] = Time(DateTime.Now);
			p["last_login_time"] = Time(DateTime.Now);
			foreach (JsonData part in Each(p["parts_list"])) {
				part["user_item_serial"] = NextSerial(p);
			}
			return p;
		}

		public static string Token(int length)
		{
			var chars = new char[length];
			for (int i = 0; i < length; i++) {
				chars[i] = "0123456789abcdef"[Server.Rand.Next(16)];
			}
			return new string(chars);
		}

		public static int NextSerial(JsonData p)
		{
			Add(p, "next_serial", 1);
			return Int(p["next_serial"]);
		}

		/// <summary>The AGLogin the client takes its whole state from.</summary>
		public static JsonData Login(JsonData p)
		{
			JsonData l = Obj("AGLogin");
			foreach (string k in new[] { "session_id", "user_name", "user_icon", "tutorial_point", "invite_code", "user_admin", "parts_list", "set_frame", "team",
				"item_list", "rental_info", "register_info", "item_zukan", "monster_zukan", "monster_count", "gender_item_id" }) {
				l[k] = p[k];
			}
			l["user_card"] = Cards(p);
			// Lending none yet, he is offered his first team's vehicle, as friends see it (the register screen starts from it).
			l["register_info"] = p["register_info"] ?? Friend.Tank(p);
			l["app_version"] = Account.APP_VERSION;
			l["unlock_flag"] = Int(p["unlock_flag"]) | Unlocks(p);
			return l;
		}

		/// <summary>The customising the player's level opens (UserWork.IsUnlock*): holes at 20, a double
		/// engine at 21, a double C-unit at 22.</summary>
		static int Unlocks(JsonData p)
		{
			int lv = Level(p);
			return (lv >= 20 ? 2 : 0) | (lv >= 21 ? 4 : 0) | (lv >= 22 ? 8 : 0);
		}

		public static JsonData Item(int id)
		{
			JsonData items = Table("itemlist.json");
			return id < items.Count ? items[id] : null;
		}

		/// <summary>The item_effect.json row of a tool (item_dougu.json kouka), or null.</summary>
		public static JsonData Effect(int id)
		{
			int c = Catego(id);
			if (!(c == 7 || c == 8 || c == 9 || c == 27 || c == KIRIFUDA)) {
				return null;
			}
			return Table("item_effect.json")[Int(Table("item_dougu.json")[Int(Item(id)["index"])]["kouka"])];
		}

		public static int Catego(int id)
		{
			JsonData item = Item(id);
			return item == null ? 0 : Int(item["_catego"]);
		}

		/// <summary>Chassis, engines, C-units, weapons and characters are owned one by one as parts.</summary>
		public static bool IsPart(int id)
		{
			int c = Catego(id);
			return (c >= T_SYASI && c <= T_K_SE) || c == CHARA;
		}

		public static JsonData NewPart(JsonData p, int itemNo)
		{
			JsonData part = Obj("AGParts");
			part["user_item_serial"] = NextSerial(p);
			part["possess_flag"] = 1;
			part["parent_item_serial"] = 0;
			part["item_no"] = itemNo;
			part["item_kaizo_lv"] = 0;
			part["item_super"] = 0;
			part["item_lv"] = 1;
			part["item_exp"] = 0;
			foreach (string k in new[] { "1_0", "1_1", "1_2", "1_3", "1_4", "2_0", "2_1", "2_2", "3_0", "3_1", "3_2" }) {
				part["item_para_" + k] = 0;
			}
			// As _ST_ITEM.FromItemId sets up a new part: a chassis' colour, holes and double engine /
			// C-unit, a C-unit's traits, a character's number and skills, a weapon's colour.
			int c = Catego(itemNo);
			if (c == T_SYASI) {
				JsonData ch = Table("item_chassis.json")[Int(Item(itemNo)["index"])];
				part["item_para_1_3"] = ch["color"];
				part["item_para_3_0"] = Custom.InitHoles(itemNo);
				part["item_para_3_1"] = Int(ch["d_engine_f"]) == 2 ? 1 : 0;
				part["item_para_3_2"] = Int(ch["d_cunit_f"]) == 2 ? 1 : 0;
			} else if (c == T_CUNIT) {
				JsonData cu = Table("item_cunit.json")[Int(Item(itemNo)["index"])];
				for (int i = 0; i < 3; i++) {
					part["item_para_3_" + i] = cu["tokui_initial_lv"][i];
				}
			} else if (c == CHARA) {
				JsonData ch = Table("character.json")[Int(Item(itemNo)["index"])];
				part["item_para_1_0"] = itemNo;
				for (int i = 0; i < 3; i++) {
					part["item_para_2_" + i] = ch["skill"][i]["id"];
					part["item_para_3_" + i] = ch["skill"][i]["lv"];
				}
			} else if (c >= T_TAIHOU && c <= T_K_SE) {
				int color = Int(Table(HEIKI[(c - T_TAIHOU) % 3 + (c >= T_K_TAIHOU ? 3 : 0)])[Int(Item(itemNo)["index"])]["color"]);
				part["item_para_1_3"] = color > 7 ? 1 : color;
			}
			p["parts_list"].Add(part);
			Zukan(p, itemNo);
			return part;
		}

		public static void Zukan(JsonData p, int itemNo)
		{
			if (!Ints(p["item_zukan"]).Contains(itemNo)) {
				p["item_zukan"].Add(itemNo);
			}
		}

		// The weapon tables by category: cannon, machine gun, special equipment, then the fixed ones.
		static readonly string[] HEIKI = { "item_cannon.json", "item_mg.json", "item_se.json", "item_kotei.json", "item_kotei.json", "item_kotei.json" };

		public static JsonData Part(JsonData p, int serial)
		{
			return Each(p["parts_list"]).FirstOrDefault(x => Int(x["user_item_serial"]) == serial);
		}

		public static void RemovePart(JsonData p, int serial)
		{
			p["parts_list"] = Arr(Each(p["parts_list"]).Where(x => Int(x["user_item_serial"]) != serial && Int(x["parent_item_serial"]) != serial));
		}

		/// <summary>True when a team or a tank still uses the part.</summary>
		public static bool InUse(JsonData p, int serial)
		{
			foreach (JsonData t in Each(p["team"])) {
				for (int i = 1; i <= 3; i++) {
					if (Int(t["set_character_" + i]) == serial) {
						return true;
					}
				}
			}
			foreach (JsonData f in Each(p["set_frame"])) {
				foreach (string k in f.Keys) {
					if (k.StartsWith("set_") && k != "set_name" && f[k].IsInt && Int(f[k]) == serial) {
						return true;
					}
				}
			}
			return false;
		}

		public static int Count(JsonData p, int itemId)
		{
			JsonData it = Each(p["item_list"]).FirstOrDefault(x => Int(x["item_id"]) == itemId);
			return it == null ? 0 : Int(it["count"]);
		}

		public static void AddItem(JsonData p, int itemId, int n)
		{
			JsonData it = Each(p["item_list"]).FirstOrDefault(x => Int(x["item_id"]) == itemId);
			if (it == null) {
				it = Obj("AGItem");
				it["item_id"] = itemId;
				it["count"] = 0;
				p["item_list"].Add(it);
			}
			Add(it, "count", n);
			if (n > 0) {
				Zukan(p, itemId);
			}
		}

		/// <summary>Gives an item the way its category is kept: gold and materials in user_admin,
		/// parts one by one, trump cards in a free card slot, anything else counted in item_list.</summary>
		public static void Give(JsonData p, int itemId, int n)
		{
			JsonData a = p["user_admin"];
			int c = Catego(itemId);
			if (itemId == GOLD) {
				Add(a, "gold", n);
			} else if (c == TETUKUZU) {
				Add(a, "old_iron", n);
			} else if (c == SCRAP) {
				Add(a, "high_tech_scrap", n);
			} else if (c == LUMBER) {
				Add(a, "lumber", n);
			} else if (IsPart(itemId)) {
				for (int i = 0; i < n; i++) {
					NewPart(p, itemId);
				}
			} else if (c == KIRIFUDA) {
				for (int i = 0; i < n; i++) {
					AddCard(p, itemId, 1);
				}
			} else {
				AddItem(p, itemId, n);
			}
		}

		/// <summary>The five card slots as the client keeps them (UserWork.Cards; Map.AddMapCard puts a found card in a free
		/// one): the free ones as empty cards.</summary>
		public static JsonData Cards(JsonData p)
		{
			return Arr(Enumerable.Range(0, CARD_SLOTS).Select(slot => Each(p["user_card"]).FirstOrDefault(x => Int(x["card_id"]) == slot) ?? Empty(slot)));
		}

		static JsonData Empty(int slot)
		{
			JsonData card = Obj("AGCard");
			card["card_id"] = slot;
			card["card_row"] = 0;
			card["card_lv"] = 0;
			return card;
		}

		/// <summary>A card in the first free of the five slots; none when all are taken.</summary>
		public static void AddCard(JsonData p, int row, int lv)
		{
			for (int slot = 0; slot < CARD_SLOTS; slot++) {
				if (!Each(p["user_card"]).Any(x => Int(x["card_id"]) == slot)) {
					JsonData card = Obj("AGCard");
					card["card_id"] = slot;
					card["card_row"] = row;
					card["card_lv"] = lv;
					p["user_card"].Add(card);
					return;
				}
			}
		}

		public static void AddPresent(JsonData p, int itemId, int num, string title)
		{
			JsonData pr = Obj("AGPresent");
			Add(p, "next_present", 1);
			pr["id"] = p["next_present"];
			pr["item_id"] = itemId;
			pr["item_num"] = num;
			pr["title"] = title;
			pr["created_time"] = Time(DateTime.Now);
			p["present"].Add(pr);
		}

		/// <summary>Level from user_level.json: the highest row from 1 up whose exp is reached.</summary>
		public static int Level(JsonData p)
		{
			JsonData lv = Table("user_level.json");
			long exp = Int(p["user_admin"]["exp"]);
			int n = 1;
			while (n < lv.Count - 1 && Int(lv[n + 1]["exp"]) <= exp) {
				n++;
			}
			return n;
		}

		/// <summary>The facilities_extend.json row of a facility (FACILITY_TYPE) at a level.</summary>
		public static JsonData Facility(int type, int lv)
		{
			return Each(Table("facilities_extend.json")).FirstOrDefault(r => Int(r["name"]) == type && Int(r["lv"]) == lv);
		}

		public static readonly string[] FacilityField = { "fuel_plant", "lovemachine", "garage", "warehouse", "development_factory", "skill_dojo" };

		public static int FuelMax(JsonData p)
		{
			JsonData plant = Facility(0, Int(p["user_admin"]["fuel_plant"]));
			return Int(Table("user_level.json")[Level(p)]["max_fuel"]) + (plant == null ? 0 : Int(plant["effect_point"]));
		}

		/// <summary>Fuel now: one point back each FUEL_REGENE_INTERVAL_SEC from fuel_start_time up to the maximum.</summary>
		public static int Fuel(JsonData p)
		{
			int fuel = Int(p["fuel"]), max = FuelMax(p);
			if (fuel < max) {
				fuel = Math.Min(max, fuel + (int)Math.Max(0, (DateTime.Now - Time(p["fuel_start_time"])).TotalSeconds) / FUEL_REGENE_INTERVAL_SEC);
			}
			return fuel;
		}

		/// <summary>Sets the fuel held now, keeping the part of a point already regenerated.</summary>
		public static void SetFuel(JsonData p, int fuel)
		{
			int now = Fuel(p), max = FuelMax(p);
			DateTime start = Time(p["fuel_start_time"]);
			if (now >= max || start > DateTime.Now) {
				start = DateTime.Now;
			} else {
				start = start.AddSeconds((now - Int(p["fuel"])) * FUEL_REGENE_INTERVAL_SEC);
			}
			p["fuel"] = fuel;
			p["fuel_start_time"] = Time(start);
		}

		public static JsonData FuelData(JsonData p)
		{
			JsonData f = Obj("AGFuel");
			f["fuel"] = p["fuel"];
			f["fuel_start_time"] = p["fuel_start_time"];
			return f;
		}

		/// <summary>Takes gold (or platinum coins, free ones first) if there is enough.</summary>
		public static bool Pay(JsonData p, int gold, int coins = 0)
		{
			JsonData a = p["user_admin"];
			int free = Int(a["platinum_coin_free"]), paid = Int(a["platinum_coin"]);
			if (Int(a["gold"]) < gold || free + paid < coins) {
				return false;
			}
			Add(a, "gold", -gold);
			int fromFree = Math.Min(free, coins);
			a["platinum_coin_free"] = free - fromFree;
			a["platinum_coin"] = paid - (coins - fromFree);
			return true;
		}
	}
}
