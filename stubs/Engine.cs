// Stand-in for the Unity engine: the scene's objects and components, and the host's call that runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static void Destroy (Object obj) {
			// This stub removes the object at once, whereas Unity delays destruction until after
			// the current Update loop.
			if (obj is GameObject go)
				Host.objects.Remove(go);
			else if (obj is Component component)
				component.gameObject.components.Remove(component);
		}

		// The array's element type is the type asked for, so `as AudioSource[]` works.
		public static Object[] FindObjectsOfType (Type type) {
			Component[] found=Host.objects.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
			Object[] result=(Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public class GameObject : Object {
		public string tag="Untagged";
		internal List<Component> components=new List<Component>();
		internal bool started;

		public GameObject (string name) {
			this.name=name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T> () where T : Component, new() {
			return (T)Add(new T());
		}

		// As Unity does with a Rigidbody, a second component of the type is not added.
		public Component AddComponent (string className) {
			Type type=Type.GetType("UnityEngine."+className);
			return GetComponent(type) ?? Add((Component)Activator.CreateInstance(type));
		}

		Component Add (Component component) {
			component.gameObject=this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		// Calls the named method, private or public, on each script of the object.
		public void SendMessage (string methodName) {
			// This stub silently skips a script without the method; Unity's SendMessage, with its
			// default options, logs an error when nothing receives the message.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				script.GetType().GetMethod(methodName, Host.anyMethod, Type.EmptyTypes)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public static GameObject Find (string name) {
			return Host.objects.FirstOrDefault(go => go.name==name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.Where(go => go.tag==tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name=value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		// Advances the component by one frame of game time.
		internal virtual void Step () {}
	}

	public class MonoBehaviour : Component {
		// Runs the routine up to its first yield, then on from frame to frame.
		public void StartCoroutine (IEnumerator routine) {
			Host.Resume(routine);
		}

		// A method that gives no IEnumerator simply runs once.
		public void StartCoroutine (string methodName) {
			if (GetType().GetMethod(methodName, Host.anyMethod, Type.EmptyTypes).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
				StartCoroutine(routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		Quaternion local=Quaternion.identity;
		Transform parentTransform;
		List<Transform> children=new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			// This stub keeps the local rotation and leaves the child in its old parent's list,
			// unlike Unity, which keeps the world pose and detaches the child from the old parent.
			set { parentTransform=value; value.children.Add(this); }
		}

		// Kept normalized; a zeroed quaternion becomes the identity.
		public Quaternion localRotation {
			get { return local; }
			set {
				float length=MathF.Sqrt(value.x*value.x+value.y*value.y+value.z*value.z+value.w*value.w);
				local=length<1e-6f ? Quaternion.identity : new Quaternion(value.x/length, value.y/length, value.z/length, value.w/length);
			}
		}

		public Quaternion rotation {
			get { return parent==null ? local : parent.rotation*local; }
			set { localRotation=parent==null ? value : Quaternion.Inverse(parent.rotation)*value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}

		public int GetChildCount () {
			return children.Count;
		}

		public Transform GetChild (int index) {
			return children[index];
		}
	}

	public class Camera : Component {
		public static Camera mainCamera { get { return GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>(); } }
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds=seconds;
		}
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// This stub fixes each frame at 0.02 seconds; in Unity deltaTime is the measured time of
		/// the last frame.
		/// </summary>
		public static float deltaTime=0.02f;
	}

	public static class Random {
		static System.Random generator=new System.Random();

		public static float RandomRange (float min, float max) {
			return min+(float)generator.NextDouble()*(max-min);
		}
	}

	// The host's side of the engine: the scene and the frame loop.
	public static class Host {
		internal static List<GameObject> objects=new List<GameObject>();
		internal const BindingFlags anyMethod=BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic;
		static List<(IEnumerator routine, float wakeTime)> routines=new List<(IEnumerator, float)>();

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, Time.time+((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
		}

		// Clears the scene, the running routines and tweens, and the game time.
		public static void NewScene () {
			objects.Clear();
			routines.Clear();
			iTween.tweens.Clear();
			Time.time=0;
		}

		public static void Frame () {
			Time.time+=Time.deltaTime;
			foreach (GameObject go in objects.ToArray())
				if (!go.started) {
					go.started=true;
					go.SendMessage("Start");
				}
			foreach (GameObject go in objects.ToArray())
				go.SendMessage("Update");
			foreach (var waiting in routines.ToArray())
				if (Time.time>=waiting.wakeTime) {
					routines.Remove(waiting);
					Resume(waiting.routine);
				}
			foreach (Component component in objects.SelectMany(go => go.components).ToArray())
				component.Step();
			iTween.Step();
			GUI.buttons.Clear();
			// This stub sends OnGUI once a frame; Unity calls it once per GUI event, often several
			// times a frame.
			foreach (GameObject go in objects.ToArray())
				go.SendMessage("OnGUI");
			Input.touches.Clear();
			Input.lastKeys=new List<KeyCode>(Input.keys);
			Input.keys.Clear();
			GUI.click=null;
		}
	}
}
