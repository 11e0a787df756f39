using UnityEngine;

public class stats : MonoBehaviour {
		
		public GameObject[] scores = new GameObject[9];
		public Sprite[] regNumbers = new Sprite[10];
	
		void Start () {
			int hitpercent;
			if(PlayerPrefs.GetInt("Total_Shots") != 0){
				// Rounded, e.g. 2 hits of 3 shots gives 66.7 = 67.
				hitpercent = Mathf.RoundToInt(100f * PlayerPrefs.GetInt("Total_Hits") / PlayerPrefs.GetInt("Total_Shots"));
			}
			else{
				hitpercent = 0;
			}
			// Saved so it can be shown through the stat object named for this key.
			PlayerPrefs.SetInt("Hit_p", hitpercent);
			for(int i=0; i < scores.Length; i++){ //gets all the needed stats from playerprefs file
				string score_name;
				int score;
				string score_string;
				int sLength;
				// Each stat object's name is the PlayerPrefs key it shows.
				score_name = scores[i].name;
				score = PlayerPrefs.GetInt(score_name);
				score_string = score.ToString();
				sLength = score_string.Length;
				// Also returns the object's own Image if it has one, in hierarchy order. Index k
				// picks the image; the digit comes from its own count, which commas don't advance.
				UnityEngine.UI.Image[] image_list = scores[i].GetComponentsInChildren<UnityEngine.UI.Image>();
				int digit = 0; //digits set so far
				for(int k=0; digit < sLength; k++){ //sets all the numbers for each stat
					if(image_list[k].gameObject.name != "comma"){ //skips commas which would mess up the display
						image_list[k].enabled = true;
						UnityEngine.UI.Image[] images = image_list[k].GetComponentsInChildren<UnityEngine.UI.Image>(); //gets images in the image component
						for(int l = 0; l < images.Length; l++){ //sets the images in the image component
							images[l].enabled = true;
						}
						image_list[k].sprite = regNumbers[int.Parse(score_string[sLength-1-digit].ToString())]; //sets the image
						digit++;
					}
				}
			}
		}
		public void main_menu(){ //goes to main menu
			Application.LoadLevel("Main Menu");
		}
		void Update(){
			if(Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("Main Menu");
			}
		}
	}
