using UnityEngine;
using System.Collections;

public class MelnelioLogoController : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				// Shows the logo for 2 seconds and then loads the splash scene.
				StartCoroutine (SplashCoroutine ());
		}
	
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
		
		}
		
		/// <summary>
		/// Splash Coroutine
		/// </summary>
		/// <returns>The coroutine.</returns>
		private IEnumerator SplashCoroutine ()
		{
				yield return new WaitForSeconds (2f);
			
				Application.LoadLevel ("Splash");
		}
}
