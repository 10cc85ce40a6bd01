using UnityEngine;

/// <summary>
/// Character picker. Indices run from 1 to 5 and map to the sprites "Family01" through "Family05".
/// </summary>
public class CharacterController : MonoBehaviour 
{
		private int m_CharacterIndex;

		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn ? 1 : 0;
			
				m_CharacterIndex = GameDataController.CharacterIndex;
				GameObject.Find ("ButtonCharacter").GetComponentInChildren<tk2dSlicedSprite>().SetSprite ("Family0" + m_CharacterIndex.ToString ());
		}
		
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
		
		/// <summary>
		/// Button Arrow Left Pressed
		/// </summary>
		private void OnArrowLeft ()
		{
				// The index is clamped at 1, and left never wraps around.
				if (m_CharacterIndex > 1)
						m_CharacterIndex--;
			
				GameObject.Find ("ButtonCharacter").GetComponentInChildren<tk2dSlicedSprite>().SetSprite ("Family0" + m_CharacterIndex.ToString ());
		}
	
		/// <summary>
		/// Button Arrow Right Pressed 
		/// </summary>
		private void OnArrowRight ()
		{
				if (m_CharacterIndex < 5)
						m_CharacterIndex++;
			
				GameObject.Find ("ButtonCharacter").GetComponentInChildren<tk2dSlicedSprite>().SetSprite ("Family0" + m_CharacterIndex.ToString ());
		}
		
		/// <summary>
		/// Button Character Pressed 
		/// </summary>
		private void OnCharacter ()
		{
				// The choice is stored only on confirm. Backing out leaves the earlier character
				// in place.
				GameDataController.CharacterIndex = m_CharacterIndex;
				Application.LoadLevel ("Map");	
		}
		
	/// <summary>
	/// Button Back Pressed
	/// </summary>
	private void OnBack ()
	{
			Application.LoadLevel ("Menu");	
	}
}
