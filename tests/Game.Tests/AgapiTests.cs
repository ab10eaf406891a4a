/*
 * Tests AGAPI against a game server started in the same process. Setup runs once: it starts the
 * server on a free loopback port with state in a new temp folder, points GAME_SERVER and
 * GAME_DATA_DIR there, initializes AGAPI and DATA, and creates an account. Each test edits the
 * player's state file on disk, makes one call, and steps it with Run until the coroutine ends.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// AGAPI's rules every server call rests on, against the server stand-in started in-process.
/// </summary>
public class AgapiTests
{
	class Driver : MonoBehaviour
	{
	}

	/// <summary>
	/// s_state stays null until Setup has fully succeeded, so a Setup that throws is tried again by
	/// the next test; after that it holds the temp folder.
	/// </summary>
	static string s_state, s_server;
	static Driver s_driver;

	/// <summary>Runs a coroutine on GL's behaviour, a frame at a time, until it ends.</summary>
	internal static void Run(IEnumerator routine)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", s_server);
		GL.m_instance = s_driver;
		bool done = false;
		GL.StartCoroutine(StartFixture.Then(routine, () => done = true));
		// Each pass advances one 1/30 s frame and then sleeps 2 ms; after 3000 frames the test
		// fails instead of hanging.
		for (int i = 0; !done; i++) {
			Assert.True(i < 3000, "the coroutine did not end");
			PlayerLoop.Frame(1f / 30);
			System.Threading.Thread.Sleep(2);
		}
	}

	/// <summary>Starts the server, loads the master data and makes an account, once.</summary>
	internal static void Setup()
	{
		if (s_state != null) {
			return;
		}
		string dir = Path.Combine(Path.GetTempPath(), "agapi-tests-" + Guid.NewGuid().ToString("N"));
		// Binding port 0 lets the system pick a free port, which is read and released before the
		// server binds it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer.Server.Start(port, Path.Combine(dir, "state"), GameServer.Server.FindRes(), 1);
		s_server = "http://127.0.0.1:" + port;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dir, "data"));
		var go = new GameObject("agapi-test");
		UnityEngine.Object.DontDestroyOnLoad(go);
		s_driver = go.AddComponent<Driver>();
		AGAPI.StartInitialize();
		Run(AGAPI.WaitForInitialize());
		Run(DATA.StartInitialize());
		var ctx = AGAPI.CreateAccount("利用規約に同意");
		Run(ctx.WaitForAPI());
		Assert.Equal(AGAPI.APIResult.Success, ctx.result);
		s_state = dir;
	}

	/// <summary>The logged-in player's file, in the folder of the server stand-in started last (its instances share one).</summary>
	static string StateFile { get { return Path.Combine(GameServer.Server.StateDir, UserWork.UserId + ".json"); } }

	static JsonData State()
	{
		return JsonMapper.ToObject(File.ReadAllText(StateFile));
	}

	[Fact]
	public void EtcCodeIsLeftToTheCaller()
	{
		Setup();
		JsonData p = State();
		// With both balances at zero the upgrade must fail with ERROR_COIN_SHORTAGE, come back as
		// an Etc error code, and leave GaragePcoin unchanged.
		p["user_admin"]["platinum_coin_free"] = 0;
		p["user_admin"]["platinum_coin"] = 0;
		File.WriteAllText(StateFile, p.ToJson());
		int garage = UserWork.GaragePcoin;
		var ctx = AGAPI.FacilityUpgradePCoin(2);
		Run(ctx.WaitForAPI());
		Assert.Equal(AGError.ERROR_COIN_SHORTAGE, ctx.code);
		Assert.Equal(AGAPI.APIErrorLevel.Etc, ctx.errorLevel);
		Assert.Equal(AGAPI.APIResult.ErrorCode, ctx.result);
		Assert.Equal(garage, UserWork.GaragePcoin);
	}

	[Fact]
	public void LostSessionLogsInAgainAndResends()
	{
		Setup();
		JsonData p = State();
		// The server's stored session no longer matches the client's, yet the call must succeed
		// and a new session id must be stored.
		p["session_id"] = "lost";
		File.WriteAllText(StateFile, p.ToJson());
		var ctx = AGAPI.Friend.GetList();
		Run(ctx.WaitForAPI());
		Assert.Equal(AGAPI.APIResult.Success, ctx.result);
		Assert.NotEqual("lost", (string)State()["session_id"]);
	}

	[Fact]
	public void NextRequestCarriesTheServersSequence()
	{
		Setup();
		var ctx = AGAPI.Friend.GetList();
		Run(ctx.WaitForAPI());
		int sequence = (int)State()["sequence"];
		// CreateSession is private and static, so it is reached by reflection. Its session must
		// carry the sequence the server saved after the previous call.
		var session = typeof(AGAPI).GetMethod("CreateSession", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		Assert.Equal(sequence, ((AGSession)session).sequence);
	}
}
