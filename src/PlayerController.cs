/*
 * Drives the player character across three lanes. HUD events and a tap on the sprite change lane
 * or jump, collisions are sorted by tag into damage, trap, bonus and power-up handling, and
 * coroutines time the recovery or the change of scene. m_State gates input: lane changes and jumps
 * are accepted only while it is Walk, and the damage, trap and win paths keep it elsewhere until
 * their coroutines end. Lane moves are absolute targets computed from m_InitialPosition, so Start
 * must run before any input. OnDamageBegin, OnDamageEnd and OnPowerUp are invoked without a null
 * check, so a listener must be attached to each before the matching collision happens.
 */
using System;
using System.Collections;

using UnityEngine;

/// <summary>
/// What the hero is doing; a new hero walks.
/// </summary>
public enum EPlayerState {
  /// <summary>
  /// Only Walk accepts input. JumpV lasts the one-second jump, Damage lasts the recovery, and
  /// Death, Trapped and Win end in a scene load.
  /// </summary>
  Walk, JumpV, Damage, Death, Trapped, Win
}

public class PlayerController : MonoBehaviour {
  /// <summary>
  /// Damage subtracts one. A Life bonus adds one only while the count is below 3, so 3 is the cap,
  /// and reaching 0 sends the damage coroutine into Death.
  /// </summary>
  public int               Lifes      = 3;
  /// <summary>
  /// Written by pickups here and by PowerUpController, and cleared on damage. Shield or Rocket
  /// turns a DangerObject hit into a push, and only Rocket also ignores Obstacle hits.
  /// </summary>
  public PowerUpType       PowerUp;

  public EventHandler      OnDamageBegin;
  public EventHandler      OnDamageEnd;
  public EventHandler      OnPowerUp;

  /// <summary>
  /// Each Banana adds 1 and each Bunch adds 10. The total becomes the level score on a win.
  /// </summary>
  public int               Bananas;
  public GameObject        BananaPrefab;

  /// <summary>
  /// Indexed by role, so at least four clips are required: 0 for a jump or lane change, 1 for
  /// damage, 2 for death or trap, and 3 for a win.
  /// </summary>
  public AudioClip[]       Sounds;

  // Private vars
  //

  protected EPlayerState   m_State;
  /// <summary>
  /// The lane index stays within -1..1, with 0 as the centre lane.
  /// </summary>
  protected int            m_Zone   = 0;

  /// <summary>
  /// Lane targets are offsets from this point rather than from the current position; m_Zone -1
  /// targets 10 units left of it.
  /// </summary>
  protected Vector3        m_InitialPosition;
  /// <summary>
  /// The original tint, restored after the half-transparent recovery period.
  /// </summary>
  protected Color          m_Color;

  // base 
  //
  private void Start() {
    m_InitialPosition = transform.position;
    m_Color = GetComponent<tk2dSprite>().color;

    // The scene must contain an object named HudLevelControl that carries a HudLevelController.
    HudLevelController hudLevel = GameObject.Find ("HudLevelControl").GetComponent<HudLevelController>();
    hudLevel.OnGoLeft   += OnGoLeft;
    hudLevel.OnGoRight  += OnGoRight;
    hudLevel.OnDoJump   += OnDoJump;
    
    GetComponent<tk2dSpriteAnimator>().Play("Walk");
    GetComponent<tk2dSpriteAnimator>().AnimationCompleted += OnAnimationComplete;

    GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
    // A tap on the player sprite takes the same path as the HUD jump.
    GetComponent<tk2dUIItem>().OnClick += this.DoJump;
  }
  
  private void Update () {
    // The vertical jump moves the sprite 2 units toward negative z and back, and this clamp keeps
    // z from rising above 0.
    if( transform.position.z > 0 )
      transform.position = new Vector3(transform.position.x, transform.position.y, 0);
  }
  
  // GameEvents
  //

  private void OnGoLeft(object sender, EventArgs args) {
    if( m_State == EPlayerState.Walk  ) {
      // Lane -1 ignores left input. From lane 0, for example, m_Zone becomes -1 and the tween
      // targets m_InitialPosition + (-10, 0, 0).
      if( m_Zone > -1 ) {
        --m_Zone;

        GetComponent<tk2dSpriteAnimator>().Play("JumpH");
        GetComponent<AudioSource>().PlayOneShot( Sounds[0] );
        // m_State stays Walk during the 0.5 s tween, so more lane input is accepted while it
        // plays.
        iTween.MoveTo(gameObject, iTween.Hash("position", m_InitialPosition + Vector3.right * 10 * m_Zone, "time", 0.5f));          
      }
    }
  }

  private void OnGoRight(object sender, EventArgs args) {
    if( m_State == EPlayerState.Walk ) 
      if( m_Zone < 1 ) {
        ++m_Zone;
      
        GetComponent<tk2dSpriteAnimator>().Play("JumpH");
        GetComponent<AudioSource>().PlayOneShot( Sounds[0] );
        iTween.MoveTo(gameObject, iTween.Hash("position", m_InitialPosition + Vector3.right * 10 * m_Zone, "time", 0.5f));
      }
  }

  private void OnDoJump(object sender, EventArgs args) {
    if( m_State == EPlayerState.Walk ) {
      GetComponent<tk2dSpriteAnimator>().Play("JumpV");
      GetComponent<AudioSource>().PlayOneShot( Sounds[0] );
      // While the state is JumpV, lane and jump input are ignored. The coroutine undoes this z
      // offset one second later.
      gameObject.transform.position = gameObject.transform.position - Vector3.forward * 2;
      m_State = EPlayerState.JumpV;
      StartCoroutine(OnVerticalJumpCoroutine());          
    }
  }

  private void DoJump() {
    // tk2dUIItem.OnClick passes no arguments, so this wrapper forwards the tap to the HUD handler.
    OnDoJump(null, null);
  }
 
  /// <summary>
  /// A finished JumpH clip returns to Walk. A finished Win clip chains into Tarzan and the win
  /// coroutine, and every other clip is left to end.
  /// </summary>
  private void OnAnimationComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
    switch( clip.name ) {
    case "JumpH":
      GetComponent<tk2dSpriteAnimator>().Play("Walk");
      break;
    case "Win":
      GetComponent<tk2dSpriteAnimator>().Play("Tarzan");
      GetComponent<AudioSource>().PlayOneShot( Sounds[3] );
      StartCoroutine(OnWinCoroutine());
      break;
    }
  }

  private void OnCollisionEnter(Collision hit) {
    float distance = 0;
    switch(hit.gameObject.tag) {
    case "DangerObject":
      if( PowerUp == PowerUpType.Shield || PowerUp == PowerUpType.Rocket ) {
        // The push follows the lane. Lane -1 gives force (-1, 1, 0) * 240 = (-240, 240, 0), and
        // the centre lane pushes right like lane 1.
        distance = ((m_Zone != 0) ? m_Zone : 1);
        hit.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(distance, 1, 0) * 240, ForceMode.Force);
      }
      else {
        // The damaging object is destroyed, and the coroutine disables this collider, so one hit
        // costs one life.
        Lifes--;
        OnDamageBegin.Invoke(this, null);
        m_State = EPlayerState.Damage;
        GameObject.DestroyObject(hit.gameObject);
        StartCoroutine(OnDamageCoroutine());
      }
      break;
    case "Obstacle":
      // Only Rocket protects here; with a Shield an obstacle still costs a life.
      if( PowerUp != PowerUpType.Rocket ) {
        Lifes--;
        OnDamageBegin.Invoke(this, null);
        m_State = EPlayerState.Damage;
        GameObject.DestroyObject(hit.gameObject);
        StartCoroutine(OnDamageCoroutine());
      }
      break;
    case "Net":
      // A net leaves Lifes unchanged; the trap coroutine ends the game whatever lives remain.
      OnDamageBegin.Invoke(this, null);
      GameObject.DestroyObject(hit.gameObject);
      StartCoroutine(OnTrappedCoroutine());      
      break;
    case "Bonus":
      if( hit.gameObject.name.StartsWith("Banana"))
      {
        distance = ((m_Zone != 0) ? m_Zone : 1);
        // The banana is flung up and to the right with spin instead of being destroyed, and it
        // adds one to the count.
        hit.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(1, 1, 0) * 160, ForceMode.Impulse);
        hit.gameObject.GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, 1) * 720, ForceMode.Impulse);
        Bananas++;
      }
      if( hit.gameObject.name.StartsWith("Bunch"))
      {
        GameObject.DestroyObject(hit.gameObject);
        StartCoroutine(OnBunchCoroutine());
        // The 10 bananas are counted at once. The coroutine only spawns short-lived copies for
        // show.
        Bananas += 10;
      }
      if( hit.gameObject.name.StartsWith("Life") )
      {
        distance = ((m_Zone != 0) ? m_Zone : 1);
        hit.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(1, 1, 0) * 160, ForceMode.Impulse);
        hit.gameObject.GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, 1) * 720, ForceMode.Impulse);
        hit.gameObject.GetComponent<tk2dSpriteAnimator>().Play("Collected");
        if( Lifes < 3 )
          Lifes++;
      }
      break;
    case "PowerUp": 
      // The name prefix selects the type. A name matching none leaves PowerUp unchanged, but the
      // event is still raised and the object destroyed.
      if( hit.gameObject.name.StartsWith("Rocket") )
        PowerUp = PowerUpType.Rocket;
      if( hit.gameObject.name.StartsWith("SlowMotion") )
        PowerUp = PowerUpType.SlowMotion;
      if( hit.gameObject.name.StartsWith("Shield") )
        PowerUp = PowerUpType.Shield;
      if( hit.gameObject.name.StartsWith("Magnet") )
        PowerUp = PowerUpType.Magnet;
        
      OnPowerUp.Invoke(this, new PowerUpEventArgs(PowerUp));
      GameObject.DestroyObject(hit.gameObject);
      break;
    }
  }
  
  // Coroutines
  //
    
  private IEnumerator OnVerticalJumpCoroutine() {
    yield return new WaitForSeconds(1.0f);
    // This undoes the -2 z offset applied in OnDoJump.
    gameObject.transform.position = gameObject.transform.position + Vector3.forward * 2;
    // A win, damage or net during the jump keeps its own state and clip.
    if( m_State != EPlayerState.JumpV )
      yield break;
    m_State = EPlayerState.Walk;
    GetComponent<tk2dSpriteAnimator>().Play("Walk");
  }

  private IEnumerator OnDamageCoroutine() {
    GetComponent<tk2dSpriteAnimator>().Play("Damage");
    GetComponent<AudioSource>().PlayOneShot( Sounds[1] );
    // The collider stays off for the whole recovery, which is 1 s of damage plus 2 s of
    // transparency, so no second hit can land.
    GetComponent<BoxCollider>().enabled = false;
    // This clears only the player's field; PowerUpController's own type and effect object are not
    // touched here.
    PowerUp = PowerUpType.None;

    yield return new WaitForSeconds(1.0f);

    if( Lifes >= 1 ) {
      m_State = EPlayerState.Walk;
      GetComponent<tk2dSpriteAnimator>().Play("Walk");
      GetComponent<tk2dSprite>().color = new Color(m_Color.r, m_Color.g, m_Color.b, 0.5f);
      yield return new WaitForSeconds(2.0f);
      GetComponent<tk2dSprite>().color = m_Color;
      GetComponent<BoxCollider>().enabled = true;
      OnDamageEnd.Invoke(this, null);
    }
    else {
      m_State = EPlayerState.Death;
      GetComponent<tk2dSpriteAnimator>().Play("Death");
      GetComponent<AudioSource>().PlayOneShot( Sounds[2] );
      // A Rigidbody is added if absent so the body can fall. The constraints below leave vertical
      // movement as the only freedom.
      if( gameObject.GetComponent<Rigidbody>() == null )
        gameObject.AddComponent<Rigidbody>();
      gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
      yield return new WaitForSeconds(2.0f);
      Application.LoadLevel("GameOver");
    }
  }

  /// <summary>
  /// Plays the trap clip for 1 s, then falls the same way as death and loads GameOver 2 s later.
  /// </summary>
  private IEnumerator OnTrappedCoroutine() {
    GetComponent<tk2dSpriteAnimator>().Play("Trapped");    
    GetComponent<AudioSource>().PlayOneShot( Sounds[2] );
    m_State = EPlayerState.Trapped;
    yield return new WaitForSeconds(1.0f);

    if( gameObject.GetComponent<Rigidbody>() == null )
      gameObject.AddComponent<Rigidbody>();
    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
    yield return new WaitForSeconds(2.0f);
    Application.LoadLevel("GameOver");
  }

  private IEnumerator OnBunchCoroutine() {
    // Spawns one banana every 0.1 s, ten in all, one unit above the player; each is destroyed 4 s
    // after it appears.
    for( int i = 0; i < 10; ++i ) {
      yield return new WaitForSeconds(0.1f);

      GameObject banana = Instantiate( BananaPrefab, transform.position + Vector3.up, Quaternion.identity) as GameObject;
      GameObject.DestroyObject(banana, 4.0f);
    }
  }

  private IEnumerator OnWinCoroutine() {
    yield return new WaitForSeconds(2.0f);

    GameDataController.LevelBananas = Bananas;
    // Each banana scores 10. With 25 bananas, LevelScore is 250, which is added to TotalScore,
    // while BananaCount accumulates across levels.
    GameDataController.LevelScore = Bananas * 10;
    GameDataController.BananaCount += Bananas;
    GameDataController.TotalScore += GameDataController.LevelScore;
    Application.LoadLevel("LevelComplete");
  }

  public void EndLevel() {
    // The guard makes repeated calls do nothing, so the Win clip and sound play once. The end of
    // that clip then leads to OnWinCoroutine.
    if( m_State != EPlayerState.Win ) {
      m_State = EPlayerState.Win;
      GetComponent<tk2dSpriteAnimator>().Play("Win");
      GetComponent<AudioSource>().PlayOneShot( Sounds[3] );
    }
  }
}
