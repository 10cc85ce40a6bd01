/*
 * Runs the level-complete screen. On start it advances the sub-level, saves progress, totals and
 * unlocks to PlayerPrefs, and shows time, score and bananas. Next leads to the following
 * sub-level. After the third sub-level, it leads instead to the map, or, once MaxLevel is past 5,
 * to the ending scene. Try Again and Menu first step the sub-level back if it went past 3.
 */
using UnityEngine;

public class LevelCompleteController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				GameObject.Find ("tk2dCamera").GetComponent<AudioListener> ().enabled = GameDataController.IsSoundOn;
			
				GameDataController.CurrentSubLevel++;
				PlayerPrefs.SetInt ("IsSaved", 1);
				PlayerPrefs.SetInt ("CurrentSubLevel", GameDataController.CurrentSubLevel);
			
				// Clearing sub-level 3 unlocks the level after this one, if it is still locked, and
				// resets the saved sub-level to 1.
				if (GameDataController.CurrentSubLevel == 4)
				{
					// Max keeps a higher unlock already earned: finishing level 2 while MaxLevel
					// is 4 leaves it at 4.
					GameDataController.MaxLevel = System.Math.Max (GameDataController.MaxLevel, GameDataController.CurrentLevel + 1);
						PlayerPrefs.SetInt ("CurrentSubLevel", 1);
						PlayerPrefs.SetInt ("MaxLevel", GameDataController.MaxLevel);
				}
			
				GameObject.Find ("TimeValue").GetComponent<tk2dTextMesh>().text = GameDataController.LevelTime;
				GameObject.Find ("ScoreValue").GetComponent<tk2dTextMesh>().text = GameDataController.TotalScore.ToString ();
				GameObject.Find ("PointsValue").GetComponent<tk2dTextMesh>().text = GameDataController.LevelBananas.ToString ();
				
				PlayerPrefs.SetInt ("BananaCount", GameDataController.BananaCount);
				PlayerPrefs.SetInt ("TotalScore", GameDataController.TotalScore);
		
				PlayerPrefs.Save ();
				
				GameObject.Find ("Character").GetComponent<tk2dSprite>().SetSprite ("Family0" + GameDataController.CharacterIndex.ToString ());
		}
		
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
		
		/// <summary>
		/// Button Next Pressed
		/// </summary>
		private void OnNext ()
		{
				// A value above 3 means Start has just completed sub-level 3; the index is set to
				// 0 before leaving.
				if (GameDataController.CurrentSubLevel > 3)
					{	
					GameDataController.CurrentSubLevel = 0;
					
					if (GameDataController.MaxLevel <= 5)
					{
							GameDataController.FirstLevelPassed = true;
							PlayerPrefs.SetInt ("FirstLevelPassed", 1);
							Application.LoadLevel ("Map");
					}
					else
					{
							GameDataController.FirstGamePassed = true;
							
							PlayerPrefs.SetInt ("FirstGamePassed", 1);
							PlayerPrefs.SetInt ("GamePassedCounter", GameDataController.GamePassedCounter + GameDataController.CharacterIndex);
							PlayerPrefs.SetInt ("MaxLevel", 5);
						
							Application.LoadLevel ("CinematicaEnd");
					}
				}
				else
				{
						Application.LoadLevel ("SubLevel");
				}
		}
	
		/// <summary>
		/// Button Try Again Pressed
		/// </summary>
		private void OnTryAgain ()
		{
				// Undoes Start's increment only when it went past 3, so retrying after the third
				// sub-level replays sub-level 3.
				if (GameDataController.CurrentSubLevel > 3)
						GameDataController.CurrentSubLevel--;
			
				Application.LoadLevel ("SubLevel");
		}
	
		/// <summary>
		/// Button Menu Pressed
		/// </summary>
		private void OnMenu ()
		{
				if (GameDataController.CurrentSubLevel > 3)
						GameDataController.CurrentSubLevel--;
			
				Application.LoadLevel ("Menu");
		}
}
