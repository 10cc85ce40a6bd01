/*
 * Sets up a play level and relays gameplay events between scene objects. Start clears the
 * per-level tallies, records the starting speed, sizes the scroll and spawns the chosen character.
 * It then subscribes to events from the player and the background controller. Damage events pause
 * and resume scrolling, obstacles and the far layer. The secure-zone event switches the object
 * generator off, and the end-level event hands over to the player.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	
	public GameObject[] CharacterPrefabs;
	
	protected int m_InitialSpeed;
	
	// Use this for initialization
	void Start () {
		// The level tallies are static, so without this reset they would carry over from the
		// previous run.
		GameDataController.LevelBananas = 0;
		GameDataController.LevelScore = 0;
		GameDataController.LevelTime = string.Empty;
		
		// Saved so that OnDamageBegin can drop any boosted speed back to this starting value.
		m_InitialSpeed = GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed;
		// Scroll size grows with the sub-level, for example sub-level 2 gives 8 + 16 = 24.
		GameObject.Find("Parameters").GetComponent<LevelParamaters>().LevelScrollSize = 8 + 8 * GameDataController.CurrentSubLevel;
		// CharacterIndex is 1-based here, so index 1 selects the first prefab.
		Instantiate(CharacterPrefabs[GameDataController.CharacterIndex - 1],new Vector3(0,-13,0),Quaternion.identity);
		
		// These lookups run after the Instantiate above, so a spawned character tagged Player is
		// the one found.
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().OnPowerUp += new System.EventHandler(this.OnPowerUp);
		
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().OnDamageBegin += new System.EventHandler(OnDamageBegin);
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().OnDamageEnd += new System.EventHandler(OnDamageEnd);
		GameObject.Find("BackgroundControl").GetComponent<BackgroundController>().OnSecureZone += new System.EventHandler(OnSecureZone);
		GameObject.Find("BackgroundControl").GetComponent<BackgroundController>().OnEndLevel += new System.EventHandler(OnEndLevel);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shakes the camera, resets speed to its starting value, ends any running power-up and
	/// disables the scrolling scripts. OnDamageEnd turns the scrolling back on, but leaves the
	/// speed and shake as they are.
	/// </summary>
	void OnDamageBegin(object sender, System.EventArgs args) {
		GameObject.Find("tk2dCamera").GetComponent<CameraShake>().shake_intensity = 0.3f;
		GameObject.Find("tk2dCamera").GetComponent<CameraShake>().shake_decay = 0.02f;
		GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed = m_InitialSpeed;
		GameObject.Find("BackgroundControl").GetComponent<BackgroundController>().enabled = false;
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Background")) {
			if(go != null) {
				go.GetComponent<ScrollController>().enabled = false;
			}
		}
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Obstacle")) {
				go.GetComponent<ObstacleController>().enabled = false;
		}
		GameObject.FindWithTag("FarAway").GetComponent<FarAwayController>().enabled = false;
		GameObject.Find("PowerUpControl").GetComponent<PowerUpController>().EndPowerUp();
	}
	
	void OnDamageEnd(object sender, System.EventArgs args) {
		GameObject.Find("BackgroundControl").GetComponent<BackgroundController>().enabled = true;
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Background")) {
			if(go != null) {
				go.GetComponent<ScrollController>().enabled = true;
			}
		}
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Obstacle")) {
				go.GetComponent<ObstacleController>().enabled = true;
		}
		GameObject.FindWithTag("FarAway").GetComponent<FarAwayController>().enabled = true;
	}
	
	
	void OnEndLevel(object sender, System.EventArgs args) {
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().EndLevel();
	}
	
	void OnSecureZone(object sender, System.EventArgs args) {
		// With IsActive false, the generator's Update destroys all spawned objects every frame,
		// and its spawn loops end after their current wait.
		GameObject.Find("ObjectGenerator").GetComponent<ObjectGeneratorController>().IsActive = false;
	}
	
	void OnPowerUp(object sender, System.EventArgs args) {
		// Passes on the original sender, so the power-up controller sees the player as the source.
		GameObject.Find("PowerUpControl").GetComponent<PowerUpController>().OnPowerUp(sender,args);
	}
}
