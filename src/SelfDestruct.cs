using UnityEngine;

/// <summary>
/// Removes its object about one second after it starts.
/// </summary>
public class SelfDestruct : MonoBehaviour {
	private float deadTime;

	// Use this for initialization
	void Start () {
		deadTime = Time.time + 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > deadTime){
			Destroy(this.gameObject); //self destructs after a second
		}
	}
}
