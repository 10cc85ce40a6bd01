using UnityEngine;

public class SpiderControll : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


	
	}
	/// <summary>
	/// Degrees per second, going by its name; nothing reads it.
	/// </summary>
	private float AngularVelocity = 30.0f;


	
}
