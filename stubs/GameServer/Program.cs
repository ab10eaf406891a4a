// Stand-in for the game's server (see README): answers the game's API and resource requests on 127.0.0.1.
// Settings: port (argument or GAME_SERVER_PORT, default 8400), player state folder (GAME_SERVER_STATE,
// default a folder under the temp dir), res/ folder (GAME_SERVER_RES, default the repo's res/ found
// above the executable), random seed (GAME_SERVER_SEED).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			string seed = Environment.GetEnvironmentVariable("GAME_SERVER_SEED");
			Server.Start(string.IsNullOrEmpty(port) ? 8400 : int.Parse(port),
				Environment.GetEnvironmentVariable("GAME_SERVER_STATE") ?? Path.Combine(Path.GetTempPath(), "GameServerState"),
				Environment.GetEnvironmentVariable("GAME_SERVER_RES") ?? Server.FindRes(),
				string.IsNullOrEmpty(seed) ? Environment.TickCount : int.Parse(seed));
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + Server.Port + "/");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}

	/// <summary>The server: one HttpListener on 127.0.0.1; POST is the API, GET the resources.</summary>
	public static class Server
	{
		static HttpListener listener;
		static readonly object gate = new object();
		static Thread thread;
		public static int Port { get; private set; }
		public static string StateDir { get; private set; }
		public static string ResDir { get; private set; }
		public static Random Rand { get; private set; }

		public static void Start(int port, string stateDir, string resDir, int seed = 0)
		{
			Port = port;
			StateDir = stateDir;
			ResDir = resDir;
			Rand = new Random(seed);
			Directory.CreateDirectory(stateDir);
			var l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + port + "/");
			l.Start();
			listener = l;
			thread = new Thread(() => Loop(l)) { IsBackground = true };
			thread.Start();
		}

		public static void Stop()
		{
			listener.Stop();
			listener.Close();
			thread.Join();
		}

		/// <summary>The repo's res/ folder: the first res/json above the executable.</summary>
		public static string FindRes()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent) {
				if (Directory.Exists(Path.Combine(dir.FullName, "res", "json"))) {
					return Path.Combine(dir.FullName, "res");
				}
			}
			return "res";
		}

		// Requests are answered one at a time (one lock for every listener started), so the player
		// files need no other locking.
		static void Loop(HttpListener l)
		{
			while (l.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = l.GetContext();
				} catch (Exception) {
					return;
				}
				byte[] body;
				int status = 200;
				lock (gate) {
					try {
						if (ctx.Request.HttpMethod == "POST") {
							string text;
							using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) {
								text = r.ReadToEnd();
							}
							body = Encoding.UTF8.GetBytes(Api.Handle(text));
						} else {
							body = Resources.Get(ctx.Request.Url.AbsolutePath.TrimStart('/'));
							if (body == null) {
								status = 404;
								body = new byte[0];
							}
						}
					} catch (Exception e) {
						Console.Error.WriteLine(e);
						status = 500;
						body = Encoding.UTF8.GetBytes(e.Message);
					}
				}
				try {
					ctx.Response.StatusCode = status;
					ctx.Response.ContentLength64 = body.Length;
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				} catch (Exception) {
				}
			}
		}
	}
}
