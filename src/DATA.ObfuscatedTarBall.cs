/*
 * Holds an archive that was decoded once at construction, and finds entries by walking its
 * 512-byte tar headers. Decoding XORs each byte with the SHA-1 digest of a password, repeating
 * every 20 bytes; the same Crypt routine decodes the whole archive and, by default, an entry's
 * content with the entry name as password. The SHA-1 provider is created lazily and shared by all
 * calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public partial class DATA
{
	private class ObfuscatedTarBall
	{
		private byte[] _data;

		public ObfuscatedTarBall(byte[] work, string password)
		{
			_data = Crypt(work, 0, work.Length, password);
		}

		private static SHA1CryptoServiceProvider _SHA1Provider = null;

		private static byte[] SHA1(string val)
		{
			if (_SHA1Provider == null)
			{
				_SHA1Provider = new SHA1CryptoServiceProvider();
			}
			return _SHA1Provider.ComputeHash(Encoding.UTF8.GetBytes(val));
		}

		internal static byte[] Crypt(byte[] data, int offset, int count, string password)
		{
			byte[] key = SHA1(password);
			byte[] result = new byte[count];
			for (int i = 0; i < count; i++)
			{
				// The 20-byte digest repeats, so byte 25 is XORed with key byte 5.
				result[i] = (byte)(data[offset + i] ^ key[i % key.Length]);
			}
			return result;
		}

		public byte[] TryGetContent(string name, bool needDecrypt = true)
		{
			int next;
			for (int i = 0; i < _data.Length; i = next)
			{
				next = i + 512;
				if (_data[i] == 0)
				{
					break;
				}
				string entryName = Encoding.UTF8.GetString(_data, i, 100);
				entryName = entryName.Trim('\0');
				string sizeText = Encoding.UTF8.GetString(_data, i + 124, 12);
				sizeText = sizeText.TrimStart('0').TrimEnd('\0');
				// The size field is octal text; "0000001274" trims to "1274", which is 700 bytes.
				int size = sizeText.Length == 0 ? 0 : Convert.ToInt32(sizeText, 8);
				if (name == entryName)
				{
					if (needDecrypt)
					{
						return Crypt(_data, i + 512, size, name);
					}
					byte[] content = new byte[size];
					Array.Copy(_data, i + 512, content, 0, size);
					return content;
				}
				// Content is padded to whole 512-byte blocks: a 700-byte entry with its header at
				// 0 gives (512 + 700 + 511) / 512 * 512 = 1536 for the next header.
				next = (next + size + 511) / 512 * 512;
			}
			return null;
		}
	}
}
