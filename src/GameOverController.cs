using UnityEngine;

public class GameOverController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				// This screen mutes by disabling the listener rather than by setting volume.
				GameObject.Find ("tk2dCamera").GetComponent<AudioListener> ().enabled = GameDataController.IsSoundOn;
			
				// Death animations are named "Death1" to "Death5", matching CharacterIndex.
				GameObject.Find ("IconDeath").GetComponent<tk2dSpriteAnimator>().Play ("Death" + GameDataController.CharacterIndex.ToString ());
		}
		
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
		
		/// <summary>
		/// Button Try Again Pressed
		/// </summary>
		private void OnTryAgain ()
		{
				Application.LoadLevel ("SubLevel");
		}
	
		/// <summary>
		/// Button Menu Pressed
		/// </summary>
		private void OnMenu ()
		{
				Application.LoadLevel ("Menu");
		}
}
