// Stands in for the Unity engine: vectors, rotations, colours, rects, Mathf and curves.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 Normalize(Vector3 v){
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}
		public static float Dot(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b){ return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a){ return a * d; }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString(){ return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q){ return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		static Quaternion AngleAxis(float degrees, Vector3 axis){
			float half = degrees * Mathf.Deg2Rad / 2;
			Vector3 a = Vector3.Normalize(axis) * (float)Math.Sin(half);
			return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
		}

		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(float x, float y, float z){
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e){ return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Mathf.Repeat((float)Math.Asin(Mathf.Clamp(-m12, -1, 1)) * Mathf.Rad2Deg, 360),
					Mathf.Repeat(Mathf.Atan2(m02, m22) * Mathf.Rad2Deg, 360), Mathf.Repeat(Mathf.Atan2(m10, m11) * Mathf.Rad2Deg, 360));
			}
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to){
			Vector3 a = Vector3.Normalize(from), b = Vector3.Normalize(to);
			float d = Vector3.Dot(a, b);
			if(d < -0.99999f){
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if(axis.magnitude < 1e-3f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1 + d));
		}

		/// <summary>The rotation whose forward is the given direction and whose up leans to the given up.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up){
			Vector3 f = Vector3.Normalize(forward);
			Vector3 r = Vector3.Normalize(Vector3.Cross(up, f));
			if(f.magnitude == 0 || r.magnitude == 0) return FromToRotation(Vector3.forward, f);
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z, s;
			if(trace > 0){
				s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if(r.x > u.y && r.x > f.z){
				s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if(u.y > f.z){
				s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}

		static Quaternion Normalize(Quaternion q){
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color a, Color b, float t){
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	/// <summary>A rect on the screen, y counted down from the top.</summary>
	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p){ return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString(){ return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Clamp(float v, float min, float max){ return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max){ return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v){ return Clamp(v, 0, 1); }
		public static float Floor(float f){ return (float)Math.Floor(f); }
		public static float Min(float a, float b){ return a < b ? a : b; }
		public static float Abs(float f){ return Math.Abs(f); }
		public static float Atan2(float y, float x){ return (float)Math.Atan2(y, x); }
		public static float Repeat(float t, float length){ return t - Floor(t / length) * length; }
		public static float Lerp(float a, float b, float t){ return a + (b - a) * Clamp01(t); }
		/// <summary>Lerps along the shorter way round the circle.</summary>
		public static float LerpAngle(float a, float b, float t){
			float delta = Repeat(b - a, 360);
			if(delta > 180) delta -= 360;
			return a + delta * Clamp01(t);
		}
		/// <summary>A critically damped spring towards target over about smoothTime seconds of Time.deltaTime.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime){
			float dt = Time.deltaTime;
			float omega = 2 / Math.Max(0.0001f, smoothTime);
			float k = omega * dt;
			float decay = 1 / (1 + k + 0.48f * k * k + 0.235f * k * k * k);
			float offset = current - target;
			float pull = (currentVelocity + omega * offset) * dt;
			currentVelocity = (currentVelocity - omega * pull) * decay;
			float result = target + (offset + pull) * decay;
			if((target > current) == (result > target)){
				result = target;
				currentVelocity = 0;
			}
			return result;
		}
	}

	public struct Keyframe {
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value){ this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
	}

	/// <summary>Cubic Hermite segments between keys sorted by time; the end values hold outside them.</summary>
	public class AnimationCurve {
		List<Keyframe> keys = new List<Keyframe>();

		/// <summary>
		/// A key at a time already held is inserted before the existing one in this stub; Unity
		/// adds nothing and returns -1.
		/// </summary>
		public int AddKey(Keyframe key){
			int i = 0;
			while(i < keys.Count && keys[i].time < key.time) i++;
			keys.Insert(i, key);
			return i;
		}

		/// <summary>Sets both tangents of the key to the mean slope of its neighbouring segments.</summary>
		public void SmoothTangents(int index, float weight){
			Keyframe k = keys[index];
			float before = index > 0 ? Slope(keys[index - 1], k) : Slope(k, keys[index + 1]);
			float after = index + 1 < keys.Count ? Slope(k, keys[index + 1]) : before;
			k.inTangent = k.outTangent = (before + after) / 2;
			keys[index] = k;
		}

		static float Slope(Keyframe a, Keyframe b){ return (b.value - a.value) / (b.time - a.time); }

		public float Evaluate(float t){
			if(keys.Count == 0) return 0;
			if(t <= keys[0].time) return keys[0].value;
			if(t >= keys[keys.Count - 1].time) return keys[keys.Count - 1].value;
			int i = 1;
			while(keys[i].time < t) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
				+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
