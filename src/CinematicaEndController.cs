using UnityEngine;

public class CinematicaEndController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
			
				// End story chain: left1, right1, left2, left3, right2, bottom, 2 s each.
				iTween.MoveTo (GameObject.Find ("HistoryLeft1"), iTween.Hash ("position", new Vector3 (-8.36f, 17.4f, -1f), "time", 2, "oncomplete", "OnLeft1End", "oncompletetarget", gameObject));
			
		}
		
		/// <summary>
		/// On Box Left 1  Scroll End
		/// </summary>
		private void OnLeft1End ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryRight1"), iTween.Hash ("position", new Vector3 (8.27f, 17.4f, -1f), "time", 2, "oncomplete", "OnRight1End", "oncompletetarget", gameObject));
		}
	
		/// <summary>
		/// On Box Right 1 Scroll End
		/// </summary>
		private void OnRight1End ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryLeft2"), iTween.Hash ("position", new Vector3 (-8.36f, 5f, -1f), "time", 2, "oncomplete", "OnLeft2End", "oncompletetarget", gameObject));
		}
		
		/// <summary>
		/// On Box Left 2 Scroll End
		/// </summary>
		private void OnLeft2End ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryLeft3"), iTween.Hash ("position", new Vector3 (-8.36f, -4f, -1f), "time", 2, "oncomplete", "OnLeft3End", "oncompletetarget", gameObject));
		}
	
		/// <summary>
		/// On Box Left 3 Scroll End
		/// </summary>
		private void OnLeft3End ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryRight2"), iTween.Hash ("position", new Vector3 (8.27f, 0f, -1f), "time", 2, "oncomplete", "OnRight2End", "oncompletetarget", gameObject));
		}
	
		/// <summary>
		/// On Box Right 2 Scroll End
		/// </summary>
		private void OnRight2End ()
		{
				// The last tween has no oncomplete, so the scene stays here until Skip is pressed.
				iTween.MoveTo (GameObject.Find ("HistoryBottom"), iTween.Hash ("position", new Vector3 (0f, -14f, -1f), "time", 2));
		}
		
		/// <summary>
		/// Button Skip Pressed
		/// </summary>
		private void OnSkipClick ()
		{
				Application.LoadLevel ("Logo");	
		}

		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
}
