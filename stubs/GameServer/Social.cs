// Stand-in for the game's server: the Friend, Rental and InAppBilling entries.
using System;
using System.Linq;
using LitJson;
using static GameServer.Api;

namespace GameServer
{
	/// <summary>p["friends"]: {user_id, status} with status 1 friends, 2 asked by me, 3 (AGFriend.REQUEST) asking me.</summary>
	static class Friend
	{
		const int FRIEND = 1, ASKED = 2, REQUEST = 3;

		public static JsonData List(JsonData p)
		{
			return Arr(Each(p["friends"]).Select(f => Of(Load(Int(f["user_id"])), Int(f["status"]))).Where(f => f != null));
		}

		static JsonData Of(JsonData other, int status)
		{
			if (other == null) {
				return null;
			}
			JsonData f = Obj("AGFriend");
			f["user_id"] = other["user_id"];
			f["status"] = status;
			f["is_new"] = 0;
			f["glory_history"] = UserWork.Glory(other);
			f["another_rental"] = other["register_info"] ?? Tank(other);
			return f;
		}

		/// <summary>The tank a friend is seen with when he lends none (as a lent one, Rental.Register): his first team's first
		/// tank, the parts on it and its character.</summary>
		public static JsonData Tank(JsonData other)
		{
			JsonData team = other["team"][0];
			JsonData frame = Each(other["set_frame"]).FirstOrDefault(x => Int(x["user_set_id"]) == Int(team["set_team_1"]));
			if (frame == null) {
				return null;
			}
			int[] fitted = frame.Keys.Where(k => k.StartsWith("set_user_") || k.StartsWith("set_chassis_hole_")).Select(k => Int(frame[k])).Concat(new[] { Int(team["set_character_1"]) }).Where(v => v > 0).ToArray();
			JsonData r = Obj("AGAnotherRental");
			r["set_frame"] = frame;
			r["parts_list"] = Arr(Each(other["parts_list"]).Where(x => fitted.Contains(Int(x["user_item_serial"])) || fitted.Contains(Int(x["parent_item_serial"]))));
			r["set_chara_serial"] = team["set_character_1"];
			r["gold"] = 0;
			return r;
		}

		static int Status(JsonData p, int id)
		{
			JsonData f = Each(p["friends"]).FirstOrDefault(x => Int(x["user_id"]) == id);
			return f == null ? 0 : Int(f["status"]);
		}

		static void Set(JsonData p, int id, int status)
		{
			JsonData rest = Arr(Each(p["friends"]).Where(x => Int(x["user_id"]) != id));
			if (status != 0) {
				JsonData f = Obj(null);
				f["user_id"] = id;
				f["status"] = status;
				rest.Add(f);
			}
			p["friends"] = rest;
		}

		static int Max(JsonData p)
		{
			return Int(Table("user_level.json")[Player.Level(p)]["max_friend"]);
		}

		static JsonData GetList(Call c)
		{
			return List(c.P);
		}

		// [session, tar_user_id]: a request, or friends at once when they asked first.
		static JsonData Request(Call c)
		{
			int me = Int(c.P["user_id"]), id = c.I(1);
			JsonData other = Load(id);
			if (id == me) {
				return c.Fail(ERROR_TARGET_MYSELF);
			}
			if (other == null) {
				return c.Fail(ERROR_TARGET_NOT_FOUND);
			}
			int st = Status(c.P, id);
			if (st == FRIEND) {
				return c.Fail(ERROR_FRIEND_FRENDLY);
			}
			if (st == ASKED) {
				return c.Fail(ERROR_FRIEND_REQUESTED);
			}
			if (c.P["friends"].Count >= Max(c.P)) {
				return c.Fail(ERROR_FRIEND_MAX_MY);
			}
			if (other["friends"].Count >= Max(other)) {
				return c.Fail(ERROR_FRIEND_MAX_OPPONENT);
			}
			Set(c.P, id, st == REQUEST ? FRIEND : ASKED);
			Set(other, me, st == REQUEST ? FRIEND : REQUEST);
			Save(other);
			return List(c.P);
		}

		// [session, tar_user_id]: accepts their request.
		static JsonData Approval(Call c)
		{
			JsonData other = Load(c.I(1));
			if (other == null || Status(c.P, c.I(1)) != REQUEST) {
				return c.Fail(ERROR_TARGET_NOT_FOUND);
			}
			if (Each(c.P["friends"]).Count(x => Int(x["status"]) == FRIEND) >= Max(c.P)) {
				return c.Fail(ERROR_FRIEND_MAX_MY);
			}
			Set(c.P, c.I(1), FRIEND);
			Set(other, Int(c.P["user_id"]), FRIEND);
			Save(other);
			return List(c.P);
		}

		// [session, tar_user_id]: refuses a request, withdraws one, or ends a friendship.
		static JsonData Denial(Call c)
		{
			JsonData other = Load(c.I(1));
			Set(c.P, c.I(1), 0);
			if (other != null) {
				Set(other, Int(c.P["user_id"]), 0);
				Save(other);
			}
			return List(c.P);
		}

		// [session, user_game_id]
		static JsonData Search(Call c)
		{
			JsonData other = c.I(1) == Int(c.P["user_id"]) ? null : Load(c.I(1));
			return other == null ? c.Fail(ERROR_TARGET_NOT_FOUND) : Of(other, Status(c.P, c.I(1)));
		}
	}

	/// <summary>Renting tanks: a player registers a tank with a character and a price (register_info);
	/// another pays that price to its owner (rental_income, paid out at the owner's next login).</summary>
	static class Rental
	{
		// [session, user_set_id, character serial, price]
		static JsonData Register(Call c)
		{
			JsonData frame = Each(c.P["set_frame"]).FirstOrDefault(f => Int(f["user_set_id"]) == c.I(1));
			if (frame == null || Player.Part(c.P, c.I(2)) == null || c.I(3) < 0) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			int[] fitted = frame.Keys.Where(k => k.StartsWith("set_user_") || k.StartsWith("set_chassis_hole_")).Select(k => Int(frame[k])).Concat(new[] { c.I(2) }).Where(v => v > 0).ToArray();
			JsonData r = Obj("AGAnotherRental");
			r["set_frame"] = frame;
			r["parts_list"] = Arr(Each(c.P["parts_list"]).Where(x => fitted.Contains(Int(x["user_item_serial"])) || fitted.Contains(Int(x["parent_item_serial"]))));
			r["set_chara_serial"] = c.I(2);
			r["gold"] = c.I(3);
			c.P["register_info"] = r;
			return r;
		}

		// [session, type (1 friends, 2 all), min_money, max_money]: other players' registered tanks within the price range; none found is
		// an error, as Friend.Search's.
		static JsonData Search(Call c)
		{
			int min = c.I(2), max = c.I(3);
			int[] friends = Each(c.P["friends"]).Where(f => Int(f["status"]) == 1).Select(f => Int(f["user_id"])).ToArray();
			JsonData found = Arr(Players().Where(id => id != Int(c.P["user_id"]) && (c.I(1) != 1 || friends.Contains(id))).Select(Load)
				.Where(o => o["register_info"] != null && Int(o["register_info"]["gold"]) >= min && (max <= 0 || Int(o["register_info"]["gold"]) <= max))
				.Select(o => Friend_Of(c.P, o)));
			return found.Count == 0 ? c.Fail(ERROR_TARGET_NOT_FOUND) : found;
		}

		static JsonData Friend_Of(JsonData p, JsonData o)
		{
			JsonData f = Obj("AGFriend");
			f["user_id"] = o["user_id"];
			JsonData mine = Each(p["friends"]).FirstOrDefault(x => Int(x["user_id"]) == Int(o["user_id"]));
			f["status"] = mine == null ? 0 : mine["status"];
			f["is_new"] = 0;
			f["glory_history"] = UserWork.Glory(o);
			f["another_rental"] = o["register_info"];
			return f;
		}

		// [session, owner user_game_id, rental_time (1, 2, 3: 1, 6, 12 hours)]: the price is an hour's, as the screen shows.
		static JsonData Decide(Call c)
		{
			JsonData owner = c.I(1) == Int(c.P["user_id"]) ? null : Load(c.I(1));
			int hours = c.I(2) == 1 ? 1 : c.I(2) == 2 ? 6 : c.I(2) == 3 ? 12 : 0;
			if (owner == null || owner["register_info"] == null) {
				return c.Fail(ERROR_TARGET_NOT_FOUND);
			}
			if (hours == 0) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			int gold = Int(owner["register_info"]["gold"]) * hours;
			if (!Player.Pay(c.P, gold)) {
				return c.Fail(ERROR_MATERIAL_SHORTAGE);
			}
			Add(owner, "rental_income", gold);
			Save(owner);
			JsonData info = Obj("AGRentalInfo");
			info["friend"] = Friend_Of(c.P, owner);
			info["expire"] = Time(DateTime.Now.AddHours(hours));
			c.P["rental_info"] = info;
			JsonData r = Obj("AGRentalDecideResult");
			r["user_admin"] = c.P["user_admin"];
			r["info"] = info;
			return r;
		}

		/// <summary>The borrowed tank goes back.</summary>
		static JsonData Release(Call c)
		{
			c.P["rental_info"] = null;
			return null;
		}
	}

	/// <summary>Coin purchases: res/server/iab.json lists the products and the monthly limits by age.
	/// BuyCoin grants coins only for a paid purchase (purchaseState 0) of a listed product, once per
	/// order, and only the one receipt after a test's own PayNextReceipt: there is no store to check one with; the billing
	/// stand-in never pays either, so nothing is granted there.</summary>
	public static class InAppBilling
	{
		// [session, type]
		static JsonData GetList(Call c)
		{
			return Arr(Each(Table("server/iab.json")["products"]).Select(x => {
				JsonData i = Obj("AGIABItem");
				i["product_id"] = x["product_id"];
				i["amount"] = x["amount"];
				return i;
			}));
		}

		// [session, year, month]
		static JsonData SetBirthDay(Call c)
		{
			int year = c.I(1), month = c.I(2);
			if (year < 1900 || month < 1 || month > 12 || new DateTime(year, month, 1) > DateTime.Today) {
				return c.Fail(ERROR_INVALID_BIRTHDAY);
			}
			c.P["birth_year"] = year;
			c.P["birth_month"] = month;
			return Limit(c.P);
		}

		static JsonData GetLimitInfo(Call c)
		{
			return Limit(c.P);
		}

		/// <summary>The monthly limit for the player's age (0: none) and what this month has spent.</summary>
		static JsonData Limit(JsonData p)
		{
			JsonData l = Obj("AGIABLimitInfo");
			int year = Int(p["birth_year"]);
			l["birthday_year"] = year;
			l["payment_limit"] = 0;
			if (year != 0) {
				int age = DateTime.Today.Year - year - (DateTime.Today.Month < Int(p["birth_month"]) ? 1 : 0);
				JsonData row = Each(Table("server/iab.json")["limits"]).FirstOrDefault(x => age < Int(x["under_age"]));
				l["payment_limit"] = row == null ? 0 : row["limit"];
			}
			string month = DateTime.Today.ToString("yyyy-MM");
			l["payment_now"] = (string)p["payment_month"] == month ? p["payment_now"] : 0;
			return l;
		}

		/// <summary>There is no store to check a receipt's signature with: every receipt is refused but the next one after
		/// a test's own call of this.</summary>
		public static void PayNextReceipt()
		{
			payNextReceipt = true;
		}

		static bool payNextReceipt;

		// [session, AGBuyCoin_GooglePlay {json_data, signature}]
		static JsonData BuyCoin_GooglePlay(Call c)
		{
			bool paid = payNextReceipt;
			payNextReceipt = false;
			if (!paid) {
				return c.Fail(ERROR_UNKNOWN);
			}
			JsonData order;
			try {
				order = JsonMapper.ToObject((string)c.Arg(1)["json_data"]);
			} catch (Exception) {
				return c.Fail(ERROR_UNKNOWN);
			}
			string productId = order.ContainsKey("productId") ? (string)order["productId"] : null;
			JsonData product = Each(Table("server/iab.json")["products"]).FirstOrDefault(x => (string)x["product_id"] == productId);
			if (product == null || !order.ContainsKey("purchaseState") || Int(order["purchaseState"]) != 0 || !order.ContainsKey("orderId")
				|| Each(c.P["orders"]).Any(o => (string)o == (string)order["orderId"])) {
				return c.Fail(ERROR_UNKNOWN);
			}
			JsonData limit = Limit(c.P);
			int spent = Int(limit["payment_now"]) + Int(product["price"]);
			if (Int(limit["birthday_year"]) == 0 || (Int(limit["payment_limit"]) > 0 && spent > Int(limit["payment_limit"]))) {
				return c.Fail(ERROR_COIN_BUY_OVER);
			}
			c.P["orders"].Add((string)order["orderId"]);
			c.P["payment_month"] = DateTime.Today.ToString("yyyy-MM");
			c.P["payment_now"] = spent;
			Add(c.P["user_admin"], "platinum_coin", Int(product["amount"]));
			JsonData r = Obj("AGBuyCoinResult");
			r["platinum_coin"] = c.P["user_admin"]["platinum_coin"];
			return r;
		}
	}
}
