/*
 * Grows this object to 1.1 scale over one second, then back, endlessly.
 */
using UnityEngine;
	
public class ScaleUpDown : MonoBehaviour {

	void Start()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f,"y",1.1f,"z",1.1f, "time", 1f,"loopType",iTween.LoopType.pingPong,"easeType",iTween.EaseType.linear)); 
	}
	
}
