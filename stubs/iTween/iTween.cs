// Stand-in for iTween: ValueTo adds a component that tweens a value on the player loop and reports by SendMessage.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	object from, to;
	float time, elapsed;
	string onUpdate, onComplete;
	GameObject updateTarget, completeTarget;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Only from, to, time, onupdate, oncomplete and the two target keys are read. iTween also
	/// honours keys such as delay and easetype, which this stub ignores.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		var t = target.AddComponent<iTween>();
		t.from = args["from"];
		t.to = args["to"];
		t.time = args["time"] is object o ? System.Convert.ToSingle(o) : 1f;
		t.onUpdate = args["onupdate"] as string;
		t.onComplete = args["oncomplete"] as string;
		t.updateTarget = args["onupdatetarget"] as GameObject ?? target;
		t.completeTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float x = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		// iTween's default curve, easeOutExpo.
		float e = x >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * x);
		if (onUpdate != null && updateTarget != null) updateTarget.SendMessage(onUpdate, Lerp(e));
		if (x < 1f) return;
		Destroy(this);
		if (onComplete != null && completeTarget != null) completeTarget.SendMessage(onComplete);
	}

	object Lerp(float e)
	{
		switch (from)
		{
			case float a: return a + (System.Convert.ToSingle(to) - a) * e;
			case Vector2 a: return Vector2.LerpUnclamped(a, (Vector2)to, e);
			case Vector3 a: return Vector3.LerpUnclamped(a, (Vector3)to, e);
			default: return to;
		}
	}
}
