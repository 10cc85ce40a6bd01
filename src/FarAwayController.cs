/*
 * Moves its object down at the level speed divided by LevelScrollSize, and stops once the total
 * distance reaches half of ParalaxSize.
 */
using UnityEngine;

public class FarAwayController : MonoBehaviour 
{
		protected int m_LevelScrollSize;
	
		protected float m_ParalaxSize;
	
		protected float m_Speed;
	
		protected float m_Distance;
	
		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				m_LevelScrollSize = GameObject.Find ("Parameters").GetComponent<LevelParamaters>().LevelScrollSize;
				m_ParalaxSize = GameObject.Find ("Parameters").GetComponent<LevelParamaters>().ParalaxSize;
				m_Speed = GameObject.Find ("Parameters").GetComponent<LevelParamaters>().Speed;
		}
	
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
				if (m_Distance < m_ParalaxSize / 2f)
				{
						// Example: a Speed of 10 with a LevelScrollSize of 5 moves the object 2
						// units per second.
						float speed = m_Speed * Time.deltaTime / m_LevelScrollSize;
						m_Distance += speed;
						transform.Translate (Vector3.down * speed);
				}
		}
}
