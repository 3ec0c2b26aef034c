// Stands in for the game's servers: the shared base of the plain stand-in servers (hall, game,
// chat). It listens on loopback, reads each client's Cmds with the game's own CmdFraming on a
// thread per client, hands them to the subclass, and lets the host or a test push Cmds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Proto;

namespace Servers {
	/// <summary>
	/// One connected client.
	/// </summary>
	public class Peer {
		private readonly TcpClient tcp;
		private readonly NetworkStream stream;
		private readonly object writeLock = new object();
		public readonly int id;
		/// <summary>
		/// Who logged in on this link, for servers that address users by name.
		/// </summary>
		public string username;

		public Peer(TcpClient tcp, int id) {
			this.tcp = tcp;
			this.id = id;
			stream = tcp.GetStream();
		}

		public Stream Stream {
			get { return stream; }
		}

		/// <summary>
		/// Sends one Cmd (its GetData()); a link already gone is ignored.
		/// </summary>
		public void Send(byte[] cmd) {
			try {
				lock (writeLock) {
					CmdFraming.Write(stream, cmd);
				}
			} catch (Exception e) {
				if (e is IOException || e is ObjectDisposedException) {
					return;
				}
				throw;
			}
		}

		public void Close() {
			tcp.Close();
		}
	}

	public abstract class StandInServer {
		public readonly string name;
		private TcpListener listener;
		private readonly List<Peer> peers = new List<Peer>();
		private int nextPeerId;
		private volatile bool running;
		private readonly List<object> received = new List<object>();

		protected StandInServer(string name) {
			this.name = name;
		}

		public int Port { get; private set; }

		/// <summary>
		/// The messages received so far, oldest first, as the game's message objects.
		/// </summary>
		public object[] Received {
			get {
				lock (received) {
					return received.ToArray();
				}
			}
		}

		/// <summary>
		/// Keeps a decoded message for Received.
		/// </summary>
		protected void Keep(object message) {
			lock (received) {
				received.Add(message);
			}
		}

		/// <summary>
		/// Listens on 127.0.0.1:port; port 0 takes a free one (see Port).
		/// </summary>
		public void Start(int port) {
			Start(IPAddress.Loopback, port);
		}

		/// <summary>
		/// Listens on that loopback address (any of 127.0.0.0/8) and port, for a server whose port
		/// the client fixes.
		/// </summary>
		public void Start(IPAddress address, int port) {
			listener = new TcpListener(address, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			running = true;
			Thread accept = new Thread(AcceptLoop);
			accept.IsBackground = true;
			accept.Name = name + " accept";
			accept.Start();
			Log("listening on " + address + ":" + Port);
		}

		/// <summary>
		/// Stops listening and drops every client (their reads end, as when a server goes down).
		/// </summary>
		public void Stop() {
			running = false;
			if (listener != null) {
				listener.Stop();
			}
			foreach (Peer p in Peers) {
				p.Close();
			}
			lock (peers) {
				peers.Clear();
			}
		}

		public Peer[] Peers {
			get {
				lock (peers) {
					return peers.ToArray();
				}
			}
		}

		/// <summary>
		/// Sends a Cmd to every connected client.
		/// </summary>
		public void PushAll(byte[] cmd) {
			foreach (Peer p in Peers) {
				p.Send(cmd);
			}
		}

		/// <summary>
		/// One Cmd from a client, on that client's reader thread.
		/// </summary>
		protected abstract void OnCmd(Peer peer, byte[] cmd);

		protected virtual void OnPeerGone(Peer peer) {
		}

		/// <summary>
		/// A reply starting with its result (field 1), as every protocol's replies do.
		/// </summary>
		protected static MessageWriter Result(ResultType result) {
			return new MessageWriter().Int(1, (int)result);
		}

		protected static MessageWriter Ok() {
			return Result(ResultType.OK);
		}

		/// <summary>
		/// That user's purchase from the accounts, and its SBuyResult (hall's and game's alike):
		/// result, cname, current money, current count, (6) second money.
		/// </summary>
		protected static MessageWriter BuyResult(Accounts accounts, string username, string cname, int count) {
			Account account = accounts.Of(username);
			int now = accounts.Buy(account, cname, count);
			return Ok().Str(2, cname).Long(3, account.money).Int(4, now).Long(6, account.cash);
		}

		protected void Log(string msg) {
			Console.WriteLine("[" + name + "] " + msg);
		}

		private void AcceptLoop() {
			while (running) {
				TcpClient tcp;
				try {
					tcp = listener.AcceptTcpClient();
				} catch (Exception) {
					break;	// stopped
				}
				tcp.NoDelay = true;
				Peer peer = new Peer(tcp, Interlocked.Increment(ref nextPeerId));
				lock (peers) {
					peers.Add(peer);
				}
				Thread reader = new Thread(() => ReadLoop(peer));
				reader.IsBackground = true;
				reader.Name = name + " peer " + peer.id;
				reader.Start();
			}
		}

		private void ReadLoop(Peer peer) {
			try {
				while (true) {
					byte[] cmd = CmdFraming.Read(peer.Stream);
					if (cmd == null) {
						break;
					}
					OnCmd(peer, cmd);
				}
			} catch (Exception e) {
				if (running && !(e is IOException || e is ObjectDisposedException)) {
					Log("peer " + peer.id + ": " + e);
				}
			}
			peer.Close();
			lock (peers) {
				peers.Remove(peer);
			}
			OnPeerGone(peer);
		}
	}
}
