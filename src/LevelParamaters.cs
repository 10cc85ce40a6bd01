using UnityEngine;

public class LevelParamaters : MonoBehaviour {
	
	public int Speed;
	public int LevelScrollSize;
	
	/// <summary>
	/// Default size of one parallax section in world units.
	/// </summary>
	public float ParalaxSize = 102.4f;
	public float AlertTime;
	
	public float BonusTickTime;
	public float TrapTickTime;
	public float FallingTickTime;
	public float ObstacleTickTime;
	public float PowerUpTickTime;
	
	/// <summary>
	/// How long a power-up lasts, in seconds.
	/// </summary>
	public float PowerUpDuration;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
