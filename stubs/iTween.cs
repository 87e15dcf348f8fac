// Small replacement of iTween: moves or turns a GameObject over seconds of game time, ending exactly on the target.
using System.Collections.Generic;
using UnityEngine;

public class iTween {
	internal static List<iTween> tweens=new List<iTween>();
	GameObject target;
	Vector3 from, to;
	bool turn;
	float duration, elapsed;

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		tweens.Add(new iTween{target=target, from=target.transform.position, to=position, duration=time});
	}

	public static void MoveAdd (GameObject target, Vector3 amount, float time) {
		MoveTo(target, target.transform.position+amount, time);
	}

	// Each angle turns the short way round.
	public static void RotateTo (GameObject target, Vector3 rotation, float time) {
		Vector3 angles=target.transform.eulerAngles;
		Vector3 from=new Vector3(rotation.x-Short(rotation.x-angles.x), rotation.y-Short(rotation.y-angles.y), rotation.z-Short(rotation.z-angles.z));
		tweens.Add(new iTween{target=target, from=from, to=rotation, turn=true, duration=time});
	}

	static float Short (float degrees) {
		return ((degrees%360)+540)%360-180;
	}

	internal static void Step () {
		foreach (iTween tween in tweens.ToArray()) {
			tween.elapsed+=Time.deltaTime;
			Vector3 value=tween.to;
			if (tween.elapsed<tween.duration)
				value=tween.from+(tween.to-tween.from)*(tween.elapsed/tween.duration);
			else
				tweens.Remove(tween);
			if (tween.turn)
				tween.target.transform.rotation=Quaternion.Euler(value.x, value.y, value.z);
			else
				tween.target.transform.position=value;
		}
	}
}
