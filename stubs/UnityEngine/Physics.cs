// Stand-in for the Unity 4 engine: vectors and plain physics. A Collider is a sphere of a radius
// around its object; a Rigidbody's position is its object's.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return this * (1f / magnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Turns +z towards forward, with y up: a yaw, then a pitch.
		public static Quaternion LookRotation(Vector3 forward) {
			double yaw = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}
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
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;

		// Hits the sphere's surface from outside it.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			Vector3 o = ray.origin - transform.position;
			float b = Vector3.Dot(o, ray.direction);
			Vector3 closest = o - ray.direction * b;
			float d = radius * radius - Vector3.Dot(closest, closest);
			hitInfo.distance = d < 0 ? 0 : -b - (float)Math.Sqrt(d);
			return d >= 0 && hitInfo.distance >= 0 && hitInfo.distance <= maxDistance;
		}
	}

	public class Rigidbody : Component {
		public Vector3 position { get { return transform.position; } }
	}
}
