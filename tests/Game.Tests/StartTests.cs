using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// The game as a player starts it: the Player's loop from the title, against the server stand-in started here on a
// free port, with an empty data folder. Every wait is bounded by a frame count, so a broken job fails fast.
public class StartFixture : IDisposable
{
	public readonly PlayerHost.Host Host;
	readonly UnityEngine.Object[] before;
	public readonly string StateDir = Path.Combine(Path.GetTempPath(), "GameStart-" + Guid.NewGuid().ToString("N"));
	public string AccountFile { get { return Path.Combine(Application.persistentDataPath, "account"); } }

	public StartFixture()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", StateDir + "-data");
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		GameServer.Server.Start(port, StateDir, GameServer.Server.FindRes(), 1);
		before = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		Host = new PlayerHost.Host();
		Begin();
	}

	/// <summary>As the player starts the game: no object from before is kept, and the server's draws begin at its seed.</summary>
	public void Begin()
	{
		typeof(GameServer.Server).GetProperty("Rand").SetValue(null, new System.Random(1));
		Host.Start("Title");
		Host.Step(1);
	}

	/// <summary>The game quits: the objects it made go and its managers are made anew at the next start, as in a new process.</summary>
	public void Dispose()
	{
		// The scene's requests still on their way would land in the next test's session.
		Until(() => AGAPI.m_request_count == 0, 600);
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (Array.IndexOf(before, o) < 0 && ((GameObject)o).transform.parent == null)
			{
				UnityEngine.Object.DestroyImmediate(o);
			}
		}
		// A new process starts with the game's statics at their first values: the default, then the class's own initializers.
		foreach (Type t in typeof(GL).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
			{
				continue;
			}
			foreach (FieldInfo fi in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!fi.IsLiteral && !fi.IsInitOnly)
				{
					fi.SetValue(null, fi.FieldType.IsValueType ? Activator.CreateInstance(fi.FieldType) : null);
				}
			}
			if (t.TypeInitializer != null)
			{
				// Reflection runs a class's initializer once only; a call from IL runs it again.
				DynamicMethod init = new DynamicMethod("init", null, null, t.Module, true);
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
		}
	}

	/// <summary>Runs frames (a little apart, for the server's answers) until cond holds; false after max frames.</summary>
	public bool Until(Func<bool> cond, int max = 4000)
	{
		for (int i = 0; i < max; i++)
		{
			if (cond())
			{
				return true;
			}
			Host.Step(1);
			Thread.Sleep(2);
		}
		return cond();
	}

	/// <summary>Taps the object (or empty space: the title's "tap to start") every 30 frames until cond holds.</summary>
	public bool TapUntil(Func<bool> cond, string obj = null)
	{
		int n = 0;
		return Until(() =>
		{
			if (++n % 30 == 0 && !(obj != null && Host.TapObject(obj)))
			{
				Host.Tap(10, 10);
			}
			return cond();
		});
	}

	public bool Shows(string text) { return Host.Show().Contains(text); }

	/// <summary>The text or number `show` gives for the named part, or null when it is not on screen.</summary>
	public string TextOf(string part)
	{
		Match m = Regex.Match(Host.Show(), "^  " + part + " \\([^)]*\\) \"(.*)\"$", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value : null;
	}

	/// <summary>The title waiting for a tap, its version shown (GetAppVersion answered).</summary>
	public bool TitleWaits() { return Host.Scene == "Title" && TextOf("version_num") == GL.SHORT_BUNDLE_VERSION; }

	/// <summary>Back at the title as after quitting: the game's memory of the account is gone, its file stays.</summary>
	public void Restart()
	{
		UserWork.UserId = 0;
		UserWork.UserPassword = null;
		GameObject old = GameObject.Find("version_num");
		UT.ChangeScene("Title", false);
		// The scene left goes first: its title must not be taken for the new one.
		Assert.True(Until(() => old == null || GameObject.Find("version_num") != old, 300));
		Assert.True(TapUntil(TitleWaits));
	}

	/// <summary>J02 once: tap to start, accept the terms, skip the invite code.</summary>
	public void NewAccount()
	{
		if (File.Exists(AccountFile))
		{
			return;
		}
		Restart();
		Host.Tap(10, 10);
		Until(() => false, 10);
		Assert.True(TapUntil(() => Shows("T_btn_dialog_notinput"), "T_btn_op_06_doui"));
		Assert.True(TapUntil(() => Host.Scene == "Game", "T_btn_dialog_notinput"));
	}

	/// <summary>The player's file that the server stand-in keeps.</summary>
	public string StateFile { get { return Path.Combine(StateDir, UserWork.UserId + ".json"); } }

	public LitJson.JsonData State() { return LitJson.JsonMapper.ToObject(File.ReadAllText(StateFile)); }

	/// <summary>A new player past the tutorial (README step 5's shorter way) logged in at the garage top; edit changes his server file
	/// first, as the README's walk-throughs do.</summary>
	public void GarageTop(Action<LitJson.JsonData> edit = null)
	{
		// From a fresh start on a new device: nothing of an earlier job in this class stays.
		Dispose();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", StateDir + "-data-" + Guid.NewGuid().ToString("N"));
		Begin();
		File.Delete(AccountFile);
		NewAccount();
		Assert.True(Until(() => Host.Scene == "Menu"));
		LitJson.JsonData p = State();
		p["tutorial_point"] = 999;
		// The first session's bonus is shown once (J09); the garage may not have taken it yet.
		p["login_bonus"].Clear();
		if (edit != null)
		{
			edit(p);
		}
		File.WriteAllText(StateFile, p.ToJson());
		Restart();
		Host.Tap(10, 10);
		Assert.True(Until(() => TextOf("coin_g") != null));
	}

	/// <summary>GarageTop for a player with his first character (as Tutorial.SetGender gives it); the garage's own requests
	/// answered too, so the server file is whole when read.</summary>
	public void Player(Action<LitJson.JsonData> edit = null)
	{
		GarageTop(edit);
		Assert.True(Api(AGAPI.Tutorial.SetGender(1).WaitForAPI()));
		Assert.True(Until(() => AGAPI.m_request_count == 0));
	}

	/// <summary>Runs a server call's wait as the game's coroutines do, until it ends.</summary>
	public bool Api(IEnumerator wait)
	{
		bool done = false;
		GL.StartCoroutine(Then(wait, () => done = true));
		return Until(() => done);
	}

	public static IEnumerator Then(IEnumerator wait, Action done)
	{
		yield return GL.StartCoroutine(wait);
		done();
	}

	/// <summary>The errors and the screen, for an assertion's message.</summary>
	public string Log() { return string.Join("\n", Host.Errors) + Host.Show(); }

	/// <summary>A menu's buttons on screen in slot order: top_button prefabs, all named btn_withicon.</summary>
	public List<string[]> Buttons()
	{
		List<string[]> list = new List<string[]>();
		foreach (Match m in Regex.Matches(Host.Show(), @"^  btn_withicon \((-?\d+), (-?\d+)\)", RegexOptions.Multiline))
		{
			list.Add(new[] { m.Groups[1].Value, m.Groups[2].Value });
		}
		return list;
	}

	/// <summary>Taps the list row whose text part shows the text, as the list's camera shows it (rows share their parts' names).</summary>
	public bool TapRow(string part, string text)
	{
		string list = Regex.Match(Host.Show(), "^camera \\S+ for Scroll .*?(?=^camera )", RegexOptions.Multiline | RegexOptions.Singleline).Value;
		Match m = Regex.Match(list, "^  " + part + " \\((-?\\d+), (-?\\d+)\\) \"" + Regex.Escape(text) + "\"$", RegexOptions.Multiline);
		if (m.Success)
		{
			Host.Tap(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
		}
		return m.Success;
	}

	/// <summary>Taps the menu's button in the slot where `show` puts it until cond holds.</summary>
	public bool TapSlot(int slot, Func<bool> cond)
	{
		int n = 0;
		return Until(() =>
		{
			List<string[]> b = Buttons();
			if (++n % 30 == 0 && b.Count > slot)
			{
				Host.Tap(float.Parse(b[slot][0]), float.Parse(b[slot][1]));
			}
			return cond();
		});
	}
}

public class StartTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public StartTests(StartFixture fixture) { f = fixture; }

	[Fact]
	public void J01TitleShowsTheVersionAndATapOpensTheTerms()
	{
		// A new player: no saved account, so no id; the version shows once GetAppVersion is answered.
		File.Delete(f.AccountFile);
		f.Restart();
		Assert.Equal("", f.TextOf("id_num"));
		// The tap opens the terms: their buttons take touches from then on.
		Func<bool> terms = () => GameObject.Find("T_btn_op_06_doui").GetComponent<BoxCollider>().enabled;
		Assert.False(terms());
		f.Host.Tap(10, 10);
		Assert.True(f.Until(terms, 300));
	}

	[Fact]
	public void J02NewAccountIsSavedAndKnownToTheServer()
	{
		f.NewAccount();
		Assert.True(File.ReadAllBytes(f.AccountFile).Length > 0);
		Assert.Single(Directory.GetFiles(f.StateDir, UserWork.UserId + ".json"));
	}

	[Fact]
	public void J06DownloadLoadsTheDataAndGoesToTheGarage()
	{
		System.Reflection.FieldInfo[] tables = Array.FindAll(typeof(DATA).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static),
			t => t.FieldType.IsArray && !t.IsLiteral && !t.IsInitOnly && !DataTests.WorkTables.Contains(t.Name));
		foreach (System.Reflection.FieldInfo table in tables)
		{
			table.SetValue(null, null);
		}
		// As in a new process: GameMain.Init loads the data again.
		typeof(GameMain).GetField("s_isInitializeGameData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		foreach (System.Reflection.FieldInfo table in tables)
		{
			Assert.True(table.GetValue(null) != null, table.Name);
		}
		Assert.Null(GL.m_map.m_api);
	}

	[Fact]
	public void J03LoginWithTheSavedAccount()
	{
		f.NewAccount();
		int id = UserWork.UserId, players = Directory.GetFiles(f.StateDir, "*.json").Length;
		f.Restart();
		// The title shows the saved account's id.
		Assert.Equal(id.ToString(), Regex.Replace(f.TextOf("id_num"), "\\D", "").TrimStart('0'));
		f.Host.Tap(10, 10);
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		Assert.Equal(id, UserWork.UserId);
		Assert.Equal(players, Directory.GetFiles(f.StateDir, "*.json").Length);
	}

	[Fact]
	public void J08GarageTopShowsGoldAndFuel()
	{
		f.GarageTop(p => { p["user_admin"]["gold"] = 12345; p["team"][0]["team_name"] = "ALPHA"; });
		Assert.Equal("12345", f.TextOf("coin_g"));
		Assert.Equal(f.State()["fuel"].ToString(), f.TextOf("nenryo_bunshi"));
		Assert.Equal("ALPHA", f.TextOf("text_garage_teanname"));
	}
}
