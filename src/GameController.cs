using UnityEngine;

public class GameController : MonoBehaviour {

	//spawns a new target once the last one is hit
	public GameObject target;
	public bool newTarget;
	public float newTargetTime;

	// Update is called once per frame
	void Update () {
		if(newTarget == true && Time.time > newTargetTime){ //set by the target when it is hit
			Instantiate(target);
			newTarget = false;
		}
	}
}
