/*
 * Holds game progress and settings in static fields shared across scenes. Other scripts read and
 * write these fields directly, and the component itself does nothing per frame.
 */
using UnityEngine;

public class GameDataController : MonoBehaviour 
{
		public static int MaxLevel = 1;
	
		public static int CurrentLevel = 1;
	
		public static int CurrentSubLevel = 1;
	
		public static int CharacterIndex = 1;
	
		public static bool IsSoundOn = true;
	
		public static int LevelScore = 0;
	
		public static int TotalScore = 0;
	
		public static int LevelBananas = 0;
	
		public static int BananaCount = 0;
	
		/// <summary>
		/// Elapsed level time as mm:ss text, written by the HUD every frame.
		/// </summary>
		public static string LevelTime = string.Empty;
	
		public static bool FirstLevelPassed = false;
	
		public static bool FirstGamePassed = false;
	
		public static int GamePassedCounter = 0;
		
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{

		}
	
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
		
		}
}
