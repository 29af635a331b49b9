// Small working replacement for the NGUI widgets that src/ uses; NGUI itself is not served by any
// registry. Only the members that src/ calls.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha=1f;
}

public class UILabel : MonoBehaviour {
	public string text="";
}

public class UISprite : MonoBehaviour {
}

/// <summary>Fades the UIPanel on its own GameObject: forward shows it, reverse hides it.</summary>
public class TweenAlpha : MonoBehaviour {
	public void PlayForward() { GetComponent<UIPanel>().alpha=1f; }

	public void PlayReverse() { GetComponent<UIPanel>().alpha=0f; }
}
