// Stand-in for the NGUI user-interface library (not the library): the label, slider, 2D sprite and
// scale tween that the project's scripts use, with only the members they call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

/// <summary>While it plays, moves its object's scale from "from" to "to" over "duration" seconds.</summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public float duration = 1;
	private float factor;
	private bool playing;

	public void PlayForward() => playing = true;

	public void ResetToBeginning()
	{
		factor = 0;
		transform.localScale = from;
	}

	private void Update()
	{
		if (!playing) return;
		factor = Mathf.Clamp(factor + Time.deltaTime / duration, 0, 1);
		transform.localScale = Vector3.Lerp(from, to, factor);
		playing = factor < 1;
	}
}
