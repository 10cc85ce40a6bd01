// Stand-in for the Unity engine's plain parts (namespace UnityEngine): transform, math, time, touch
// input, levels, saved prefs, sound and physics parts. Sound is not played and nothing moves by
// physics; each part keeps what it is given so that it can be read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 1, FreezePositionZ = 2, FreezeRotation = 4 }

	public enum TouchPhase { Began, Moved, Ended }

	/// <summary>
	/// Position, rotation and scale; children follow their parent's position.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> m_Children = new List<Transform> ();
		Transform m_Parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				m_Parent?.m_Children.Remove (this);
				m_Parent = value;
				m_Parent?.m_Children.Add (this);
				position = world;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild (int index)
		{
			return m_Children[index];
		}

		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + translation;
		}

		public void Rotate (Vector3 axis, float angle)
		{
			Vector3 n = axis.normalized * (float)Math.Sin (angle * Math.PI / 360);
			Quaternion turn = new Quaternion (n.x, n.y, n.z, (float)Math.Cos (angle * Math.PI / 360)), r = rotation;
			rotation = new Quaternion (r.w * turn.x + r.x * turn.w + r.y * turn.z - r.z * turn.y,
				r.w * turn.y - r.x * turn.z + r.y * turn.w + r.z * turn.x,
				r.w * turn.z + r.x * turn.y - r.y * turn.x + r.z * turn.w,
				r.w * turn.w - r.x * turn.x - r.y * turn.y - r.z * turn.z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3 (0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3 (0f, 0f, -1f); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized { get { float m = magnitude; return m > 0f ? this * (1f / m) : this; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }

		public override string ToString ()
		{
			return "(" + string.Join (", ", new[] { x, y, z }.Select (f => (Math.Round (f, 2) + 0.0).ToString (CultureInfo.InvariantCulture))) + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static int Abs (int i) { return Math.Abs (i); }
	}

	/// <summary>
	/// One random sequence for the whole game, begun anew by EngineLoop.Reset.
	/// </summary>
	public static class Random
	{
		internal static System.Random s_Random = new System.Random (1);

		/// <summary>
		/// An int from min up to, not including, max.
		/// </summary>
		public static int Range (int min, int max) { return s_Random.Next (min, max); }

		public static float Range (float min, float max) { return min + (float)s_Random.NextDouble () * (max - min); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				while (v.magnitude > 1f);
				return v;
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame's step times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale = 1f;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		/// <summary>
		/// The touches of this frame; the host sets them.
		/// </summary>
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// At the end of the frame every scene object is destroyed and the named scene is built.
		/// </summary>
		public static void LoadLevel (string name) { EngineLoop.s_PendingLevel = name; }

		/// <summary>
		/// Ends the game; the saved prefs are written, as Unity does when the application quits.
		/// </summary>
		public static void Quit ()
		{
			EngineLoop.HasQuit = true;
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Saved ints in a plain key=value file, read at first use and written by Save and on Quit. The
	/// file is PlayerPrefs.txt in the working folder, or the one PLAYERPREFS_FILE names.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> s_Values;

		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, int> ();
					foreach (string[] pair in File.Exists (FilePath) ? File.ReadAllLines (FilePath).Select (line => line.Split ('=')).Where (pair => pair.Length == 2) : new string[0][])
						s_Values[pair[0]] = int.Parse (pair[1]);
				}
				return s_Values;
			}
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }

		public static int GetInt (string key) { return Values.TryGetValue (key, out int value) ? value : 0; }

		public static void SetInt (string key, int value) { Values[key] = value; }

		public static void DeleteAll () { Values.Clear (); }

		public static void Save () { File.WriteAllLines (FilePath, Values.Select (pair => pair.Key + "=" + pair.Value)); }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { m_Name = name; }
	}

	/// <summary>
	/// Plays nothing; remembers its volume and the last clip it was given.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip lastClip { get; private set; }

		public void PlayOneShot (AudioClip clip) { lastClip = clip; }
	}

	public class AudioListener : Behaviour { }

	public class BoxCollider : Behaviour { }

	public class Renderer : Behaviour { }

	/// <summary>
	/// Moves nothing; keeps the sum of the forces given.
	/// </summary>
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public Vector3 force { get; private set; }

		public void AddForce (Vector3 f, ForceMode mode = ForceMode.Force) { force = force + f; }

		public void AddForceAtPosition (Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force) { force = force + f; }

		public void AddTorque (Vector3 torque, ForceMode mode = ForceMode.Force) { }
	}

	/// <summary>
	/// A contact, as physics sends it to each of the two objects.
	/// </summary>
	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision (GameObject other) { gameObject = other; }
	}
}
