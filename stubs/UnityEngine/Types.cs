// Stand-in for Unity's small types (Vector2, Vector3, Quaternion, Random, Debug, WaitForSeconds,
// HideInInspector) and its audio (AudioSource, AudioClip) and Material. Debug.Log writes to
// standard output; a playing AudioSource logs its clip's name, in place of the speaker.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;

		/// <summary>
		/// A muted source makes no sound, so nothing is logged.
		/// </summary>
		public void Play() {
			if (clip && volume > 0)
				Debug.Log("sound: " + clip.name);
		}
	}
}
