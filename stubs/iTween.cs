// Stand-in for the iTween tweening script, written for this project: no registry here serves it.
// It holds only what ScaleUpDown calls: Hash, and ScaleTo with a linear ping-pong loop.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		pingPong
	}

	public enum EaseType
	{
		linear
	}

	private Vector3 from, to;
	private float time, elapsed;

	/// <summary>
	/// Name and value pairs into a Hashtable.
	/// </summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	/// <summary>
	/// Scales the target linearly from its scale now to x, y, z over "time" seconds, then back,
	/// for as long as it lives.
	/// </summary>
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent <iTween> ();
		tween.from = target.transform.localScale;
		tween.to = new Vector3 ((float)args ["x"], (float)args ["y"], (float)args ["z"]);
		tween.time = (float)args ["time"];
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = elapsed % (2 * time) / time;
		if (t > 1)
			t = 2 - t;
		transform.localScale = new Vector3 (from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
	}
}
