using UnityEngine;

/// <summary>
/// Tells listeners which power-up type was picked up.
/// </summary>
public class PowerUpEventArgs : System.EventArgs 
{
		public PowerUpType Type;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PowerUpEventArgs"/> class.
		/// </summary>
		/// <param name="type">Power up type.</param>
		public PowerUpEventArgs (PowerUpType type)
		{
				Type = type;
		}
}
