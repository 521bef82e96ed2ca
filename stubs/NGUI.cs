// Stand-in for the NGUI widget kit, which is not served: only the members that AllGUI calls.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UIButton : MonoBehaviour {
	public string normalSprite;
	public string pressedSprite;
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class TypewriterEffect : MonoBehaviour {
}

/// <summary>
/// An enabled SpringPanel moves its object to target on its next Update, whatever the time scale, and
/// then switches itself off.
/// </summary>
public class SpringPanel : MonoBehaviour {
	public Vector3 target;

	void Update()
	{
		transform.position = target;
		enabled = false;
	}
}
