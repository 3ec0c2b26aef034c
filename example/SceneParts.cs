// The host's part: the pieces every scene builder puts prefabs and scene objects together from.
using UnityEngine;

public static class SceneParts {
	/// <summary>A new child of parent, on parent's layer.</summary>
	public static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.layer = parent.layer;
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component {
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>A widget in a new child, scaled to its size.</summary>
	public static T Widget<T>(GameObject parent, string name, Vector3 scale) where T : UIWidget {
		T w = Add<T>(parent, name);
		w.transform.localScale = scale;
		return w;
	}

	/// <summary>A UIButtonMessage on go that sends fn to target (go itself when null).</summary>
	public static UIButtonMessage Message(GameObject go, GameObject target, string fn,
			UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) {
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = fn;
		msg.trigger = trigger;
		return msg;
	}

	/// <summary>A button (a collider with a message) under parent, or parent itself when name is
	/// null, whose click sends fn to target.</summary>
	public static GameObject Button(GameObject parent, string name, GameObject target, string fn) {
		GameObject go = name == null ? parent : Child(parent, name);
		go.AddComponent<BoxCollider>();
		Message(go, target, fn);
		return go;
	}
}
