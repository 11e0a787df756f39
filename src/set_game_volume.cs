using UnityEngine;

public class set_game_volume : MonoBehaviour {
	//used for setting volumes
	void Start () {
		// Read once at start; PlayerPrefs returns 0 if the key was never saved.
		this.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("volume_game");
	}
}
