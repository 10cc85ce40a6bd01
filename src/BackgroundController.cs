/*
 * Builds the level's scrolling scenery from two prefabs. Start spawns the first tree piece and the
 * first background piece, and each time a piece reports the end of its scroll, the next piece is
 * spawned above it. Tree pieces count the level's progress; once the count reaches LevelScrollSize
 * - 1, a final tree piece is made whose events are re-raised through OnEndLevel and OnSecureZone.
 * Background pieces switch to later sprite sets as that count passes half and then nears its end.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour 
{
		public System.EventHandler OnEndLevel;
	
		public System.EventHandler OnSecureZone;
	
		public GameObject TreesPrefab;	
	
		public GameObject BackgroundPrefab;

		protected float m_ParalaxSize;
	
		/// <summary>
		/// Counts the tree pieces spawned after the first one; it stops at LevelScrollSize - 1,
		/// when the final piece is built.
		/// </summary>
		protected int m_LevelScrollCount;
	
		protected int m_LevelScrollSize;

		/// <summary>
		/// Initialization
		/// </summary>
		void Start () 
		{
				m_LevelScrollSize = GameObject.Find ("Parameters").GetComponent<LevelParamaters>().LevelScrollSize;
				m_ParalaxSize = GameObject.Find ("Parameters").GetComponent<LevelParamaters>().ParalaxSize;
				
				GameObject tree = Instantiate (TreesPrefab, new Vector3 (0f, m_ParalaxSize, 2f), Quaternion.identity) as GameObject;
				GameObject background = Instantiate (BackgroundPrefab, new Vector3 (0f, m_ParalaxSize, 3f), Quaternion.identity) as GameObject;
		
				tree.GetComponent<ScrollController>().OnEndScroll += new System.EventHandler(OnTreeEndScroll); 
				tree.GetComponent<ScrollController>().OnSecureZone += OnSecureZone;
				background.GetComponent<ScrollController>().OnEndScroll += new System.EventHandler(OnBackgroundEndScroll); 
		}
	
		/// <summary>
		/// Update
		/// </summary>
		void Update () 
		{
		
		}
	
		/// <summary>
		/// Raises the tree end scroll event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnTreeEndScroll(object sender, System.EventArgs args)
		{
				EndScrollEventArgs endScrollArgs = args as EndScrollEventArgs;
				
				GameObject tree = null;
				
				// Example with LevelScrollSize 10: the first nine end events raise the count from
				// 1 to 9, and the tenth builds the final piece. That piece gets no OnEndScroll
				// handler, so tree spawning stops there.
				if (m_LevelScrollCount < m_LevelScrollSize - 1)
				{
						m_LevelScrollCount++;
						
						// The new piece goes ParalaxSize - 1 units above the position the finished
						// piece reported; with a ParalaxSize of 20 that is 19 units up.
						tree = Instantiate (TreesPrefab, endScrollArgs.Position + (Vector3.up * (m_ParalaxSize - 1f)), Quaternion.identity) as GameObject;
						tree.GetComponent<ScrollController>().OnEndScroll += new System.EventHandler(OnTreeEndScroll); 
				}
				else
				{
						tree = Instantiate (TreesPrefab, endScrollArgs.Position + (Vector3.up * (m_ParalaxSize - 1f)), Quaternion.identity) as GameObject;
						tk2dSprite[] sprites = tree.GetComponentsInChildren<tk2dSprite>();
						
						foreach (tk2dSprite sprite in sprites)
						{
							// Sprite names are built from the current level, so level 2 gives
							// Tree202.
							sprite.SetSprite ("Tree" + GameDataController.CurrentLevel.ToString() + "02");
						}
						
						tree.GetComponent<ScrollController>().IsFinalScroll = true;
						tree.GetComponent<ScrollController>().OnTreeTop += new System.EventHandler(OnEnd); 
						tree.GetComponent<ScrollController>().OnSecureZone += new System.EventHandler(OnSecure);
				}
		}
	
		/// <summary>
		/// Raises the background end scroll event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnBackgroundEndScroll(object sender, System.EventArgs args)
		{
				EndScrollEventArgs endScrollArgs = args as EndScrollEventArgs;
				GameObject background = Instantiate (BackgroundPrefab, endScrollArgs.Position + (Vector3.up * (m_ParalaxSize - 1f)), Quaternion.identity) as GameObject;
				background.GetComponent<ScrollController>().OnEndScroll += new System.EventHandler(OnBackgroundEndScroll); 
			
				// With LevelScrollSize 10 and integer division, pieces spawned once the count
				// exceeds 5 use set 02, and once it exceeds 6, set 03 replaces it and the piece is
				// marked final. New background pieces keep spawning either way, because the
				// handler is attached first.
				if (m_LevelScrollCount > m_LevelScrollSize / 2)
				{
					tk2dSprite[] sprites = background.GetComponentsInChildren<tk2dSprite>();
						
						foreach (tk2dSprite sprite in sprites)
						{
							sprite.SetSprite ("Background" + GameDataController.CurrentLevel.ToString() + "02");
						}
				}
			
				if (m_LevelScrollCount > m_LevelScrollSize - 4)
				{
					tk2dSprite[] sprites = background.GetComponentsInChildren<tk2dSprite>();
						
					foreach (tk2dSprite sprite in sprites)
						sprite.SetSprite ("Background" + GameDataController.CurrentLevel.ToString() + "03");
					
					background.GetComponent<ScrollController>().IsFinalScroll = true;
				}
		}
	
		/// <summary>
		/// Raises the end event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnEnd (object sender, System.EventArgs args)
		{
				// Reached only through the final tree piece's OnTreeTop event.
				if (OnEndLevel != null)
						OnEndLevel (sender, args);
		}
	
		/// <summary>
		/// Raises the secure event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnSecure (object sender, System.EventArgs args)
		{
				if (OnSecureZone != null)
						OnSecureZone (sender, args);
		}
}
