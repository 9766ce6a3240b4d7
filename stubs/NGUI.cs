// Stand-in for the NGUI interface plug-in: a small working replacement for the members the game's scripts call.
// Nothing is drawn or animated: a tween only keeps which way it plays and whether it is on.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UITweener : MonoBehaviour {
	public bool forward = true;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	void Play(bool forward) {
		this.forward = forward;
		enabled = true;
	}
}

public class TweenScale : UITweener {}
public class TweenPosition : UITweener {}
public class TweenAlpha : UITweener {}

public static class NGUITools {
	// A copy of prefab under parent.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		// Keeps the prefab's position; NGUI zeroes the child's local position.
		GameObject child = (GameObject)Object.Instantiate(prefab, prefab.transform.position, Quaternion.identity);
		child.transform.parent = parent.transform;
		return child;
	}
}
