/*
 * Sets the trophy sprites on the achievements screen from the shared progress flags and banana
 * total when the scene starts, and returns to the menu on the back button. Each of the six
 * trophies is checked on its own, so any mix of them can show at once.
 */
using UnityEngine;

public class AchieveController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
				
				if (GameDataController.FirstLevelPassed)
						GameObject.Find ("Trophy1").GetComponent<tk2dSprite> ().SetSprite ("BronzeTrophy");
				
				// Banana trophies rise tenfold per tier, 1000 for bronze, 10000 for silver and
				// 100000 for gold, so a total of 15000 lights the first two.
				if (GameDataController.BananaCount >= 1000)
						GameObject.Find ("Trophy2").GetComponent<tk2dSprite> ().SetSprite ("BronzeTrophy");
				
				if (GameDataController.FirstGamePassed)
						GameObject.Find ("Trophy3").GetComponent<tk2dSprite> ().SetSprite ("SilverTrophy");
				
				if (GameDataController.BananaCount >= 10000)
						GameObject.Find ("Trophy4").GetComponent<tk2dSprite> ().SetSprite ("SilverTrophy");
				
				if (GameDataController.GamePassedCounter >= 15)
						GameObject.Find ("Trophy5").GetComponent<tk2dSprite> ().SetSprite ("GoldTrophy");
				
				if (GameDataController.BananaCount >= 100000)
						GameObject.Find ("Trophy6").GetComponent<tk2dSprite> ().SetSprite ("GoldTrophy");
		}
		
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
		
		/// <summary>
		/// Menu Screen
		/// </summary>
		private void OnBackClick ()
		{
				Application.LoadLevel ("Menu");	
		}
}
