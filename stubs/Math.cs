// A stand-in for the Unity engine, which these machines lack: vectors, rotations and chance, with
// only the members that the scripts in src/ call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x,y;

		public Vector2(float x, float y) {
			this.x=x;
			this.y=y;
		}
	}

	public struct Vector3 {
		public float x,y,z;

		public Vector3(float x, float y, float z) {
			this.x=x;
			this.y=y;
			this.z=z;
		}

		public static Vector3 forward { get { return new Vector3(0,0,1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);
		}

		/// <summary>
		/// Compares each component exactly in this stub, unlike Unity, whose == treats vectors a
		/// tiny distance apart as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			return a.x==b.x && a.y==b.y && a.z==b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a==b);
		}

		public override bool Equals(object other) {
			return other is Vector3 v && this==v;
		}

		public override int GetHashCode() {
			return (x,y,z).GetHashCode();
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d=a-b;
			return MathF.Sqrt(d.x*d.x+d.y*d.y+d.z*d.z);
		}

		/// <summary>
		/// Steps at most maxDistanceDelta toward target, landing exactly on it when that is closer.
		/// </summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance=Distance(current,target);
			if (distance<=maxDistanceDelta || distance==0)
				return target;
			Vector3 d=target-current;
			float f=maxDistanceDelta/distance;
			return new Vector3(current.x+d.x*f,current.y+d.y*f,current.z+d.z*f);
		}
	}

	public struct Quaternion {
		public float x,y,z,w;

		public Quaternion(float x, float y, float z, float w) {
			this.x=x;
			this.y=y;
			this.z=z;
			this.w=w;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float half=angle/Mathf.Rad2Deg/2;
			float s=MathF.Sin(half)/Vector3.Distance(axis,new Vector3(0,0,0));
			return new Quaternion(axis.x*s,axis.y*s,axis.z*s,MathF.Cos(half));
		}

		/// <summary>
		/// Turns from a toward b by the fraction t (0 to 1) along the shorter way.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t=Math.Clamp(t,0,1);
			float dot=a.x*b.x+a.y*b.y+a.z*b.z+a.w*b.w;
			if (dot<0) {
				b=new Quaternion(-b.x,-b.y,-b.z,-b.w);
				dot=-dot;
			}
			float wa=1-t, wb=t;
			if (dot<0.9999f) {
				float angle=MathF.Acos(dot);
				wa=MathF.Sin((1-t)*angle)/MathF.Sin(angle);
				wb=MathF.Sin(t*angle)/MathF.Sin(angle);
			}
			return new Quaternion(a.x*wa+b.x*wb,a.y*wa+b.y*wb,a.z*wa+b.z*wb,a.w*wa+b.w*wb);
		}
	}

	public static class Mathf {
		public const float PI=MathF.PI;
		public const float Rad2Deg=180/MathF.PI;

		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y,x); }
	}

	public static class Random {
		private static System.Random random=new System.Random();

		public static int Range(int min, int max) { return random.Next(min,max); }
		/// <summary>
		/// Never returns max in this stub, unlike Unity, whose float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min+(float)random.NextDouble()*(max-min); }
	}
}
