using UnityEngine;

public class testSprite : MonoBehaviour {

	//changed the sprite in the play scene
	public Sprite zero;
	// Use this for initialization
	void Start () {
		// Sets the sprite to the assigned one at start.
		GetComponent<SpriteRenderer>().sprite = zero;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
