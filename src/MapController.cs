/*
 * Drives the level-select map. It sets the audio volume from the sound setting and unlocks the
 * icon of every level up to MaxLevel. It lets a one-finger drag pan the map sideways. Each level
 * handler stores the chosen level with sub-level 1 and loads the SubLevel scene.
 */
using UnityEngine;

public class MapController : MonoBehaviour {
	
	/// <summary>
	/// Horizontal bounds for the map's x position, used by the drag check in Update.
	/// </summary>
	protected float m_MinPos = -8f;
	protected float m_MaxPos = 8f;
	
	protected float m_Speed = 15f;

	// Use this for initialization
	void Start () {
		GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn? 1: 0;
		for(int i=1;i<=GameDataController.MaxLevel;i++) {
			// For example, level 3 gets "LevelIcon302", while level 1 uses the "01" variant set
			// just below.
			string sp = "LevelIcon" + i.ToString() + "02";
			if(i==1) {
				sp = "LevelIcon" + i.ToString() + "01";
			}
			GameObject.Find("Level" + i.ToString()).GetComponent<tk2dUIItem>().enabled = true;
			GameObject.Find("Level" + i.ToString()).GetComponentInChildren<tk2dSlicedSprite>().SetSprite(sp);
			GameObject.Find("PadLock"+i.ToString()).SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				GameObject map = GameObject.Find("Map");
				Vector2 touch = Input.GetTouch(0).deltaPosition;
				// The finger's pixel delta is scaled by m_Speed and then by frame time to give the
				// shift for this frame.
				float mx = touch.x * m_Speed;
				
				// A step that would land at or beyond either bound is dropped entirely, not
				// clamped, so the map stops short of the edge.
				if(map.transform.position.x + (mx * Time.deltaTime) < m_MaxPos) {
					if(map.transform.position.x + (mx * Time.deltaTime) > m_MinPos) {
						map.transform.Translate(new Vector3(mx * Time.deltaTime,0,0));
					}
				}
			}
		}
	}
	
	void OnLevel1() {
		GameDataController.CurrentLevel = 1;
		GameDataController.CurrentSubLevel = 1;
		Application.LoadLevel("SubLevel");
	}
	
	void OnLevel2() {
		GameDataController.CurrentLevel = 2;
		GameDataController.CurrentSubLevel = 1;
		Application.LoadLevel("SubLevel");
	}
	void OnLevel3() {
		GameDataController.CurrentLevel = 3;
		GameDataController.CurrentSubLevel = 1;
		Application.LoadLevel("SubLevel");
	}
	void OnLevel4() {
		GameDataController.CurrentLevel = 4;
		GameDataController.CurrentSubLevel = 1;
		Application.LoadLevel("SubLevel");
	}
	void OnLevel5() {
		GameDataController.CurrentLevel = 5;
		GameDataController.CurrentSubLevel = 1;
		Application.LoadLevel("SubLevel");
	}
	
	void OnBack() {
		Application.LoadLevel("Character");
	}
}
