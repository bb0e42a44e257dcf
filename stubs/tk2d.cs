// Stand-in for 2D Toolkit (tk2d): blank placeholder sprites of a size the host gives, animated sprites
// whose placeholder clip ends after clipLength seconds, text meshes, buttons and the camera.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public Vector3 size; // the placeholder art's size, set by the host

	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public AnimationCompleteDelegate animationCompleteDelegate;
	public float clipLength = 0.5f;
	float playTime = -1;

	public void Play()
	{
		playTime = 0;
	}

	void Update()
	{
		if (playTime < 0) return;
		playTime += Time.deltaTime;
		if (playTime >= clipLength)
		{
			playTime = -1;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, 0);
		}
	}
}

// Commit() shows the text that was set
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public string shownText { get; private set; }

	public void Commit()
	{
		shownText = text;
	}
}

// a press raises ButtonDownEvent, ButtonUpEvent, then sends messageName to targetObject
public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public GameObject targetObject;
	public string messageName;

	public void Press()
	{
		if (ButtonDownEvent != null) ButtonDownEvent(this);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (targetObject != null) targetObject.SendMessage(messageName);
	}
}

public class tk2dCamera : MonoBehaviour
{
	public Vector2 forceResolution;
}
