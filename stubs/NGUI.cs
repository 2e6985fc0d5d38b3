// Replacement for the NGUI toolkit: only the widgets, popup, progress bar and tweens that src/ uses.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public int width;

	public int height;

	public float alpha
	{
		get { return this.color.a; }
		set { this.color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

/// <summary>onChange holds the callbacks that the scene wires; they fire on each value set and once more at Start.</summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();

	public List<Action> onChange = new List<Action>();

	string mValue;

	public string value
	{
		get { return this.mValue; }
		set
		{
			this.mValue = value;
			this.Changed();
		}
	}

	void Start()
	{
		this.Changed();
	}

	void Changed()
	{
		foreach (Action callback in this.onChange)
		{
			callback();
		}
	}
}

/// <summary>An enabled tween runs from its start to its end over duration seconds, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float factor;

	bool forward = true;

	public void ResetToBeginning()
	{
		this.factor = 0f;
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		this.enabled = true;
	}

	public void PlayForward()
	{
		this.Play(true);
	}

	void Update()
	{
		this.factor = Math.Min(1f, this.factor + Time.deltaTime / this.duration);
		this.Sample(this.forward ? this.factor : 1f - this.factor);
		if (this.factor >= 1f)
		{
			this.enabled = false;
		}
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from;

	public float to = 1f;

	protected override void Sample(float f)
	{
		base.GetComponent<UIWidget>().alpha = Mathf.Lerp(this.from, this.to, f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;

	public Vector3 to;

	protected override void Sample(float f)
	{
		base.transform.localPosition = Vector3.Lerp(this.from, this.to, f);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;

	public Vector3 to;

	protected override void Sample(float f)
	{
		base.transform.localEulerAngles = Vector3.Lerp(this.from, this.to, f);
	}
}

public static class Localization
{
	static string mLanguage = "English";

	public static string language
	{
		get { return Localization.mLanguage; }
		set
		{
			Localization.mLanguage = value;
			Console.WriteLine("Localization language " + value);
		}
	}
}
