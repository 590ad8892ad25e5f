// Stand-in for iTween: MoveTo, Pause, Resume and Stop. Each running move is an iTween component on
// the moved object, advanced in Update by Time.deltaTime; at the end it sets the exact target,
// removes itself and sends "oncomplete" by name to "oncompletetarget" (default: the moved object).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear,
		easeOutSine,
		easeInOutCubic,
		easeOutExpo,
	}

	static List<iTween> running = new List<iTween>();

	Hashtable args;
	bool isLocal;
	EaseType ease = EaseType.easeOutExpo;
	float duration = 1f;
	float speed;
	float elapsed;
	bool started;
	bool paused;
	bool done;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		if (args.ContainsKey("time")) {
			tween.duration = Convert.ToSingle(args["time"]);
		}
		if (args.ContainsKey("speed")) {
			tween.speed = Convert.ToSingle(args["speed"]);
		}
		if (args.ContainsKey("easetype")) {
			tween.ease = (EaseType)args["easetype"];
		}
		running.Add(tween);
	}

	public static void Pause() {
		foreach (iTween tween in running) {
			if (tween != null) {
				tween.paused = true;
			}
		}
	}

	public static void Resume() {
		foreach (iTween tween in running) {
			if (tween != null) {
				tween.paused = false;
			}
		}
	}

	// Removes the tweens running on target without completing them.
	public static void Stop(GameObject target) {
		for (int i = running.Count - 1; i >= 0; i--) {
			iTween tween = running[i];
			if (tween == null) {
				running.RemoveAt(i);
			} else if (tween.gameObject == target) {
				running.RemoveAt(i);
				tween.done = true;
				Destroy(tween);
			}
		}
	}

	// The start point and any missing axes are read when the move first runs, as iTween does.
	void Begin() {
		started = true;
		from = isLocal ? transform.localPosition : transform.position;
		to = new Vector3(
			args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : from.x,
			args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : from.y,
			args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : from.z);
		if (speed > 0f) {
			float dx = to.x - from.x;
			float dy = to.y - from.y;
			float dz = to.z - from.z;
			duration = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz) / speed;
		}
	}

	void Update() {
		// A copy made by Instantiate carries no move of its own.
		if (args == null) {
			Destroy(this);
			return;
		}
		if (done || paused) {
			return;
		}
		if (!started) {
			Begin();
		}
		elapsed += Time.deltaTime;
		if (duration > 0f && elapsed < duration) {
			float e = Ease(ease, elapsed / duration);
			SetPosition(new Vector3(
				from.x + (to.x - from.x) * e,
				from.y + (to.y - from.y) * e,
				from.z + (to.z - from.z) * e));
			return;
		}
		Complete();
	}

	void Complete() {
		SetPosition(to);
		done = true;
		running.Remove(this);
		Destroy(this);
		if (!args.ContainsKey("oncomplete")) {
			return;
		}
		GameObject receiver = gameObject;
		if (args.ContainsKey("oncompletetarget")) {
			receiver = args["oncompletetarget"] as GameObject;
		}
		if (receiver != null) {
			receiver.SendMessage(args["oncomplete"].ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}

	void SetPosition(Vector3 p) {
		if (isLocal) {
			transform.localPosition = p;
		} else {
			transform.position = p;
		}
	}

	static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.linear:
			return t;
		case EaseType.easeOutSine:
			return (float)Math.Sin(t * Math.PI / 2);
		case EaseType.easeInOutCubic:
			if (t < 0.5f) {
				return 4f * t * t * t;
			}
			float u = 2f - 2f * t;
			return 1f - u * u * u / 2f;
		default:
			return 1f - (float)Math.Pow(2, -10 * t);
		}
	}
}
