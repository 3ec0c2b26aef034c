// Stands in for the game's servers: the console program that starts every stand-in server on the
// ports in the game's settings.txt, then reads commands from standard input:
//   push hall <CmdType name or number> [hex bytes of the message]   sends a hall message to every client
//   push game <CmdType name or number> [hex bytes of the message]   sends a game message to every client
//   push chat <CmdType name or number> [hex bytes of the message]   sends a chat message to every client
//   quit                                                              stops
using System;
using System.Threading;

namespace Servers {
	public static class Program {
		public static int Main(string[] args) {
			ServerSettings.Load(args.Length > 0 ? args[0] : ServerSettings.DefaultPath);
			if (ServerSettings.hallPort == 0) {
				Console.Error.WriteLine("no hall address in the settings");
				return 1;
			}
			HallServer hall = new HallServer();
			hall.Start(ServerSettings.hallPort);
			GameServer game = null;
			if (ServerSettings.gamePort != 0) {
				game = new GameServer(hall.accounts);
				game.Start(ServerSettings.gamePort);
			}
			// The chat server listens where hall-data.txt's chat_server_addr points, on the client's
			// fixed chat port.
			ChatServer chat = new ChatServer();
			chat.Start(ChatServer.PORT);
			Console.WriteLine("stand-in servers ready");

			string line;
			while ((line = Console.ReadLine()) != null) {
				string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) {
					continue;
				}
				if (words[0] == "quit") {
					hall.Stop();
					if (game != null) game.Stop();
					chat.Stop();
					return 0;
				}
				if (words[0] == "push" && words.Length >= 3) {
					if (words[1] == "hall") {
						Push<Proto.FenmeTo.CmdType>(words, hall.PushToAll);
						continue;
					}
					if (words[1] == "game" && game != null) {
						Push<Proto.GUCmd.CmdType>(words, game.PushToAll);
						continue;
					}
					if (words[1] == "chat") {
						Push<Proto.CUCmd.CmdType>(words, chat.PushToAll);
						continue;
					}
				}
				Console.WriteLine("commands: push hall|game|chat <type> [hex] | quit");
			}
			// No input (started in the background): serve until the process is ended.
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>
		/// "push &lt;server&gt; &lt;type&gt; [hex]": the type by name or number in that protocol's CmdType.
		/// </summary>
		private static void Push<T>(string[] words, Action<T, byte[]> push) where T : struct {
			T type;
			if (!Enum.TryParse(words[2], out type)) {
				Console.WriteLine("unknown " + words[1] + " cmd type " + words[2]);
				return;
			}
			try {
				push(type, words.Length > 3 ? Convert.FromHexString(words[3]) : new byte[0]);
			} catch (FormatException) {
				Console.WriteLine("bad hex " + words[3]);
			}
		}
	}
}
