using UnityEngine;

/// <summary>
/// Where the client is: not logged in, in the hall, at a table choosing a seat (WindSubPanel), or
/// playing a round. Code asks with `StateManager.State is StateManager.Playing`.
/// </summary>
public class StateManager {
	public class NotLoggedIn { }
	public class Hall { }
	public class WindSubPanel { }
	public class Playing { }

	private static object state = new NotLoggedIn();
	public static object State {
		get { return state; }
		set {
			Debug.Log("State: " + (state == null ? "null" : state.GetType().Name) + " -> " + (value == null ? "null" : value.GetType().Name));
			state = value;
		}
	}

	/// <summary>
	/// At a table, the client talks to the game server (orders go there instead of the hall).
	/// </summary>
	public static bool IsInGServer {
		get { return state is WindSubPanel || state is Playing; }
	}
}
