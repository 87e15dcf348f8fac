// Stand-in for the Unity engine: animation, sound, physics, GUI and input, run on game time.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationState {
		public float speed=1, time, length;
		internal bool playing;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states=new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip (string name, float length) {
			states[name]=new AnimationState{length=length};
		}

		// Stops the other clips and plays this one on from its current time.
		public void Play (string name) {
			foreach (AnimationState state in states.Values)
				state.playing=false;
			states[name].playing=true;
		}

		public void Stop () {
			foreach (AnimationState state in states.Values) {
				state.playing=false;
				state.time=0;
			}
		}

		public bool IsPlaying (string name) {
			return states[name].playing;
		}

		// A clip that runs past either end stops and is rewound.
		internal override void Step () {
			foreach (AnimationState state in states.Values)
				if (state.playing) {
					state.time+=state.speed*Time.deltaTime;
					if (state.time>state.length || state.time<0) {
						state.playing=false;
						state.time=0;
					}
				}
		}
	}

	// The clip is silent: only its length in seconds is kept.
	public class AudioSource : Component {
		public float clipLength;
		float timeLeft;

		public bool isPlaying { get { return timeLeft>0; } }

		public void Play () {
			timeLeft=clipLength;
		}

		public void Pause () {
			timeLeft=0;
		}

		public void Stop () {
			timeLeft=0;
		}

		internal override void Step () {
			timeLeft-=Time.deltaTime;
		}
	}

	public enum ForceMode { Impulse }

	// Stands for the physics engine: a push knocks the body over, so that it lies flat (x angle 0).
	public class Rigidbody : Component {
		public float mass=1;
		bool knocked;

		public void AddForceAtPosition (Vector3 force, Vector3 position, ForceMode mode) {
			knocked=true;
		}

		internal override void Step () {
			if (knocked) {
				Vector3 angles=transform.eulerAngles;
				transform.rotation=Quaternion.Euler(0, angles.y, angles.z);
				knocked=false;
			}
		}
	}

	public class Material : Object {
		public Color color=Color.white;
	}

	public class Texture2D : Object {}

	public class GUIText : Component {
		public string text="";
		public Material material=new Material();
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal=new GUIStyleState();

		public static implicit operator GUIStyle (string styleName) {
			return new GUIStyle();
		}
	}

	public class GUISkin : Object {
		public GUIStyle label=new GUIStyle();
	}

	public static class Screen {
		public static int width=1024, height=768;
	}

	// Nothing is drawn; the host reads the buttons of the last frame and sets a click at a screen point.
	public static class GUI {
		public static GUISkin skin;
		public static Color color=Color.white;
		public static List<(string text, Rect position)> buttons=new List<(string, Rect)>();
		public static Vector2? click;

		public static void DrawTexture (Rect position, Texture2D image) {}

		public static bool Button (Rect position, string text, GUIStyle style) {
			buttons.Add((text, position));
			if (click==null || !position.Contains(click.Value))
				return false;
			click=null;
			return true;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Moved }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// Set by the host for one frame.
	public static class Input {
		public static List<Touch> touches=new List<Touch>();
		public static List<KeyCode> keys=new List<KeyCode>();
		public static List<KeyCode> lastKeys=new List<KeyCode>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		// Down only in the first frame it is held.
		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains(key) && !lastKeys.Contains(key);
		}
	}
}
