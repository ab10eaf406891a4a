// Stand-in for the game's resource host: serves res/ at the paths the game asks for (GL.URL_RES()).
// json/game_data is res/json/game_data/ packed as the ustar tar DATA.StartInitialize reads, and
// json/map/<id>.json the file; both with the XOR that DATA.ObfuscatedTarBall undoes. Asset bundles are
// served empty (their art is missing); anything else not in res/ (art) answers 404.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	static class Resources
	{
		public static byte[] Get(string path)
		{
			// The maintenance host serves the same files under res/.
			if (path.StartsWith("res/")) {
				path = path.Substring(4);
			}
			// A bundle holds art only, which is missing: each is served empty (the engine stand-in gives its
			// placeholder), as the game's UI loaders wait until every bundle they ask for has come.
			if (path.StartsWith("asset_bundle/") && path.EndsWith(".aab")) {
				return new byte[0];
			}
			if (path == "json/game_data") {
				return Crypt(GameData(), "game_data");
			}
			string file = Path.GetFullPath(Path.Combine(Server.ResDir, path));
			if (path.Contains("..") || !File.Exists(file)) {
				return null;
			}
			byte[] data = File.ReadAllBytes(file);
			if (path.StartsWith("json/map/")) {
				return Crypt(data, Path.GetFileName(path));
			}
			return data;
		}

		// Each table is crypted with its own name; version.txt is read as it is.
		static byte[] GameData()
		{
			var tar = new MemoryStream();
			string dir = Path.Combine(Server.ResDir, "json", "game_data");
			foreach (string file in Directory.GetFiles(dir)) {
				string name = Path.GetFileName(file);
				byte[] content = File.ReadAllBytes(file);
				if (name != "version.txt") {
					content = Crypt(content, name);
				}
				byte[] header = new byte[512];
				Encoding.UTF8.GetBytes(name).CopyTo(header, 0);
				Encoding.ASCII.GetBytes("0000644\0" + "0000000\0" + "0000000\0" + Convert.ToString(content.Length, 8).PadLeft(11, '0') + "\0"
					+ Convert.ToString(DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 8).PadLeft(11, '0') + "\0" + "        0").CopyTo(header, 100);
				Encoding.ASCII.GetBytes("ustar\000").CopyTo(header, 257);
				int sum = 0;
				foreach (byte b in header) {
					sum += b;
				}
				Encoding.ASCII.GetBytes(Convert.ToString(sum, 8).PadLeft(6, '0') + "\0 ").CopyTo(header, 148);
				tar.Write(header, 0, 512);
				tar.Write(content, 0, content.Length);
				tar.Write(new byte[(512 - content.Length % 512) % 512], 0, (512 - content.Length % 512) % 512);
			}
			tar.Write(new byte[1024], 0, 1024);
			return tar.ToArray();
		}

		// The XOR of DATA.ObfuscatedTarBall.Crypt: the SHA1 of the password repeated over the data.
		static byte[] Crypt(byte[] data, string password)
		{
			byte[] key = SHA1.HashData(Encoding.UTF8.GetBytes(password));
			byte[] result = new byte[data.Length];
			for (int i = 0; i < data.Length; i++) {
				result[i] = (byte)(data[i] ^ key[i % key.Length]);
			}
			return result;
		}
	}
}
