using UnityEngine;

public class Bar_Movement : MonoBehaviour {

    void Start()
    {
        // Each one-second cycle jumps back to the start position rather than ping-ponging.
        iTween.MoveTo(GameObject.Find("Tips"), iTween.Hash("x", 0f, "time", 1f, "looptype", iTween.LoopType.loop));
    }

	
	// Update is called once per frame
	void Update () {
		
	}
}
