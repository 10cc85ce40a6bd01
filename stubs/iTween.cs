// Stand-in for the iTween library (global namespace): MoveTo only, moving in a straight line on
// scaled time, then sending its oncomplete message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	protected Vector3 m_From;
	protected Vector3 m_To;
	protected float m_Time;
	protected float m_Elapsed;
	protected string m_OnComplete;
	protected GameObject m_OnCompleteTarget;

	/// <summary>
	/// Pairs of key and value, as a table.
	/// </summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Moves the target to "position" over "time" seconds, replacing a move that still runs, then
	/// sends "oncomplete" to "oncompletetarget", or to the target itself where none is given.
	/// </summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		DestroyImmediate (target.GetComponent<iTween> ());
		iTween tween = target.AddComponent<iTween> ();
		tween.m_From = target.transform.position;
		tween.m_To = (Vector3)args["position"];
		tween.m_Time = System.Convert.ToSingle (args["time"]);
		tween.m_OnComplete = args["oncomplete"] as string;
		tween.m_OnCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	void Update ()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed + 1e-4f < m_Time)
		{
			transform.position = m_From + (m_To - m_From) * (m_Elapsed / m_Time);
			return;
		}
		transform.position = m_To;
		DestroyImmediate (this);
		if (m_OnComplete != null)
			m_OnCompleteTarget.SendMessage (m_OnComplete);
	}
}
