// Stand-in for the Unity engine: its value types and Mathf.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x=x;
			this.y=y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x=x;
			this.y=y;
			this.z=z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x*d, a.y*d, a.z*d);
		}

		public override string ToString () {
			return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x=x;
			this.y=y;
			this.z=z;
			this.w=w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees; z is turned first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			return Turn(0, 1, 0, y)*Turn(1, 0, 0, x)*Turn(0, 0, 1, z);
		}

		static Quaternion Turn (float axisX, float axisY, float axisZ, float degrees) {
			float half=degrees*MathF.PI/360;
			return new Quaternion(axisX*MathF.Sin(half), axisY*MathF.Sin(half), axisZ*MathF.Sin(half), MathF.Cos(half));
		}

		// Degrees from 0 to 360, z turned first, then x, then y.
		public Vector3 eulerAngles {
			get {
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(2*(w*x-y*z), -1, 1))),
					Degrees(MathF.Atan2(2*(w*y+x*z), 1-2*(x*x+y*y))),
					Degrees(MathF.Atan2(2*(w*z+x*y), 1-2*(x*x+z*z))));
			}
		}

		static float Degrees (float radians) {
			return (radians*180/MathF.PI%360+360)%360;
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y, a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
				a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w, a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r=r;
			this.g=g;
			this.b=b;
			this.a=a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r=r;
			this.g=g;
			this.b=b;
			this.a=a;
		}

		public static implicit operator Color (Color32 c) {
			return new Color(c.r/255f, c.g/255f, c.b/255f, c.a/255f);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x=x;
			this.y=y;
			this.width=width;
			this.height=height;
		}

		public Vector2 center { get { return new Vector2(x+width/2, y+height/2); } }

		public bool Contains (Vector2 point) {
			return point.x>=x && point.x<x+width && point.y>=y && point.y<y+height;
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a+(b-a)*Math.Clamp(t, 0, 1);
		}
	}
}
