// The host's part, as a console program: it builds each scene when the game loads it, runs the
// frames, and turns typed commands into clicks, touches and contacts.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the game from typed commands: wait S, click NAME, swipe DX, hit A [B], show.
/// </summary>
public static class Host
{
	public const float FrameStep = 1f / 30f;

	/// <summary>
	/// Reads commands until the game quits or the input ends, which closes the game.
	/// </summary>
	public static void Main ()
	{
		Start ();
		string line;
		while (!EngineLoop.HasQuit && (line = Console.ReadLine ()) != null)
			Console.Write (Run (line));
		Application.Quit ();
	}

	/// <summary>
	/// Begins the game afresh at the given scene.
	/// </summary>
	public static void Start (string scene = "Logo")
	{
		EngineLoop.Reset ();
		EngineLoop.SceneBuilder = Scenes.Build;
		EngineLoop.Load (scene);
	}

	/// <summary>
	/// Carries out one command and returns what it prints.
	/// </summary>
	public static string Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ())
		{
			case null:
				return string.Empty;
			case "wait":
				for (int frames = (int)Math.Round (float.Parse (words[1]) / FrameStep); frames > 0; frames--)
					EngineLoop.Step (FrameStep);
				return string.Empty;
			case "click":
				GameObject button = GameObject.Find (words[1]);
				if (button == null || button.GetComponent<tk2dUIItem> () == null)
					return "no button " + words[1] + "\n";
				button.GetComponent<tk2dUIItem> ().Click ();
				EngineLoop.Step (FrameStep);
				return string.Empty;
			case "swipe":
				Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 (float.Parse (words[1]), 0f) } };
				EngineLoop.Step (FrameStep);
				Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
				EngineLoop.Step (FrameStep);
				Input.touches = new Touch[0];
				return string.Empty;
			case "hit":
				return Hit (words[1], words.Length > 2 ? words[2] : null);
			case "show":
				return Show ();
			default:
				return "unknown command " + words[0] + "\n";
		}
	}

	/// <summary>
	/// A fresh A touches a fresh B, or the hero while its collider is enabled; both get
	/// OnCollisionEnter, then one frame runs.
	/// </summary>
	static string Hit (string a, string b)
	{
		GameObject hero = GameObject.FindWithTag ("Player");
		if (!Scenes.Prefabs.ContainsKey (a) || (b == null ? hero == null : !Scenes.Prefabs.ContainsKey (b)))
			return "nothing to hit with " + a + " " + b + "\n";
		if (b == null && !hero.GetComponent<BoxCollider> ().enabled)
			return string.Empty;
		Vector3 at = b == null ? hero.transform.position : new Vector3 (0f, 0f, 0f);
		GameObject first = (GameObject)UnityEngine.Object.Instantiate (Scenes.Prefabs[a], at, Quaternion.identity);
		GameObject second = b == null ? hero : (GameObject)UnityEngine.Object.Instantiate (Scenes.Prefabs[b], at, Quaternion.identity);
		first.SendMessage ("OnCollisionEnter", new Collision (second));
		second.SendMessage ("OnCollisionEnter", new Collision (first));
		EngineLoop.Step (FrameStep);
		return string.Empty;
	}

	/// <summary>
	/// The scene's name, then each object with its position and what it shows.
	/// </summary>
	static string Show ()
	{
		StringBuilder text = new StringBuilder ("scene " + Application.loadedLevelName + "\n");
		foreach (GameObject go in EngineLoop.Objects.Where (go => go.transform.parent == null))
			Show (go, "", text);
		return text.ToString ();
	}

	static void Show (GameObject go, string indent, StringBuilder text)
	{
		text.Append (indent + go.name + " " + go.transform.position);
		if (!go.activeSelf)
			text.Append (" inactive");
		if (go.GetComponent<tk2dTextMesh> () != null)
			text.Append (" text \"" + go.GetComponent<tk2dTextMesh> ().text + "\"");
		if (go.GetComponent<tk2dSprite> ()?.spriteName != null)
			text.Append (" sprite " + go.GetComponent<tk2dSprite> ().spriteName);
		if (go.GetComponent<tk2dSpriteAnimator> ()?.clipName != null)
			text.Append (" clip " + go.GetComponent<tk2dSpriteAnimator> ().clipName);
		if (go.GetComponent<tk2dUIItem> ()?.enabled == false)
			text.Append (" item disabled");
		if (go.GetComponent<AudioListener> ()?.enabled == false)
			text.Append (" listener disabled");
		if (go.GetComponent<AudioSource> () != null)
			text.Append (" volume " + go.GetComponent<AudioSource> ().volume + (go.GetComponent<AudioSource> ().lastClip == null ? "" : " sound " + go.GetComponent<AudioSource> ().lastClip.name));
		if (go.GetComponent<Renderer> ()?.enabled == false)
			text.Append (" hidden");
		if (go.GetComponent<Rigidbody> () != null)
			text.Append (" force " + go.GetComponent<Rigidbody> ().force);
		text.Append ("\n");
		for (int i = 0; i < go.transform.childCount; i++)
			Show (go.transform.GetChild (i).gameObject, indent + "  ", text);
	}
}
