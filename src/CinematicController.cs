using UnityEngine;

public class CinematicController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
			GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
			
			// Story panels slide in one at a time over 2 s each. Every tween's oncomplete starts
			// the next, in the order top, left, circle, right, bottom, and then the game goes to
			// character selection.
			iTween.MoveTo (GameObject.Find ("HistoryTop"), iTween.Hash ("position", new Vector3 (0f, 17.36f, -1f), "time", 2, "oncomplete", "OnTopEnd", "oncompletetarget", gameObject));
		}
		
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
		
		/// <summary>
		/// On Top Box Scroll End
		/// </summary>
		private void OnTopEnd ()
		{
				// The oncomplete method names must match these method names exactly, because
				// iTween calls them by name on this object.
				iTween.MoveTo (GameObject.Find ("HistoryLeft"), iTween.Hash ("position", new Vector3 (-10.24f, 2.4f, -1f), "time", 2, "oncomplete", "OnLeftEnd", "oncompletetarget", gameObject));
		}
		
		/// <summary>
		/// On Left Box Scroll End
		/// </summary>
		private void OnLeftEnd ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryCircle"), iTween.Hash ("position", new Vector3 (-3.6f, 8.4f, -2f), "time", 2, "oncomplete", "OnCircleEnd", "oncompletetarget", gameObject));
		}
		
		/// <summary>
		/// On Circle Box Scroll End
		/// </summary>
		private void OnCircleEnd ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryRight"), iTween.Hash ("position", new Vector3 (6.4f, 2.4f, -1f), "time", 2, "oncomplete", "OnRightEnd", "oncompletetarget", gameObject));
		}
		
		/// <summary>
		/// On Right Box Scroll End
		/// </summary>
		private void OnRightEnd ()
		{
				iTween.MoveTo (GameObject.Find ("HistoryBottom"), iTween.Hash ("position", new Vector3 (0f, -14.5f, -1f), "time", 2, "oncomplete", "OnBottomEnd", "oncompletetarget", gameObject));
		}
		
		/// <summary>
		/// On Bottom Box Scroll End
		/// </summary>
		private void OnBottomEnd ()
		{
				Application.LoadLevel ("Character");
		}
		
	/// <summary>
	/// Button Skip Pressed
	/// </summary>
	private void OnSkipClick ()
	{
			Application.LoadLevel ("Character");	
	}
}
