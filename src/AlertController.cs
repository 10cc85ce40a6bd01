/*
 * Plays a warning animation pointing down or to one side, keeps its playback rate tied to the
 * level's alert time every frame, and destroys its own object when the clip completes. Left and
 * Right share one clip and differ only by the sign of the x scale.
 */
using UnityEngine;

public enum AlertType
{
		Left, Down, Right
}

public class AlertController : MonoBehaviour 
{
	public AlertType Type;
	protected float m_AlertTime;
	
	/// <summary>
	/// Initialization
	/// </summary>
	void Start () 
	{	
			GetComponent<tk2dSpriteAnimator>().AnimationCompleted += new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(OnAnimationCompleted);
		
			switch (Type)
			{
				case AlertType.Down:
					
					GetComponent<tk2dSpriteAnimator>().Play("AlertDown");
					break;
					
				case AlertType.Left:
					
					GetComponent<tk2dSpriteAnimator>().Play("AlertSide");
					// A negative x scale mirrors the shared side clip for Left; Right sets the
					// unmirrored scale.
					transform.localScale = new Vector3(-1f, 1f, 1f);
					break;
				
				case AlertType.Right:
					
					GetComponent<tk2dSpriteAnimator>().Play("AlertSide");
					transform.localScale = new Vector3(1f, 1f, 1f);
					break;
			}
	}
	
	/// <summary>
	/// Update
	/// </summary>
	void Update () 
	{
			m_AlertTime = GameObject.Find ("Parameters").GetComponent<LevelParamaters>().AlertTime;
			
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
			// The rate makes 48 frames of playback last AlertTime seconds; with an AlertTime of 2,
			// ClipFps is 24.
			animator.ClipFps = 48f / m_AlertTime;
	}
	
	/// <summary>
	/// Animation is complete
	/// </summary>
	/// <param name="animator">Animator.</param>
	/// <param name="clip">Clip.</param>
	private void OnAnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
			DestroyObject (this.gameObject, Time.deltaTime);	
	}
}
