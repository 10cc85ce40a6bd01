/*
 * Shows the splash for 2 s and then loads Menu. Meanwhile, Start copies saved progress from
 * PlayerPrefs into GameDataController's static fields when the IsSaved key exists.
 */
using System.Collections;
using UnityEngine;

public class SplashController : MonoBehaviour {
  
  public SplashController() {
  }
  
  // base
  //

  private void Start() {
    StartCoroutine(SplashCoroutine());
    if( PlayerPrefs.HasKey("IsSaved") ) {
      GameDataController.CurrentSubLevel = PlayerPrefs.GetInt("CurrentSubLevel");
      // MaxLevel defaults to 1. The two passed flags depend only on whether their keys exist; the
      // stored values are ignored.
      GameDataController.MaxLevel = PlayerPrefs.HasKey("MaxLevel") ? PlayerPrefs.GetInt("MaxLevel") : 1;
      GameDataController.FirstLevelPassed =  PlayerPrefs.HasKey("FirstLevelPassed");
      GameDataController.FirstGamePassed =  PlayerPrefs.HasKey("FirstGamePassed");
      GameDataController.GamePassedCounter = PlayerPrefs.HasKey("GamePassedCounter") ? PlayerPrefs.GetInt("GamePassedCounter") : 0;
      GameDataController.BananaCount =  PlayerPrefs.GetInt("BananaCount");
      GameDataController.TotalScore =  PlayerPrefs.GetInt("TotalScore");
    }
  }
  
  private void Update () {
  }
  
  private IEnumerator SplashCoroutine() {
    yield return new WaitForSeconds(2.0f);
    Application.LoadLevel("Menu");
  }
}
