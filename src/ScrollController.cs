/*
 * Scrolls one parallax layer downward at LevelParamaters.Speed divided by ScaleFactor. The speed
 * is re-read every frame, so power-up changes apply at once. A normal layer raises OnEndScroll
 * once after travelling ParalaxSize and destroys itself after twice that distance. The final layer
 * has its second child's renderer hidden; it raises OnSecureZone once past half its size and
 * OnTreeTop on reaching the full size, then removes this component.
 */
using System;

using UnityEngine;

public class ScrollController : MonoBehaviour {
  
  public ScrollController() {
  }
  
  public int               ScaleFactor    = 1; 
  public bool              IsFinalScroll  = false;

  public EventHandler      OnEndScroll;
  public EventHandler      OnSecureZone;
  public EventHandler      OnTreeTop;
  
  protected int            m_Speed;
  protected float          m_ParalaxSize;
  protected float          m_CurrentDistance;
  protected bool           m_HasEndedScroll;
  
  // base
  //

  private void Start() {
    // Integer division: Speed 50 with ScaleFactor 3 gives 16.
    m_Speed = GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed / ScaleFactor;   
    m_ParalaxSize = GameObject.Find("Parameters").GetComponent<LevelParamaters>().ParalaxSize;
    
    if( IsFinalScroll )
      transform.GetChild(1).GetComponent<Renderer>().enabled = false;
  }
  
  private void Update () {
    m_Speed = GameObject.Find("Parameters").GetComponent<LevelParamaters>().Speed / ScaleFactor;   
    
    if( !IsFinalScroll ) {
      m_CurrentDistance += m_Speed * Time.deltaTime;

      transform.Translate(Vector3.down * m_Speed * Time.deltaTime);

      // With ParalaxSize 100 and speed 20, this fires once after about 5 s, passing the layer's
      // current position.
      if( !m_HasEndedScroll && m_CurrentDistance > m_ParalaxSize ) {
        if( OnEndScroll != null ) 
          OnEndScroll.Invoke(this, new EndScrollEventArgs(transform.position));
        
        m_HasEndedScroll = true;
      }

      // remove object from the hierarchy     
      if(m_CurrentDistance > m_ParalaxSize * 2 )
        GameObject.DestroyObject(gameObject, Time.deltaTime);
    }
    else if (m_CurrentDistance + m_Speed * Time.deltaTime < m_ParalaxSize) {
        m_CurrentDistance += m_Speed * Time.deltaTime;
        transform.Translate(Vector3.down * m_Speed * Time.deltaTime);
        
        // Once past half the size, this is raised on every frame that still moves, not just once.
        if( m_CurrentDistance > m_ParalaxSize / 2 && OnSecureZone != null) {
          OnSecureZone.Invoke(this, null);
        }
    }
    else if( !m_HasEndedScroll ) {
      // The last step snaps the remaining distance once, so the final segment ends aligned.
      m_HasEndedScroll = true;
      transform.Translate(Vector3.down * (m_ParalaxSize - m_CurrentDistance));
      // Only this component is removed, so the final layer stays where it stopped.
      Destroy(this, Time.deltaTime);
      if( OnTreeTop != null)
        OnTreeTop.Invoke(this, new EndScrollEventArgs(transform.position));
    }
  }
}
