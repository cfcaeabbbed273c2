// Stands in for the Unity engine's value types, attributes and built-in components; physics, rendering and audio output are the host's.
using System;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Advertisements { }
namespace UnityEngine.Advertisements.Android { }

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Rotations are not simulated here.
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
		public static Quaternion Euler (Vector3 euler) { return new Quaternion (); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color (1f, 0f, 0f, 1f); } }

		public override string ToString () { return string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class ExecuteInEditMode : Attribute { }

	// Made by the host's physics.
	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject other) { gameObject = other; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Unity's Rigidbody starts with useGravity true; here both flags start false, and no body
		/// moves.
		/// </summary>
		public bool isKinematic, useGravity;

		public override string ToString () { return "Rigidbody kinematic " + isKinematic + " gravity " + useGravity; }
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public void Play () { playing = true; }
		public void Stop () { playing = false; }

		public override string ToString () { return "ParticleSystem " + (playing ? "playing" : "stopped"); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Nothing is heard here, and isPlaying stays true until Stop, whereas Unity's turns false
		/// once a clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }

		public override string ToString () { return "AudioSource " + (isPlaying ? "playing" : "stopped"); }
	}

	public class Camera : Behaviour { }

	public enum WrapMode { Once, Loop }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		string clip;

		public void Play (string animation) { clip = animation; }

		public override string ToString () { return "Animation " + clip + " " + wrapMode; }
	}
}
