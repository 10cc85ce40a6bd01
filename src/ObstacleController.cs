/*
 * Moves a spawned obstacle down at the level speed, reading that speed again every frame. It skins
 * the obstacle for the current level, spins spiders and destroys the obstacle once it falls below
 * y = -32.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour {
	
	protected float m_Speed;
	
	// Use this for initialization
	void Start () {
		m_Speed = GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed;
		// Strips the suffix that Instantiate adds, so that "Branch" in level 3 uses sprite
		// "Branch03".
		string tagName = gameObject.name.Replace("(Clone)", string.Empty);
		if(tagName != "Spider") {
			GetComponent<tk2dSprite>().SetSprite(tagName + "0" + GameDataController.CurrentLevel.ToString());
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Reading the speed again each frame means a speed change made by LevelController after
		// damage takes effect at once.
		m_Speed = GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed;
		transform.Translate(Vector3.down*m_Speed*Time.deltaTime, Space.World);
		if(gameObject.name.StartsWith("Spider")) {
			transform.Rotate(Vector3.back,30*Time.deltaTime);
		}
		
		if(transform.position.y < -32f) {
			DestroyObject(gameObject);
		}
	}
}
