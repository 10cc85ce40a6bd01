/*
 * Runs the in-level HUD. Each frame it refreshes the timer, the life icons and the banana and
 * score text from the Player object, and turns horizontal touch swipes into OnGoLeft and OnGoRight
 * calls. On-screen buttons raise the same move and jump calls. The pause button shifts the pause
 * menu along z and stops time, and the sound button toggles the shared sound flag.
 */
using UnityEngine;

public class HudLevelController : MonoBehaviour 
{
		public System.EventHandler OnGoLeft;
	
		public System.EventHandler OnGoRight;
	
		public System.EventHandler OnDoJump;
	
		public System.EventHandler OnPause;
	
		protected float m_CurrentTime;
	
		protected int m_LevelTime;
	
		/// <summary>
		/// True while a new swipe may fire. It is cleared once a direction is sent and set again
		/// when the touch ends, so one swipe gives one move.
		/// </summary>
		protected bool m_EndSwaping = true;

		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				GameObject.Find ("ButtonSound").GetComponentInChildren<tk2dTextMesh>().text =
						GameDataController.IsSoundOn ? "SOUND ON" : "SOUND OFF";
				
				GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
		}
		
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
				SetTime ();
				
				SetLifes ();
				
				SetPoints ();
				
				if (Input.touchCount > 0) 
				{
						// Only the first touch is read; a horizontal movement of more than one
						// pixel in a frame, either way, counts as a swipe.
						if (Input.GetTouch (0).phase == TouchPhase.Moved && m_EndSwaping)
						{
								Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
							
								if (deltaPos.x > 1f)
								{
										OnGoRight (this, null);
									
										m_EndSwaping = false;
								}
							
								else if (deltaPos.x < -1f)
								{
										OnGoLeft (this, null);
									
										m_EndSwaping = false;
								}
						}	
					
						if (Input.GetTouch (0).phase == TouchPhase.Ended)
						{
								m_EndSwaping = true;
						}
				}
		}
		
		private void SetTime ()
		{
				// When the summed frame time passes one second, one second is counted and the sum
				// restarts at zero.
				m_CurrentTime += Time.deltaTime;
				
				if (m_CurrentTime > 1f)
				{
						m_LevelTime++;
						m_CurrentTime = 0;
				}
			
				// Shown as zero-padded mm:ss, so 125 seconds reads 02:05; minutes above 99 print
				// in full.
				GameObject.Find ("HudTime").GetComponent<tk2dTextMesh> ().text = 
						(m_LevelTime / 60 < 10 ? "0" + (m_LevelTime / 60).ToString () : (m_LevelTime / 60).ToString ())
							+ ":" + (m_LevelTime % 60 < 10 ? "0" + (m_LevelTime % 60).ToString () : (m_LevelTime % 60).ToString ());	
		
				// The same text is stored for LevelCompleteController to show.
				GameDataController.LevelTime = (m_LevelTime / 60 < 10 ? "0" + (m_LevelTime / 60).ToString () : (m_LevelTime / 60).ToString ())
						+ ":" + (m_LevelTime % 60 < 10 ? "0" + (m_LevelTime % 60).ToString () : (m_LevelTime % 60).ToString ());	
		}
	
		private void SetLifes () 
		{
		
			// More than 3 lives still lights only three icons, and zero or fewer shows all three
			// as inactive.
			int lifes = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController>().Lifes;
		
			for (int i = 1; i <= 3; i++)
			{
				GameObject go = GameObject.Find ("HudLife" + i.ToString ());
			
				if (i <= lifes)
					go.GetComponent<tk2dSpriteAnimator>().Play ("Active");
				else
					go.GetComponent<tk2dSpriteAnimator>().Play ("Inactive");
			}
		}
	
		private void SetPoints ()
		{
			// Points are the bananas and score is points × 10, as LevelComplete shows them. For
			// example, 7 bananas give 7 points and a score of 70.
			int points = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController>().Bananas;
			int score = points * 10;
			GameObject.Find ("HudPoints").GetComponent<tk2dTextMesh> ().text = points.ToString ();
			GameObject.Find ("HudScore").GetComponent<tk2dTextMesh> ().text = score.ToString ();
		}
	
	/// <summary>
	/// Coco Left Button Click 
	/// </summary>
	private void CocoLeftClick ()
	{
			OnGoLeft (this, null);
	}
	
	/// <summary>
	/// Coco Right Button Click
	/// </summary>
	private void CocoRightClick ()
	{
			OnGoRight (this, null);
	}
	
	/// <summary>
	/// Coco Jump Button Click
	/// </summary>
	private void  CocoJumpClick ()
		{
				OnDoJump (this, null);
		}
	
		/// <summary>
		/// Coco Pause Button Click
		/// </summary>
		private void CocoPauseClick ()
		{
				// OnContinue undoes this same 10-unit shift along z, so the two must stay paired
				// to put the menu back where it was.
				GameObject.Find ("MenuPause").transform.position -= Vector3.forward *10;
			
				GameObject.Find ("CocoPause").GetComponent<tk2dUIItem>().enabled = false;
				// A time scale of 0 halts deltaTime-driven motion, including the timer in SetTime.
				// Every way out of the pause menu sets it back to 1 before continuing or loading a
				// scene.
				Time.timeScale = 0f;
		}

		/// <summary>
		/// Button Continue Pressed
		/// </summary>
		private void OnContinue ()
		{
				Time.timeScale = 1f;
				GameObject.Find ("MenuPause").transform.position += Vector3.forward *10;
				GameObject.Find ("CocoPause").GetComponent<tk2dUIItem>().enabled = true;
		}
	
		/// <summary>
		/// Button Try Again Pressed
		/// </summary>
		private void OnTryAgain ()
		{
				Time.timeScale = 1f;
				Application.LoadLevel ("SubLevel");
		}
	
		/// <summary>
		/// Button Menu Pressed
		/// </summary>
		private void OnMenu ()
		{
				Time.timeScale = 1f;
				Application.LoadLevel ("Menu");
		}
	
		/// <summary>
		/// Button Sound Off Pressed
		/// </summary>
		private void OnSoundOff ()
		{
				// The toggle goes into the shared flag, so later scenes apply the choice in their
				// own Start.
				GameDataController.IsSoundOn = !GameDataController.IsSoundOn;
				GameObject.Find ("ButtonSound").GetComponentInChildren<tk2dTextMesh>().text = 
						GameDataController.IsSoundOn ? "SOUND ON" : "SOUND OFF";
				GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
		}
}
