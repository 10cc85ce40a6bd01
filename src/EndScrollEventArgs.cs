using UnityEngine;

/// <summary>
/// Carries the position where a scroll tile ended, so the next tile can be placed relative to it.
/// </summary>
public class EndScrollEventArgs : System.EventArgs 
{
		public Vector3 Position;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EndScrollEventArgs"/> class.
		/// </summary>
		/// <param name="pos">Position.</param>
		public EndScrollEventArgs (Vector3 pos)
		{
				Position = pos;
		}
}
