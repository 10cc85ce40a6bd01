/*
 * Sets up the sub-level intro screen from GameDataController. It applies the sound setting, picks
 * the icon, extends the title, plays the level's clip, and then loads the scene named Level plus
 * CurrentLevel after 2 s.
 */
using System.Collections;

using UnityEngine;

public class SubLevelControl : MonoBehaviour {
  public AudioClip[] Sounds;

  public SubLevelControl() {
  }
  
  // base
  //
  
  private void Start() {
    GameObject.Find("tk2dCamera").GetComponent<AudioListener>().audio.volume = ((GameDataController.IsSoundOn) ? 1 : 0);

    // Level 1 uses LevelIcon101, and level 2 uses LevelIcon202.
    if( GameDataController.CurrentLevel > 1  )
      GameObject.Find("IconLevel").GetComponent<tk2dSprite>().SetSprite("LevelIcon" + GameDataController.CurrentLevel.ToString() + "02");
    else
      GameObject.Find("IconLevel").GetComponent<tk2dSprite>().SetSprite("LevelIcon" + GameDataController.CurrentLevel.ToString() + "01");

    tk2dTextMesh title = GameObject.Find("Title").GetComponent<tk2dTextMesh>();
    string text = title.text;
    // With level 2 and sub-level 3, the existing title gains the suffix " 2-3".
    title.text = text + " " + GameDataController.CurrentLevel.ToString() + "-" + GameDataController.CurrentSubLevel.ToString();

    // Sounds needs one clip per level; level 1 plays Sounds[0].
    GetComponent<AudioSource>().PlayOneShot( Sounds[GameDataController.CurrentLevel - 1] );

    StartCoroutine(OnGo());
  }
  
  private void Update () {
  }

  // Coroutines
  //
  
  private IEnumerator OnGo() {
    yield return new WaitForSeconds(2.0f);

    Application.LoadLevel("Level" + GameDataController.CurrentLevel.ToString());
  }
}
