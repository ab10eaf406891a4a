// Stand-in for the game's server API: the UCSS stand-in posts {"entry":"Group.Name","args":[...]} to
// AGAPI.SERVER_URL's path and gets an AGResult {code, error_message, sequence, time, value} back as
// JSON, each object tagged in "__class" with the game's class name. Entry "Group.Name" is answered by
// the private static method Name(Call) of class Group in this namespace. The player state is one JSON file a
// player under the state folder, kept in the shape of the game's own AG* objects. Bodies are read and
// written as LitJson JsonData in UcssCodec's format (DateTime as "yyyy-MM-dd HH:mm:ss"), not through
// UcssCodec itself: it makes the game's classes of tagged objects wherever the game's assembly is loaded
// (the in-process tests), and the server works on plain data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;

namespace GameServer
{
	/// <summary>One request: its arguments, the player it is for, and the code to answer.</summary>
	class Call
	{
		public JsonData Args;
		public JsonData P;
		public int Code;

		public JsonData Arg(int i) { return Args[i]; }
		public int I(int i) { return Api.Int(Args[i]); }
		public string S(int i) { return Args[i] == null ? null : (string)Args[i]; }

		/// <summary>Ends the call with an error code (from AGError.cs); the reply value is null.</summary>
		public JsonData Fail(int code)
		{
			Code = code;
			return null;
		}
	}

	static class Api
	{
		// AGError.cs
		public const int ERROR_SESSION = 1011, ERROR_UNKNOWN = 2008, ERROR_SERVER = 2009, ERROR_DATA_TAKEOVER = 3010,
			ERROR_DATA_MISMATCH = 3012, ERROR_COIN_SHORTAGE = 7013, ERROR_COIN_BUY_OVER = 4014, ERROR_FUEL_FULLCHARGE = 4016,
			ERROR_FUEL_SHORTAGE = 6017, ERROR_FRIEND_MAX_OPPONENT = 4018, ERROR_FRIEND_MAX_MY = 4019, ERROR_FRIEND_FRENDLY = 4020,
			ERROR_FRIEND_REQUESTED = 4022, ERROR_WORD_OVER = 4026, ERROR_WORD_EMPTY = 4027, ERROR_TARGET_NOT_FOUND = 4028,
			ERROR_TARGET_MYSELF = 4029, ERROR_SERIALCODE_INVALID = 4030, ERROR_SERIALCODE_USED = 4031, ERROR_MATERIAL_SHORTAGE = 4033,
			ERROR_FACILITY_MAX_LEVEL_PARKING = 4036, ERROR_DATA_TAKEOVER_AUTHENTICATION = 4038, ERROR_DATA_TAKEOVER_OUT_PERIOD = 4039,
			ERROR_INVITE_UNAVAILABLE = 4040, ERROR_NOTRUN_EMPTY_CHARACTER = 4042, ERROR_TEAM_OVERLAP_CHARACTER = 4045,
			ERROR_PAINT_NOT_CHANGE = 4051, ERROR_GACHA_UPDATED = 2054, ERROR_FACILITY_MAX_LEVEL_WAREHOUSE = 4037,
			ERROR_ITEM_THROW_AWAY = 4050, ERROR_INVALID_BIRTHDAY = 4053, ERROR_MAX_CUSTOM_LEVEL = 4062, ERROR_PAINT_SHORTAGE = 4063;

		/// <summary>Entries a client may send before it has a session.</summary>
		static readonly string[] open = { "Account.GetAppVersion", "Account.Login", "Account.CreateAccount", "Support.InheritingAccount", "QuestCheck.GetQuestCheckParam" };

		public static string Handle(string body)
		{
			JsonData req = JsonMapper.ToObject(body);
			string entry = (string)req["entry"];
			var call = new Call { Args = req["args"] };
			JsonData value = null;
			MethodInfo m = null;
			string[] parts = entry.Split('.');
			Type group = Type.GetType("GameServer." + parts[0]);
			if (group != null && parts.Length == 2) {
				m = group.GetMethod(parts[1], BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(Call) }, null);
			}
			if (m == null || !m.IsPrivate) {
				call.Code = ERROR_SERVER;
			} else if (!open.Contains(entry) && (call.P = Session(call.Arg(0))) == null) {
				call.Code = ERROR_SESSION;
			} else {
				value = (JsonData)m.Invoke(null, new object[] { call });
			}
			JsonData res = Obj("AGResult");
			res["code"] = call.Code;
			res["error_message"] = call.Code == 0 ? "" : Message(call.Code);
			res["sequence"] = 0;
			if (call.P != null) {
				// A refused call changes nothing but the sequence.
				if (call.Code != 0 && Load(Int(call.P["user_id"])) != null) {
					call.P = Load(Int(call.P["user_id"]));
				}
				call.P["sequence"] = Int(call.P["sequence"]) + 1;
				res["sequence"] = call.P["sequence"];
				Save(call.P);
			}
			res["time"] = Time(DateTime.Now);
			res["value"] = value;
			return res.ToJson();
		}

		/// <summary>The player whose session id the request's AGSession carries, else null.</summary>
		static JsonData Session(JsonData session)
		{
			JsonData p = Load(Int(session["user_game_id"]));
			if (p == null || session["session_id"] == null || (string)p["session_id"] != (string)session["session_id"]) {
				return null;
			}
			return p;
		}

		/// <summary>The text of error_message.json for a code, as the client shows it.</summary>
		static string Message(int code)
		{
			foreach (JsonData row in Table("error_message.json")) {
				if (Int(row["id"]) == code) {
					return (string)row["message"];
				}
			}
			return "エラーが発生しました。(" + code + ")";
		}

		public static JsonData Load(int userId)
		{
			string file = Path.Combine(Server.StateDir, userId + ".json");
			return File.Exists(file) ? JsonMapper.ToObject(File.ReadAllText(file)) : null;
		}

		public static void Save(JsonData p)
		{
			// Written aside and moved in, so that a reader (a test, a person) never finds it half written.
			string file = Path.Combine(Server.StateDir, Int(p["user_id"]) + ".json");
			File.WriteAllText(file + ".tmp", p.ToJson());
			File.Move(file + ".tmp", file, true);
		}

		/// <summary>The ids of every player the state folder holds.</summary>
		public static IEnumerable<int> Players()
		{
			foreach (string f in Directory.GetFiles(Server.StateDir, "*.json")) {
				int id;
				if (int.TryParse(Path.GetFileNameWithoutExtension(f), out id)) {
					yield return id;
				}
			}
		}

		static readonly Dictionary<string, JsonData> tables = new Dictionary<string, JsonData>();

		/// <summary>A master table of res/json/game_data, or a server table of res/server (name with folder).</summary>
		public static JsonData Table(string name)
		{
			JsonData t;
			if (!tables.TryGetValue(name, out t)) {
				string file = Path.Combine(Server.ResDir, name.Contains("/") ? name : "json/game_data/" + name);
				t = tables[name] = JsonMapper.ToObject(File.ReadAllText(file));
			}
			return t;
		}

		public static int Int(JsonData d)
		{
			if (d == null) {
				return 0;
			}
			if (d.IsInt) {
				return (int)d;
			}
			if (d.IsLong) {
				return (int)(long)d;
			}
			if (d.IsDouble) {
				return (int)(double)d;
			}
			if (d.IsBoolean) {
				return (bool)d ? 1 : 0;
			}
			return int.Parse(d.ToString());
		}

		/// <summary>A DateTime as the UCSS codec carries it.</summary>
		public static string Time(DateTime t)
		{
			return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static DateTime Time(JsonData t)
		{
			return DateTime.Parse((string)t, CultureInfo.InvariantCulture);
		}

		public static JsonData Obj(string cls)
		{
			var o = new JsonData();
			o.SetJsonType(JsonType.Object);
			if (cls != null) {
				o["__class"] = cls;
			}
			return o;
		}

		public static JsonData Arr(IEnumerable<JsonData> items = null)
		{
			var a = new JsonData();
			a.SetJsonType(JsonType.Array);
			if (items != null) {
				foreach (JsonData i in items) {
					a.Add(i);
				}
			}
			return a;
		}

		public static IEnumerable<JsonData> Each(JsonData a)
		{
			if (a == null) {
				yield break;
			}
			for (int i = 0; i < a.Count; i++) {
				yield return a[i];
			}
		}

		public static int[] Ints(JsonData a)
		{
			return Each(a).Select(Int).ToArray();
		}

		public static JsonData Copy(JsonData d)
		{
			return d == null ? null : JsonMapper.ToObject(d.ToJson());
		}

		public static void Add(JsonData o, string key, int n)
		{
			o[key] = Int(o[key]) + n;
		}
	}
}
