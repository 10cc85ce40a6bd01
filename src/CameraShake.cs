/*
 * Shakes the object around the position and rotation it had in Start while shake_intensity is
 * positive, lowering the intensity by shake_decay each frame until it reaches zero or below.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	
		private Vector3 originPosition;
		private Quaternion originRotation;
		public float shake_decay;
		public float shake_intensity;

		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				originPosition = transform.position;
				originRotation = transform.rotation;
		}

		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
				if (shake_intensity > 0f) 
				{
						transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
						transform.rotation = new Quaternion (originRotation.x, originRotation.y, 
							originRotation.z + Random.Range (-shake_intensity, shake_intensity) * .2f, 
								originRotation.w);
						// The decay is per frame, so an intensity of 1 with a decay of 0.05 lasts
						// 20 frames.
						shake_intensity -= shake_decay;
				}
		}
}
