using UnityEngine;

public class PlayerControl : MonoBehaviour {

	//gives the player a new ball after each shot
	public bool is_tutorial;
	public string state;
	public float newBallTime;
	public GameObject ball;

	// Update is called once per frame
	void Update () {
		if(state == "NoBall" && Time.time > newBallTime){ //set by the ball once it is launched
			Instantiate(ball).transform.parent = transform; //held by the player
			state = "idle";
			if(!is_tutorial){ //only save if not in tutorial
				PlayerPrefs.SetInt("Total_Shots", PlayerPrefs.GetInt("Total_Shots") + 1);
			}
		}
	}
}
