// Stand-in for iTween (outside code): a working replacement of the little the game calls, MoveTo
// along x over a time, jumping back to the start and going again with LoopType.loop.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop }

	float from, to, time, elapsed;
	bool loop;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.position.x;
		tween.to = (float)args["x"];
		tween.time = (float)args["time"];
		tween.loop = LoopType.loop.Equals (args["looptype"]);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed > time - 0.0001f)
			elapsed = time;
		Vector3 p = transform.position;
		p.x = from + (to - from) * elapsed / time;
		transform.position = p;
		if (elapsed == time && loop)
			elapsed = 0;
	}
}
