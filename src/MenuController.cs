/*
 * Handles the main menu. It keeps the sound button label and the camera's volume in step with
 * IsSoundOn. It switches scenes for each button, shows or hides the erase-confirmation panel by
 * moving it along z, and wipes saved progress on confirmation.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("ButtonSound").GetComponentInChildren<tk2dTextMesh>().text = GameDataController.IsSoundOn? "SOUND ON" : "SOUND OFF";
		GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn? 1: 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPlayClick() {
		Application.LoadLevel("Cinematica");
	}
	
	void OnSoundClick() {
		// Sound is toggled in memory, and the label and volume are refreshed the same way as in
		// Start.
		GameDataController.IsSoundOn = !GameDataController.IsSoundOn;
		GameObject.Find("ButtonSound").GetComponentInChildren<tk2dTextMesh>().text = GameDataController.IsSoundOn? "SOUND ON" : "SOUND OFF";
		GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = GameDataController.IsSoundOn? 1: 0;
	}
	
	void OnAchieveClick() {
		Application.LoadLevel("Achieve");
	}
	
	void OnHelpClick() {
		Application.LoadLevel("Help");
	}
	
	void OnInfoClick() {
		Application.LoadLevel("Info");
	}
	
	
	void OnEraseClick() {
		// The panel is shown by bringing it to z = -2, and OnEraseYes and OnEraseNo hide it again
		// at z = 10.
		GameObject.Find("MenuErase").transform.position = new Vector3(14,21,-2);
	}
	
	void OnEraseYes() {
		// DeleteAll clears only the stored prefs. The in-memory values below are reset too, so the
		// running session matches, and Save then writes the change to storage.
		PlayerPrefs.DeleteAll();		
		
		GameDataController.BananaCount = 0;
		GameDataController.CurrentLevel = 1;
		GameDataController.MaxLevel = 1;
		
		GameDataController.FirstGamePassed = false;
		GameDataController.FirstLevelPassed = false;
		
		GameDataController.GamePassedCounter = 0;
		GameDataController.TotalScore = 0;
		
		PlayerPrefs.Save();
		GameObject.Find("MenuErase").transform.position = new Vector3(14,21,10);
	}
	
	void OnEraseNo() {
		GameObject.Find("MenuErase").transform.position = new Vector3(14,21,10);
	}
	
	void OnClose() {
		Application.Quit();
	}
}
