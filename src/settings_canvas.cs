using UnityEngine;
using UnityEngine.UI;

public class settings_canvas : MonoBehaviour {

	// Use this for initialization
	public GameObject music;
	public Slider sensitivity;
	public Slider volume_music;
	public Slider volume_game;
	void Start () {
		music = GameObject.Find("music");
		sensitivity.value = PlayerPrefs.GetFloat("sensitivity");
		volume_game.value = PlayerPrefs.GetFloat("volume_game");
		volume_music.value = PlayerPrefs.GetFloat("volume_music");
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("Main Menu");
		}
	}
	/// <summary>
	/// The slider's object name is the PlayerPrefs key, so it must match the keys read in Start and
	/// by other scripts.
	/// </summary>
	public void settings_slider(Slider the_slider){ //settins sliders in the scene
		print(the_slider.name);
		PlayerPrefs.SetFloat(the_slider.name, the_slider.value);

		if(the_slider.name == "volume_music"){ //changes the music volume when setting
			// Music changes right away. Game volume is only read by set_game_volume when an object
			// starts.
			music.GetComponent<AudioSource>().volume = the_slider.value;
		}
	}
	public void goto_main(){ //takes player back to main menu
		Application.LoadLevel("Main Menu");
	}
	public void goto_tutorial(){ //starts tutorial level
		Application.LoadLevel("tutorial");
	}
}
