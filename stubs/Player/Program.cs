// The host's part (see README): does what the Unity player does, and no more. It starts at Title, runs frames
// at the game's frame rate and takes commands on stdin: tap X Y, tapobj NAME [N], slideobj NAME DX DY [N] (a flick), text STRING, wait N, show, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace PlayerHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Host host = new Host();
			string problem = host.Missing("Title");
			if (problem != null)
			{
				Console.WriteLine("The Title scene can't start: " + problem + ".");
				return 1;
			}
			BlockingCollection<string> commands = new BlockingCollection<string>();
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					commands.Add(line);
				}
				commands.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			host.Start("Title");
			Stopwatch clock = Stopwatch.StartNew();
			int waitFrames = 0;
			while (true)
			{
				string line;
				while (waitFrames == 0 && commands.TryTake(out line))
				{
					if (!Command(host, line.Trim(), ref waitFrames))
					{
						return 0;
					}
				}
				if (waitFrames == 0 && commands.IsCompleted)
				{
					return 0;
				}
				try
				{
					host.Step(1);
				}
				catch (InvalidOperationException ex)
				{
					Console.WriteLine("The " + Application.loadedLevelName + " scene can't start: " + ex.Message + ".");
					return 1;
				}
				if (waitFrames > 0)
				{
					waitFrames--;
				}
				int sleep = (int)(host.FrameTime * 1000 * Time.frameCount - clock.ElapsedMilliseconds);
				if (sleep > 0)
				{
					Thread.Sleep(sleep);
				}
			}
			return 0;
		}

		/// <summary>Runs one command; false on quit.</summary>
		static bool Command(Host host, string line, ref int waitFrames)
		{
			string[] w = line.Split(new[] { ' ' }, 2);
			string arg = w.Length > 1 ? w[1] : "";
			switch (w[0])
			{
				case "":
					break;
				case "tap":
					string[] xy = arg.Split(' ');
					host.Tap(float.Parse(xy[0]), float.Parse(xy[1]));
					break;
				case "tapobj":
					string[] nn = arg.Split(' ');
					if (!host.TapObject(nn[0], nn.Length > 1 ? int.Parse(nn[1]) : 0))
					{
						Console.WriteLine("no object " + nn[0] + " on screen");
					}
					break;
				case "slideobj":
					string[] nd = arg.Split(' ');
					if (!host.SlideObject(nd[0], float.Parse(nd[1]), float.Parse(nd[2]), nd.Length > 3 ? int.Parse(nd[3]) : 0))
					{
						Console.WriteLine("no object " + nd[0] + " on screen");
					}
					break;
				case "text":
					host.Text(arg);
					break;
				case "wait":
					waitFrames = int.Parse(arg);
					break;
				case "show":
					Console.Write(host.Show());
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: tap X Y, tapobj NAME [N], slideobj NAME DX DY [N], text STRING, wait N, show, quit");
					break;
			}
			return true;
		}
	}
}
