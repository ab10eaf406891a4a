// Stand-in for the game's server: the Account, Support, Tutorial, QuestCheck and Debug entries.
using System;
using System.Linq;
using LitJson;
using static GameServer.Api;

namespace GameServer
{
	static class Account
	{
		/// <summary>The app version the server expects (AGAPI sends app_version 3).</summary>
		public const int APP_VERSION = 3;

		static JsonData GetAppVersion(Call c)
		{
			return APP_VERSION;
		}

		// [session, inv_code, client_info]
		static JsonData CreateAccount(Call c)
		{
			JsonData p = Player.Create();
			p["client_info"] = c.Arg(2);
			c.P = p;
			NewSession(p);
			JsonData r = Obj("AGCreateAccont");
			r["user_game_id"] = p["user_id"];
			r["user_password"] = p["password"];
			r["login_data"] = Player.Login(p);
			return r;
		}

		// [session, user_id, user_pass, client_info]
		static JsonData Login(Call c)
		{
			JsonData p = Load(c.I(1));
			if (p == null || (string)p["password"] != c.S(2)) {
				return c.Fail(ERROR_DATA_TAKEOVER);
			}
			c.P = p;
			p["client_info"] = c.Arg(3);
			// Rental income is paid here, where the client reads the gold; the next garage reports it (rental_paid).
			Add(p["user_admin"], "gold", Int(p["rental_income"]));
			Add(p, "rental_paid", Int(p["rental_income"]));
			p["rental_income"] = 0;
			NewSession(p);
			return Player.Login(p);
		}

		/// <summary>A new session; on the first login of a day the next login bonus day goes to the present box.</summary>
		static void NewSession(JsonData p)
		{
			p["session_id"] = Player.Token(32);
			DateTime last = Time(p["last_login_time"]);
			p["last_login_time"] = Time(DateTime.Now);
			if (last.Date == DateTime.Today && Int(p["login_days"]) > 0) {
				return;
			}
			JsonData bonus = Table("login_bonus.json")[0];
			int id = Int(bonus["id"]);
			var days = Each(Table("login_bonus_reward.json")).Where(r => Int(r["login_bonus_id"]) == id).ToArray();
			int day = Int(p["login_days"]) % days.Max(r => Int(r["day"])) + 1;
			p["login_days"] = day;
			foreach (JsonData r in days.Where(r => Int(r["day"]) == day)) {
				Player.AddPresent(p, Int(r["item_id"]), Int(r["item_count"]), (string)bonus["title"]);
			}
			JsonData lb = Obj("AGLoginBonus");
			lb["login_bonus_id"] = id;
			lb["day"] = day;
			lb["message"] = (string)bonus["title"];
			p["login_bonus"].Add(lb);
		}
	}

	static class Support
	{
		static JsonData GetInformation(Call c)
		{
			return Information();
		}

		/// <summary>The notices of res/server/information.json that have started.</summary>
		public static JsonData Information()
		{
			JsonData info = Obj("AGInformation");
			foreach (string list in new[] { "event_list", "info_list" }) {
				info[list] = Arr(Each(Table("server/information.json")[list]).Where(d => Time(d["start_datetime"]) <= DateTime.Now));
			}
			return info;
		}

		// [session, name]
		static JsonData SetName(Call c)
		{
			string name = c.S(1);
			if (string.IsNullOrEmpty(name)) {
				return c.Fail(ERROR_WORD_EMPTY);
			}
			if (name.Length > Tutorial.NAME_MAX) {
				return c.Fail(ERROR_WORD_OVER);
			}
			c.P["user_name"] = name;
			return Player.Login(c.P);
		}

		// [session, user_icon]
		static JsonData SetIcon(Call c)
		{
			c.P["user_icon"] = c.I(1);
			return Player.Login(c.P);
		}

		/// <summary>A transfer code for this account, valid for a week.</summary>
		static JsonData GetInheriting(Call c)
		{
			JsonData r = Obj("AGInheriting");
			r["inheriting_code"] = c.P["inheriting_code"] = Player.Token(8);
			r["expiration_time"] = c.P["inheriting_expire"] = Time(DateTime.Now.AddDays(7));
			return r;
		}

		// [session, user_id, inheriting code, client_info]: a new password, so the old device's login fails.
		static JsonData InheritingAccount(Call c)
		{
			JsonData p = Load(c.I(1));
			if (p == null || p["inheriting_code"] == null || (string)p["inheriting_code"] != c.S(2)) {
				return c.Fail(ERROR_DATA_TAKEOVER_AUTHENTICATION);
			}
			if (Time(p["inheriting_expire"]) < DateTime.Now) {
				return c.Fail(ERROR_DATA_TAKEOVER_OUT_PERIOD);
			}
			c.P = p;
			p["password"] = Player.Token(16);
			p["session_id"] = "";
			JsonData r = Obj("AGInheritingAccount");
			r["user_game_id"] = p["user_id"].ToString();
			r["user_password"] = p["password"];
			return r;
		}

		/// <summary>The transfer is done: the code is spent.</summary>
		static JsonData InheritingUse(Call c)
		{
			c.P["inheriting_code"] = null;
			return Obj("AGDummyAPI");
		}

		// [session, client_info]
		static JsonData SetOption(Call c)
		{
			c.P["client_info"] = c.Arg(1);
			return Obj("AGDummyAPI");
		}

		// [session, pcode]: res/server/present_codes.json, each code once a player.
		static JsonData PresentCodeInput(Call c)
		{
			string code = c.S(1);
			JsonData codes = Table("server/present_codes.json");
			if (string.IsNullOrEmpty(code) || !codes.ContainsKey(code)) {
				return c.Fail(ERROR_SERIALCODE_INVALID);
			}
			if (Each(c.P["used_codes"]).Any(u => (string)u == code)) {
				return c.Fail(ERROR_SERIALCODE_USED);
			}
			c.P["used_codes"].Add(code);
			JsonData r = Obj("AGPresentCodeResult");
			r["get_item_list"] = Tutorial.Presents(c.P, codes[code], "シリアルコード");
			r["present"] = c.P["present"];
			return r;
		}

		static JsonData GetInvite(Call c)
		{
			JsonData r = Obj("AGInvite");
			r["invite_code"] = c.P["invite_code"];
			r["invite_count"] = c.P["invite_count"];
			return r;
		}
	}

	static class Tutorial
	{
		public const int NAME_MAX = 8;

		// [session, tutorial_point]
		static JsonData SetProgress(Call c)
		{
			c.P["tutorial_point"] = c.I(1);
			return Obj("AGDummyAPI");
		}

		static JsonData GetProgress(Call c)
		{
			return c.P["tutorial_point"];
		}

		/// <summary>[session, gender] 1 or 2: the first character (new_player.json gender_items) joins team 0.</summary>
		static JsonData SetGender(Call c)
		{
			int gender = c.I(1);
			JsonData items = Table("server/new_player.json")["gender_items"];
			if (gender < 1 || gender > items.Count) {
				return c.Fail(ERROR_DATA_MISMATCH);
			}
			if (Int(c.P["gender_item_id"]) == 0) {
				int item = Int(items[gender - 1]);
				c.P["gender_item_id"] = item;
				c.P["team"][0]["set_character_1"] = Player.NewPart(c.P, item)["user_item_serial"];
			}
			return Player.Login(c.P);
		}

		// [session, tank_name]: the name of the first tank.
		static JsonData SetTankName(Call c)
		{
			string name = c.S(1);
			if (string.IsNullOrEmpty(name)) {
				return c.Fail(ERROR_WORD_EMPTY);
			}
			if (name.Length > NAME_MAX) {
				return c.Fail(ERROR_WORD_OVER);
			}
			c.P["set_frame"][0]["set_name"] = name;
			return null;
		}

		/// <summary>[session, invcode]: the inviter's count goes up and both get the invite items as presents.</summary>
		static JsonData InputInviteCode(Call c)
		{
			string code = c.S(1);
			JsonData inviter = string.IsNullOrEmpty(code) ? null : Players().Select(Load).FirstOrDefault(q => (string)q["invite_code"] == code);
			if (inviter == null || Int(inviter["user_id"]) == Int(c.P["user_id"]) || c.P["invited_by"] != null) {
				return c.Fail(ERROR_INVITE_UNAVAILABLE);
			}
			c.P["invited_by"] = inviter["user_id"];
			JsonData items = Table("server/new_player.json")["invite_items"];
			Add(inviter, "invite_count", 1);
			Presents(inviter, items, "招待");
			Save(inviter);
			return Presents(c.P, items, "招待");
		}

		/// <summary>Puts [{item_id, num}] in the present box; returns them as AGInviteCodeItem[].</summary>
		public static JsonData Presents(JsonData p, JsonData items, string title)
		{
			JsonData got = Arr();
			foreach (JsonData it in Each(items)) {
				Player.AddPresent(p, Int(it["item_id"]), Int(it["num"]), title);
				JsonData g = Obj("AGInviteCodeItem");
				g["get_item_list_id"] = it["item_id"];
				g["get_item_num"] = it["num"];
				got.Add(g);
			}
			return got;
		}

		/// <summary>The first draw is free and from its own pool.</summary>
		static JsonData Gacha(Call c)
		{
			return GameServer.Gacha.Draw(c, "tutorial", 1, false);
		}

		static JsonData GetMapList(Call c)
		{
			return Map.Quests(c.P, true);
		}

		// [session, quest_id, team_id]: no fuel is taken in the tutorial.
		static JsonData MapStart(Call c)
		{
			return Map.StartQuest(c, false);
		}

		static JsonData MapResult(Call c)
		{
			return Map.ApplyResult(c);
		}
	}

	/// <summary>The quest check of another device's player, found by their transfer code.</summary>
	static class QuestCheck
	{
		// [transfer_string]
		static JsonData GetQuestCheckParam(Call c)
		{
			string code = c.S(0);
			JsonData p = Players().Select(Load).FirstOrDefault(q => q["inheriting_code"] != null && (string)q["inheriting_code"] == code);
			if (p == null) {
				return c.Fail(ERROR_TARGET_NOT_FOUND);
			}
			JsonData r = Obj("AGQuestCheckParam");
			foreach (string k in new[] { "user_name", "user_icon", "invite_code", "user_admin", "parts_list", "set_frame", "team", "item_list", "user_card",
				"ticket", "rental_info", "register_info", "item_zukan", "gender_item_id", "map_start" }) {
				r[k] = p[k];
			}
			r["user_level"] = Player.Level(p);
			r["map_id"] = p["map_start"] == null ? 0 : p["map_start"]["quest_id"];
			r["team_id"] = p["user_admin"]["active_team_id"];
			r["request_data"] = "";
			r["information"] = null;
			r["rental_reward"] = null;
			r["app_version"] = Account.APP_VERSION;
			return r;
		}
	}

	static class Debug
	{
		static JsonData DummyAPI(Call c)
		{
			return Obj("AGDummyAPI");
		}
	}
}
