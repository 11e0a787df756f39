using UnityEngine;
using System.Collections.Generic;

public class Playlist : MonoBehaviour {

	//plays the bonus texts and stickers one at a time
	public List<GameObject> bonuses = new List<GameObject>();
	private GameObject playing;

	// Update is called once per frame
	void Update () {
		if(playing == null && bonuses.Count > 0){ //the last one removed itself
			playing = Instantiate(bonuses[0]);
			bonuses.RemoveAt(0);
		}
	}
}
