/*
 * Destroys objects that leave the play area and settles contacts between tagged objects by
 * destroying one side according to both tags. OnCollisionEnter and OnCollisionStay apply the same
 * rules, so a pair still touching after first contact is resolved again while the contact lasts.
 */
using UnityEngine;

public class AutoDestroyController : MonoBehaviour 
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
			// The bounds are a box around the world origin: past 24 units horizontally or 30
			// vertically, in either direction, the object is destroyed.
			if (Mathf.Abs (transform.position.y) > 30f || Mathf.Abs (transform.position.x) > 24f)
					DestroyObject (gameObject);
	}
	
	//If it's collide again
	/// <summary>
	/// Raises the collision stay event.
	/// </summary>
	/// <param name="hit">Hit.</param>
	void OnCollisionStay(Collision hit)
	{
				// A Bonus or PowerUp destroys a DangerObject it touches, a PowerUp destroys a
				// Bonus, and each DangerObject destroys another DangerObject it touches. Any other
				// pair of tags is ignored.
				switch (gameObject.tag)
				{
					case "Bonus":
					
						switch (hit.gameObject.tag)
						{
								case "DangerObject":
									
									Destroy (hit.gameObject);
									break;
								
								case "PowerUp":
									
									Destroy (gameObject);
									break;
						}
						
						break;
						
					case "PowerUp":
						
						switch (hit.gameObject.tag)
						{
								case "DangerObject":
									
									Destroy (hit.gameObject);
									break;
								
								case "Bonus":
									
									Destroy (hit.gameObject);
									break;
						}
						
						break;
						
					case "DangerObject":
						
						switch (hit.gameObject.tag)
						{
								case "DangerObject":
									
								Destroy (hit.gameObject);
								break;
								
								case "Bonus":
									
									Destroy (gameObject);
									break;
								
								case "PowerUp":
									
									Destroy (gameObject);
									break;
						}
						
						break;
				}
	}

	//If it's collide
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="hit">Hit.</param>
	void OnCollisionEnter(Collision hit)
	{
			// Both objects in a contact run this same table, and each side's rule picks the same
			// object to destroy, so the outcome matches whichever callback runs first.
			switch (gameObject.tag)
			{
				case "Bonus":
							
						switch (hit.gameObject.tag)
						{
								case "DangerObject":
										
									Destroy (hit.gameObject);
									break;
										
								case "PowerUp":
										
									Destroy (gameObject);
									break;
						}
							
						break;
							
				case "PowerUp":
							
						switch (hit.gameObject.tag)
						{
								case "DangerObject":
										
									Destroy (hit.gameObject);
									break;
										
								case "Bonus":
										
									Destroy (hit.gameObject);
									break;
						}
							
						break;
							
				case "DangerObject":
							
						switch (hit.gameObject.tag)
						{
								case "DangerObject":
										
										Destroy (hit.gameObject);
										break;
										
								case "Bonus":
										
									Destroy (gameObject);
									break;
										
								case "PowerUp":
										
									Destroy (gameObject);
									break;
						}
							
						break;
			}
	}
}
