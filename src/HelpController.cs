using UnityEngine;

public class HelpController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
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
