// Stand-in for the 2D Toolkit plug-in's sprites, text, sprite animation and UI items (global
// namespace). It draws nothing: each part keeps the names it is given so that they can be read back.
using UnityEngine;

/// <summary>
/// A sprite: keeps the name of the sprite set and its color.
/// </summary>
public class tk2dSprite : Component
{
	public Color color = new Color (1f, 1f, 1f, 1f);
	public string spriteName { get; private set; }

	public void SetSprite (string name)
	{
		spriteName = name;
	}
}

public class tk2dSlicedSprite : tk2dSprite { }

public class tk2dTextMesh : Component
{
	public string text = string.Empty;
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>
/// Plays clips of 48 frames at ClipFps and raises AnimationCompleted once at a clip's end.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public float ClipFps = 48f;
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public string clipName { get; private set; }

	protected double m_Time;
	protected bool m_Playing;

	/// <summary>
	/// Starts the clip unless it is the current one.
	/// </summary>
	public void Play (string name)
	{
		if (name == clipName)
			return;
		clipName = name;
		m_Time = 0;
		m_Playing = true;
	}

	void Update ()
	{
		m_Time += Time.deltaTime;
		if (m_Playing && m_Time * ClipFps >= 48 - 1e-3)
		{
			m_Playing = false;
			if (AnimationCompleted != null)
				AnimationCompleted (this, new tk2dSpriteAnimationClip { name = clipName });
		}
	}
}

/// <summary>
/// A clickable item: a click raises OnClick and sends its method to sendMessageTarget, unless the
/// item is disabled.
/// </summary>
public class tk2dUIItem : Behaviour
{
	public GameObject sendMessageTarget;
	public string sendMessageMethod;
	public event System.Action OnClick;

	public void Click ()
	{
		if (!enabled)
			return;
		if (OnClick != null)
			OnClick ();
		if (sendMessageTarget != null && sendMessageMethod != null)
			sendMessageTarget.SendMessage (sendMessageMethod);
	}
}
