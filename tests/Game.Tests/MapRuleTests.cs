using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The map rules the exploration job rests on: the encounter drawn for a square and the drop roll.
public class MapRuleTests : IDisposable
{
	// The tables and the roll are statics shared with the other tests: put them back afterwards.
	readonly _MD_ENC[] enc = DATA.ENC_DATA;
	readonly _MD_PARTY[] party = DATA.MON_PARTY_DATA;
	readonly PhpMtRand rand = GL.m_mt_rand;

	public void Dispose()
	{
		DATA.ENC_DATA = enc;
		DATA.MON_PARTY_DATA = party;
		GL.m_mt_rand = rand;
	}

	static _MD_ENC Enc(byte tile, params ushort[] monsters)
	{
		_MD_ENC enc = new _MD_ENC { tile_no = tile };
		monsters.CopyTo(enc.in_tbl, 0);
		return enc;
	}

	static string Party()
	{
		string s = "";
		foreach (_S_MONS m in DATA.mons)
		{
			if (m.no != 0) s += m.no + "x" + m.hikisu + " ";
		}
		return s;
	}

	[Fact]
	public void EncounterIsDrawnFromTheSquaresSeed()
	{
		DATA.ENC_DATA = new _MD_ENC[] { Enc(0), Enc(0, 5, 6, 7) };

		UnityEngine.Random.seed = 1234;
		int num = Encount.in_monster_set(1);
		string first = Party();
		UnityEngine.Random.seed = 1234;
		Assert.Equal(num, Encount.in_monster_set(1));
		Assert.Equal(first, Party());

		// Each kind of the table comes 1 to 3 times, and the count is what MapPartyCheck tests.
		int total = 0;
		foreach (_S_MONS m in DATA.mons)
		{
			if (m.no == 0) continue;
			Assert.Contains((int)m.no, new[] { 5, 6, 7 });
			Assert.InRange((int)m.hikisu, 1, 3);
			total += m.hikisu;
		}
		Assert.Equal(total, num);
		Assert.Equal(0, Encount.in_monster_set(0));
	}

	[Fact]
	public void PartySlotSetsTheSpecialParty()
	{
		_MD_PARTY party = new _MD_PARTY { haithiId = 2 };
		party.party = new[] { new _MD_PARTY.Elem { monNo = 9, num = new ConstValuePaser<ushort>(2) } };
		DATA.MON_PARTY_DATA = new _MD_PARTY[] { new _MD_PARTY(), party };
		// Tile 1 holds a party index in its first slot; the other slots are plain monsters.
		DATA.ENC_DATA = new _MD_ENC[] { Enc(1), Enc(1, 1) };

		Assert.Equal(2, Encount.in_monster_set(1));
		Assert.Equal("9x2 ", Party());
		Assert.Equal(2, mm4.btl_haichi_no);
	}

	[Fact]
	public void DropRollEqualsPhpMtRand()
	{
		// mt_srand(1) in PHP 7.1+: mt_rand(1, 101) gives 24, 26, 38; a power-of-two range masks.
		GL.m_mt_rand = new PhpMtRand();
		GL.m_mt_rand.SetSeed(1);
		Assert.Equal(24, mm4.GetEnemyDropRandom(1, 101));
		Assert.Equal(26, mm4.GetEnemyDropRandom(1, 101));
		Assert.Equal(38, mm4.GetEnemyDropRandom(1, 101));

		GL.m_mt_rand.SetSeed(12345);
		Assert.Equal(new[] { 2, 1, 1, 1, 0 }, new[] {
			GL.m_mt_rand.Range(0, 3), GL.m_mt_rand.Range(0, 3), GL.m_mt_rand.Range(0, 3),
			GL.m_mt_rand.Range(0, 3), GL.m_mt_rand.Range(0, 3) });
	}

	[Fact]
	public void MapFileIsReadFromItsDownloadedForm()
	{
		// One server stand-in serves the whole test run.
		if (GameServer.Server.Port == 0)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			GameServer.Server.Start(port, Path.Combine(Path.GetTempPath(), "maprule-" + port), GameServer.Server.FindRes());
		}
		string before = Environment.GetEnvironmentVariable("GAME_SERVER");
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + GameServer.Server.Port);
		try
		{
			DATA.MapDownlodContext ctx = new DATA.MapDownlodContext();
			ctx.StartDownload(GL.URL_RES() + "json/map/1001.json");
			IEnumerator wait = ctx.WaitForDownload();
			wait.MoveNext();
			UnityEngine.WWW www = (UnityEngine.WWW)wait.Current;
			while (!www.isDone) { Thread.Sleep(10); UnityEngine.PlayerLoop.Frame(0.033f); }

			Assert.Null(ctx.GetError());
			QUEST_MAP_DATA[] map = ctx.GetResult();
			Assert.Equal("エンカウント", map[1].mass_type_id);
			Assert.Equal(200f, map[1].x_coordinate);
			Assert.Equal(1, map[1].line_id_2);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", before);
		}
	}
}
