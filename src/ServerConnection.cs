using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// What a connection hands its manager, always on the main thread during HandOverAll.
/// </summary>
public interface IServerConnectionListener {
	void ReceiveCmd(byte[] cmd);	// one whole Cmd as the server sent it (the protocol's Cmd.GetData())
	void ResponseCanNotConnectToServer();	// Init could not reach the server
	void ResponseDisConnectToServer();	// the link dropped (not after our own Close)
}

/// <summary>
/// One client link to a server, the same for every protocol: Init(ip, port) connects, WriteCmd
/// sends a Cmd's bytes in a CmdFraming frame, Close ends it. A reader thread queues what arrives;
/// HandOverAll, called by MainRoot every frame, gives each connection's queue to its listener on
/// the main thread. The connection knows nothing of what the Cmds mean.
/// </summary>
public class ServerConnection {
	public const int CONNECT_TIMEOUT_MS = 3000;

	// Connections with something to hand over: the connected ones and those with events left.
	private static readonly List<ServerConnection> live = new List<ServerConnection>();

	/// <summary>
	/// Hands every connection's queued Cmds and events to its listener. MainRoot.Update calls this.
	/// </summary>
	public static void HandOverAll() {
		ServerConnection[] now;
		lock (live) {
			now = live.ToArray();
		}
		foreach (ServerConnection c in now) {
			c.HandOver();
		}
	}

	/// <summary>
	/// Cmds and events waiting for the next hand-over, over all connections.
	/// </summary>
	public static int PendingCount {
		get {
			int n = 0;
			lock (live) {
				foreach (ServerConnection c in live) {
					lock (c.queue) {
						n += c.queue.Count;
					}
				}
			}
			return n;
		}
	}

	private enum EventKind { Cmd, CanNotConnect, DisConnect }

	private struct Event {
		public EventKind kind;
		public byte[] cmd;
		public Link link;
	}

	/// <summary>
	/// One socket from Init to its end; a later Init makes a new one, so a stale reader thread
	/// can only touch its own link.
	/// </summary>
	private class Link {
		public TcpClient tcp;
		public NetworkStream stream;
		public volatile bool closedByUs;
		public int ended;	// 1 once the link is over (Interlocked), so it ends only once
	}

	private readonly string name;
	private readonly IServerConnectionListener listener;
	private readonly object writeLock = new object();
	private readonly Queue<Event> queue = new Queue<Event>();
	private Link link;
	private string ip;	// the address of the last Init, for the log
	private int port;

	public ServerConnection(string name, IServerConnectionListener listener) {
		this.name = name;
		this.listener = listener;
	}

	public bool IsConnected {
		get {
			Link l = link;
			return l != null && l.ended == 0;
		}
	}

	/// <summary>
	/// Connects (dropping any earlier link without a disconnect event) and starts the reader.
	/// On failure ResponseCanNotConnectToServer comes with the next hand-over.
	/// </summary>
	public void Init(string ip, int port) {
		Close();
		this.ip = ip;
		this.port = port;
		Register();
		Link l = new Link();
		try {
			l.tcp = new TcpClient();
			l.tcp.NoDelay = true;
			if (!l.tcp.ConnectAsync(ip, port).Wait(CONNECT_TIMEOUT_MS)) {
				throw new TimeoutException("connect timed out");
			}
			l.stream = l.tcp.GetStream();
		} catch (Exception e) {
			Debug.LogError(name + ": can't connect to " + ip + ":" + port + " " + Unwrap(e).Message);
			l.tcp.Close();
			Enqueue(EventKind.CanNotConnect, null, l);
			return;
		}
		Debug.Log(name + ": connected to " + ip + ":" + port);
		link = l;
		Thread reader = new Thread(() => ReadLoop(l));
		reader.IsBackground = true;
		reader.Name = name + " reader";
		reader.Start();
	}

	/// <summary>
	/// Sends one Cmd. Without a link it is dropped with an error; a failed write ends the link
	/// as a disconnect.
	/// </summary>
	public void WriteCmd(byte[] cmd) {
		Link l = link;
		if (l == null || l.ended != 0) {
			Debug.LogError(name + ": not connected, cmd dropped");
			return;
		}
		try {
			lock (writeLock) {
				CmdFraming.Write(l.stream, cmd);
			}
		} catch (Exception e) {
			Debug.LogError(name + ": write failed " + e.Message);
			End(l);
		}
	}

	/// <summary>
	/// Our own end of the link: no disconnect event follows, and what was queued but not yet
	/// handed over is dropped.
	/// </summary>
	public void Close() {
		Link l = link;
		link = null;
		lock (queue) {
			queue.Clear();
		}
		if (l != null) {
			l.closedByUs = true;
			End(l);
		}
	}

	/// <summary>
	/// Gives the queued Cmds and events to the listener, in arrival order. Events of an earlier
	/// link that were queued before a new Init are skipped.
	/// </summary>
	private void HandOver() {
		while (true) {
			Event e;
			lock (queue) {
				if (queue.Count == 0) {
					break;
				}
				e = queue.Dequeue();
			}
			if (e.link != link && e.kind != EventKind.CanNotConnect) {
				continue;
			}
			switch (e.kind) {
			case EventKind.Cmd:
				listener.ReceiveCmd(e.cmd);
				break;
			case EventKind.CanNotConnect:
				listener.ResponseCanNotConnectToServer();
				break;
			case EventKind.DisConnect:
				link = null;
				listener.ResponseDisConnectToServer();
				break;
			}
		}
		// Without a link only stale events can still come, so nothing is left to hand over.
		bool done;
		lock (queue) {
			done = queue.Count == 0 && link == null;
		}
		if (done) {
			lock (live) {
				live.Remove(this);
			}
		}
	}

	private void ReadLoop(Link l) {
		try {
			while (true) {
				byte[] cmd = CmdFraming.Read(l.stream);
				if (cmd == null) {
					break;
				}
				Enqueue(EventKind.Cmd, cmd, l);
			}
		} catch (Exception e) {
			if (!l.closedByUs) {
				Debug.LogWarning(name + ": read ended " + e.Message);
			}
		}
		End(l);
	}

	/// <summary>
	/// Closes the socket once; unless we closed it ourselves the listener hears of it.
	/// </summary>
	private void End(Link l) {
		if (Interlocked.Exchange(ref l.ended, 1) != 0) {
			return;
		}
		try {
			l.tcp.Close();
		} catch (Exception) {
		}
		if (!l.closedByUs) {
			Debug.LogWarning(name + ": disconnected from " + ip + ":" + port);
			Enqueue(EventKind.DisConnect, null, l);
		}
	}

	private void Enqueue(EventKind kind, byte[] cmd, Link l) {
		lock (queue) {
			queue.Enqueue(new Event { kind = kind, cmd = cmd, link = l });
		}
		Register();
	}

	private void Register() {
		lock (live) {
			if (!live.Contains(this)) {
				live.Add(this);
			}
		}
	}

	private static Exception Unwrap(Exception e) {
		return e is AggregateException && e.InnerException != null ? e.InnerException : e;
	}
}
