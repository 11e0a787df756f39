using UnityEngine;

public class tutorial_manager : MonoBehaviour {

	//shows the tutorial's stickers as the player does each step
	public bool bounced;
	public GameObject bounceSticker;

	// Update is called once per frame
	void Update () {
		if(bounced == true){ //set by the ball when a bounce reaches the target
			bounceSticker.SetActive(true);
		}
	}
}
