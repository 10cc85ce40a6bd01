/*
 * Test helpers over shared, static state: Fresh resets GameDataController and writes the prefs
 * file, Start then loads a scene through Host, Run feeds Host its commands, and the rest read
 * objects back by name or tag. Since that state and the one prefs path are shared by every test,
 * the assembly attribute makes the tests run one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes and frames, with fresh game data and a prefs file of the tests' own.
/// </summary>
static class Game
{
	/// <summary>
	/// One temporary file for the whole run; Fresh overwrites it before each test.
	/// </summary>
	public static readonly string PrefsFile = Path.GetTempFileName ();

	/// <summary>
	/// Fresh game data, and the prefs file holding the given lines.
	/// </summary>
	public static void Fresh (string prefs = "")
	{
		// Spaces become line breaks, so "MaxLevel=3 BananaCount=50" is written as two lines; the
		// empty default leaves the file empty.
		File.WriteAllText (PrefsFile, prefs.Replace (' ', '\n'));
		System.Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", PrefsFile);
		// These fields are static and outlive a scene load, so they are reset here rather than
		// left from the previous test.
		GameDataController.MaxLevel = GameDataController.CurrentLevel = GameDataController.CurrentSubLevel = GameDataController.CharacterIndex = 1;
		GameDataController.LevelScore = GameDataController.TotalScore = GameDataController.LevelBananas = GameDataController.BananaCount = GameDataController.GamePassedCounter = 0;
		GameDataController.IsSoundOn = true;
		GameDataController.FirstLevelPassed = GameDataController.FirstGamePassed = false;
		GameDataController.LevelTime = string.Empty;
	}

	public static void Start (string scene, string prefs = "")
	{
		Fresh (prefs);
		Host.Start (scene);
	}

	public static void Run (params string[] commands)
	{
		// Every command's result must be empty; any text Host.Run returns fails the test and shows
		// in the assertion message.
		Assert.Equal ("", string.Concat (commands.Select (Host.Run)));
	}

	public static string Scene { get { return Application.loadedLevelName; } }

	public static string Prefs { get { return File.ReadAllText (PrefsFile); } }

	public static T Get<T> (string name) where T : Component
	{
		// Finds the object by name, then takes the first T on it or on its children.
		return GameObject.Find (name).GetComponentInChildren<T> ();
	}

	public static string At (string name)
	{
		// The tests compare this text exactly, as in "(10, -13, 0)".
		return GameObject.Find (name).transform.position.ToString ();
	}

	public static GameObject[] Tagged (string tag)
	{
		return GameObject.FindGameObjectsWithTag (tag);
	}

	public static PlayerController Hero { get { return GameObject.FindWithTag ("Player").GetComponent<PlayerController> (); } }
}
