using UnityEngine;

public class SickSnipe : MonoBehaviour {
	private float deadTime;

	// Use this for initialization
	void Start () {
		deadTime = Time.time + 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > deadTime){
			Destroy(this.gameObject);
		}
		else{
			// Grows 0.1% per frame, so the total growth depends on frame rate. The object is
			// removed after 1.5 seconds.
			transform.localScale = transform.localScale*1.001f;
		}
	}
}
