// Stand-in for the Unity engine's maths and physics (UnityEngine): vectors, rotations handed to
// System.Numerics, colours, and rays cast against sphere colliders only.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return MathF.Sqrt(Dot(this, this)); } }

		/// <summary>
		/// A zero vector gives NaN components here; Unity returns the zero vector for one too short
		/// to normalize.
		/// </summary>
		public Vector3 normalized { get { return this / magnitude; } }

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString() {
			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}

	public struct Quaternion {
		internal N.Quaternion q;

		private const float Deg = MathF.PI / 180;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

		// Degrees about z, then x, then y, as the engine applies them.
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg) };
		}

		public Vector3 eulerAngles {
			get {
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3((x / Deg + 360) % 360, (y / Deg + 360) % 360, (z / Deg + 360) % 360);
			}
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion { q = a.q * b.q };
		}

		public static Vector3 operator *(Quaternion a, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			// Draws from only 1,000,001 evenly spaced values between min and max, both ends
			// included; Unity's float Range gives a finer spread.
			return min + (max - min) * (float)random.Next(0, 1000001) / 1000000;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color from, Color to, float t) {
			return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct LayerMask {
		public int value;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public float distance;

		public Collider collider;
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public Vector3 center;

		public float radius = 0.5f;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask = -1) {
			return SphereCast(ray, 0, out hit, distance, layerMask);
		}

		// The nearest sphere collider of an active object on a layer of the mask that the swept
		// sphere enters within the distance; one that holds the ray's origin is not hit.
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (SphereCollider c in Object.FindObjectsOfType(typeof(SphereCollider))) {
				Vector3 to = c.transform.position + c.center - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float r = c.radius + radius;
				float aside = Vector3.Dot(to, to) - along * along;
				float d = along - MathF.Sqrt(r * r - aside);
				if ((layerMask & 1 << c.gameObject.layer) != 0 && aside <= r * r && d >= 0 && d <= distance && d < hit.distance) {
					hit = new RaycastHit { distance = d, collider = c };
				}
			}
			return hit.collider;
		}
	}
}
