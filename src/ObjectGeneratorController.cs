/*
 * Spawns falling items, obstacles, traps, bonuses and power-ups while the level is active. Start
 * reads the tick times from the Parameters object and starts one coroutine per category. Each
 * coroutine waits its tick, picks one of three lanes and asks GetRandomObject for a prefab. When
 * IsActive goes false, the loops end and Update clears every object carrying a spawn-related tag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectProbability {
	
	public GameObject ObjectPrefab;
	/// <summary>
	/// Compared against a whole number from 1 to 99, so it works as a percentage. For example, 30
	/// passes on 29 of the 99 values, and 100 or more always passes.
	/// </summary>
	public float Probability;
	
}

public class ObjectGeneratorController : MonoBehaviour {
	
	public bool IsActive;

	public ObjectProbability[] FallingObjects;
	public ObjectProbability[] ObstacleObjects;
	public ObjectProbability[] TrappingObjects;
	public ObjectProbability[] BonusObjects;
	public ObjectProbability[] PowerUpObjects;
	
	public GameObject AlertPrefab;
	
	protected float m_BonusTickTime;
	protected float m_TrapTickTime;
	protected float m_FallingTickTime;
	protected float m_ObstacleTickTime;
	protected float m_PowerUpTickTime;
	
	protected float m_AlertTime;
	
	protected Vector3 m_FallingPosition;
	protected Vector3 m_AlertDownPosition;
	protected Vector3 m_AlertSidePosition;
	
	/// <summary>
	/// Every object with one of these tags is destroyed each frame while the generator is inactive.
	/// </summary>
	protected string[] m_Tags = { "DangerObject", "Obstacle", "Bonus", "PowerUp", "Alert","Net"};
	
	// Use this for initialization
	void Start () {
		m_FallingPosition = new Vector3(0,28,0);
		m_AlertDownPosition = new Vector3(0,15,1);
		m_AlertSidePosition = new Vector3(0,-15,1);
		
		m_BonusTickTime = GameObject.Find("Parameters").GetComponent<LevelParamaters>().BonusTickTime;
		m_TrapTickTime= GameObject.Find("Parameters").GetComponent<LevelParamaters>().TrapTickTime;
		m_FallingTickTime = GameObject.Find("Parameters").GetComponent<LevelParamaters>().FallingTickTime;
		m_ObstacleTickTime = GameObject.Find("Parameters").GetComponent<LevelParamaters>().ObstacleTickTime;
		m_PowerUpTickTime = GameObject.Find("Parameters").GetComponent<LevelParamaters>().PowerUpTickTime;
		m_AlertTime = GameObject.Find("Parameters").GetComponent<LevelParamaters>().AlertTime;
	
		// The coroutines are started only here. If IsActive is false at this point they end at
		// once, and setting it true later does not restart them.
		StartCoroutine(FallingCoroutine());
		StartCoroutine(TrapCoroutine());
		StartCoroutine(BonusCoroutine());
		StartCoroutine(PowerUpCoroutine());
		StartCoroutine(ObstacleCoroutine());
	}
	
	// Update is called once per frame
	void Update () {
		if(!IsActive) {
			foreach(string tag in m_Tags) {
				GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);
				foreach(GameObject obj in objs) {
					DestroyImmediate(obj);
				}
			}	
		}
	}
	
	
	IEnumerator FallingCoroutine() {
		while(IsActive) {
			yield return new WaitForSeconds(m_FallingTickTime);
			// The integer range gives -1, 0 or 1, and times 10 this places the spawn at x = -10, 0
			// or 10 at height 28.
			int zone = Random.Range(-1,2);
			
			GameObject objPrefab = GetRandomObject(FallingObjects);
			
			if(objPrefab != null) {
				Instantiate(objPrefab,m_FallingPosition+Vector3.right*10*zone,Quaternion.identity);
				
			}
		}
	}
	
	IEnumerator ObstacleCoroutine() {
		while(IsActive) {
			yield return new WaitForSeconds(m_ObstacleTickTime);
			int zone = Random.Range(-1,2);
			GameObject objPrefab = GetRandomObject(ObstacleObjects);
			GameObject obj = null;
			
			if(objPrefab != null && (objPrefab.name=="SpikesH" || objPrefab.name == "Spider")) {
				obj = Instantiate(objPrefab,m_FallingPosition+Vector3.right*10*zone,Quaternion.identity) as GameObject;
			}
			if(objPrefab != null && (objPrefab.name=="Branch" || objPrefab.name=="SpikesV")) {
				// Branches and vertical spikes only go in the side lanes, so a middle lane is
				// rerolled.
				while(zone == 0) {
					zone = Random.Range(-1,2);
				}
				if(objPrefab.name == "Branch") {
					obj = Instantiate(objPrefab,m_FallingPosition+Vector3.forward+Vector3.right*5*zone,Quaternion.identity) as GameObject;
					// The integer range gives -1 or 0, so about half of all branches are mirrored.
					if(Random.Range(-1,1)<0) {
						obj.transform.localScale = new Vector3(-1,1,1);
					} else {
						obj.transform.localScale = new Vector3(1,1,1);
					}
				}
				if(objPrefab.name == "SpikesV") {
					obj = Instantiate(objPrefab,m_FallingPosition+Vector3.forward+Vector3.right*7*zone,Quaternion.identity) as GameObject;
					// The x scale equals the lane (-1 or 1), which mirrors spikes placed on the
					// left.
					obj.transform.localScale = new Vector3(zone,1,1);
				}
			}
		}
	}
	
	IEnumerator TrapCoroutine() {
		while(IsActive) {
			yield return new WaitForSeconds(m_TrapTickTime);
			int zone = Random.Range(-1,2);
			GameObject objPrefab = GetRandomObject(TrappingObjects);
			if(objPrefab != null && objPrefab.name == "Dart") {
				// Negating the alert position puts the warning at (0, -15, -1) in the chosen lane,
				// below the player area.
				GameObject alert = Instantiate(this.AlertPrefab,m_AlertDownPosition*-1+Vector3.right*10*zone, Quaternion.identity) as GameObject;
				alert.GetComponent<AlertController>().Type = AlertType.Down;
				// The dart appears only after the warning delay, so each dart adds AlertTime to
				// this loop's cycle.
				yield return  new WaitForSeconds(m_AlertTime);
				// The dart starts at y = -28 and is launched upward by the impulse.
				GameObject dart= Instantiate(objPrefab, m_FallingPosition*-1f+Vector3.right*10*zone,Quaternion.identity) as GameObject;
				dart.GetComponent<Rigidbody>().AddForce(Vector3.up*50,ForceMode.Impulse);
			}
			// Nets only come from the sides, so when the middle lane is picked nothing spawns on
			// that tick.
			if(objPrefab != null && objPrefab.name == "Net" && Mathf.Abs(zone) == 1) {
				GameObject alert = Instantiate(this.AlertPrefab,m_AlertSidePosition+Vector3.right*13*zone, Quaternion.identity) as GameObject;
				alert.GetComponent<AlertController>().Type = (zone==-1)? AlertType.Left:AlertType.Right;
				yield return new WaitForSeconds(m_AlertTime);
				GameObject net = Instantiate(objPrefab,m_AlertSidePosition+Vector3.right*14*zone,Quaternion.identity) as GameObject;
				// The force points toward the centre, for example leftward for the right lane, and
				// the net is turned 90 degrees to match.
				net.GetComponent<Rigidbody>().AddForce(Vector3.right*zone*120*-1,ForceMode.Force);
				net.transform.Rotate(Vector3.forward,90*zone*-1);
			}
		}
	}
	
	IEnumerator BonusCoroutine() {
		while(IsActive) {
			yield return new WaitForSeconds(m_BonusTickTime);
			int zone = Random.Range(-1,2);
			GameObject objPrefab = GetRandomObject(BonusObjects);
			
			if(objPrefab != null) {
				Instantiate(objPrefab,m_FallingPosition+Vector3.right*10*zone,Quaternion.identity);
			}
		}
	}
	
	IEnumerator PowerUpCoroutine() {
		while(IsActive) {
			yield return new WaitForSeconds(m_PowerUpTickTime);
			int zone = Random.Range(-1,2);
			GameObject objPrefab = GetRandomObject(PowerUpObjects);
			
			if(objPrefab != null) {
				Instantiate(objPrefab,m_FallingPosition+Vector3.right*10*zone,Quaternion.identity);
			}
		}
	}
	
	
	/// <summary>
	/// Chooses an entry uniformly and keeps it only if the 1 to 99 roll is below its Probability. A
	/// failed roll returns null, which each caller treats as "spawn nothing".
	/// </summary>
	GameObject GetRandomObject(ObjectProbability[] objects) {
		int index = Random.Range(0,objects.Length);
		int spin = Random.Range(1,100);
		if(spin < objects[index].Probability) {
			return objects[index].ObjectPrefab;
		} else {
			return null;
		}
	}
}
