using UnityEngine;

/// <summary>
/// Holds no data or behaviour of its own.
/// </summary>
public class Events : MonoBehaviour 
{
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
	
		}
	
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
	
		}
}
