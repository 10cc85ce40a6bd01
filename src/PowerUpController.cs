/*
 * Runs one power-up at a time. OnPowerUp spawns an effect object for a new type, and Update keeps
 * it at an offset from the player while applying the type's effect each frame until the duration
 * from LevelParamaters runs out. Rocket and SlowMotion overwrite the shared LevelParamaters.Speed
 * that the scroll layers read, Magnet pulls every Bonus-tagged object toward the player, and
 * Shield does nothing per frame because its protection is checked in PlayerController. EndPowerUp
 * restores the speed captured in Start, destroys the effect and sets both this controller and the
 * player back to None.
 */
using System;

using UnityEngine;

/// <summary>
/// Which power-up the hero holds; None while no effect runs.
/// </summary>
public enum PowerUpType {
  None, Rocket, SlowMotion, Shield, Magnet
}

public class PowerUpController : MonoBehaviour {

  public GameObject RocketPrefab;
  public GameObject MagnetPrefab;
  public GameObject SlowMotionPrefab;
  public GameObject ShieldPrefab;

  protected GameObject     m_PowerUp;
  protected Vector3        m_Offset;
  protected float          m_PowerUpTime;
  protected float          m_CurrentTime;
  /// <summary>
  /// Captured in Start and written back by EndPowerUp, so Start must run before the first power-up
  /// changes the speed.
  /// </summary>
  protected int            m_InitialSpeed;
  
  protected PowerUpType    m_CurrentType;

  // base
  //
  
  private void Start() {
    m_CurrentType = PowerUpType.None;
    m_InitialSpeed = GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed;
    m_PowerUpTime = GameObject.Find("Parameters").GetComponent<LevelParamaters>().PowerUpDuration;		
  }
  
  /// <summary>
  /// With no effect object, every frame calls EndPowerUp. The speed and the player's PowerUp are
  /// therefore reset each frame until a power-up starts.
  /// </summary>
  private void Update () {
    if ( m_PowerUp != null ) {
      // The timer runs only while an effect exists and is reset by EndPowerUp. With a duration of
      // 5, the effect lasts while elapsed time stays below 5 s.
      m_CurrentTime += Time.deltaTime;
      m_PowerUp.GetComponent<tk2dSpriteAnimator>().Play("Ready");

      if ( m_CurrentTime < m_PowerUpTime ) {
        m_PowerUp.transform.position = GameObject.FindWithTag("Player").transform.position + m_Offset;

        switch( m_CurrentType ) {
        case PowerUpType.Rocket:
          // These speeds are absolute values, 50 and 15, not multiples of the level speed.
          GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed = 50;
          break;
        case PowerUpType.SlowMotion:
          GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed = 15;
          break;
        case PowerUpType.Magnet: {
          GameObject[] bonus = GameObject.FindGameObjectsWithTag("Bonus");
          foreach( GameObject item in bonus ) {
            Vector3 dist = GameObject.FindWithTag("Player").transform.position - item.transform.position;
            // Each Bonus object must have a Rigidbody. It is pushed with force 80 along the unit
            // direction toward the player.
            item.GetComponent<Rigidbody>().AddForceAtPosition(dist.normalized * 80, GameObject.FindWithTag("Player").transform.position, ForceMode.Force);
          }
          break;
        }
        case PowerUpType.Shield:
          break;
        }
      }
      else
        EndPowerUp();
    }
    else
      EndPowerUp();
  }

  // GameEvents
  // 

  public void OnPowerUp(object sender, EventArgs args) {
    PowerUpEventArgs powerUpArgs = args as PowerUpEventArgs;
    GameObject player = GameObject.FindWithTag("Player");

    // Picking up the same type again neither refreshes the timer nor spawns a second effect.
    // A different type first ends the running one: its effect, its timer and its speed.
    if( powerUpArgs.Type != m_CurrentType ) {
      
      // A change of type ends the previous effect first, which restores the speed before the new
      // type applies its own.
      EndPowerUp();
      player.GetComponent<PlayerController>().PowerUp = powerUpArgs.Type;
      m_CurrentType = powerUpArgs.Type;

      switch( m_CurrentType ) {
      case PowerUpType.Rocket:
        m_PowerUp = Instantiate(RocketPrefab, player.transform.position, Quaternion.identity) as GameObject;
        // Offsets are relative to the player: 1 unit toward negative z, plus 2 down for Rocket and
        // SlowMotion or 1 up for Shield.
        m_Offset = Vector3.back + Vector3.down * 2;
        break;
      case PowerUpType.SlowMotion:
        m_PowerUp = Instantiate(SlowMotionPrefab, player.transform.position, Quaternion.identity) as GameObject;
        m_Offset = Vector3.back + Vector3.down * 2;
        break;
      case PowerUpType.Magnet:
        m_PowerUp = Instantiate(MagnetPrefab, player.transform.position, Quaternion.identity) as GameObject;
        m_Offset = Vector3.back;
        break;
      case PowerUpType.Shield:
        m_PowerUp = Instantiate(ShieldPrefab, player.transform.position, Quaternion.identity) as GameObject;
        m_Offset = Vector3.back + Vector3.up;
        break;
      }
      // Without a Rigidbody, the effect moves only through Update's position writes.
      Destroy (m_PowerUp.GetComponent<Rigidbody>());
    }
  }

  public void EndPowerUp() {
    if( m_PowerUp != null )
      Destroy(m_PowerUp);
    
    GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed = m_InitialSpeed;
    GameObject.FindWithTag("Player").GetComponent<PlayerController>().PowerUp = PowerUpType.None;
       
    m_CurrentType = PowerUpType.None;
    m_CurrentTime = 0.0f;
  }
}
