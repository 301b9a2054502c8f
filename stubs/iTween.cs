// Stand-in for the iTween tweening plug-in: a small working replacement of the calls the game makes.
// A tween is a component on its target that eases a value over time, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo }
	public enum LoopType { none }

	float start, time;
	Action<float> apply;
	string oncomplete;

	/// <summary>Pairs of name and value.</summary>
	public static Hashtable Hash(params object[] pairs)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			table[pairs[i]] = pairs[i + 1];
		return table;
	}

	/// <summary>Tweens localScale to "scale" over "time" seconds, then sends "oncomplete" to the target.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localScale, to = (Vector3)args["scale"];
		Launch(target, Convert.ToSingle(args["time"]), args["oncomplete"] as string,
			k => target.transform.localScale = Vector3.Lerp(from, to, k));
	}

	/// <summary>Tweens the colour of the target's Image.</summary>
	public static void ColorTo(GameObject target, Color color, float time)
	{
		Image image = target.GetComponent<Image>();
		Color from = image.color;
		Launch(target, time, null, k => image.color = Color.Lerp(from, color, k));
	}

	static void Launch(GameObject target, float time, string oncomplete, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.start = Time.time;
		tween.time = time;
		tween.oncomplete = oncomplete;
		tween.apply = apply;
	}

	void Update()
	{
		float t = time > 0 ? Mathf.Clamp01((Time.time - start) / time) : 1;
		apply(t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t));
		if (t < 1)
			return;
		Destroy(this);
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}
