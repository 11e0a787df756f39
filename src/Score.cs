using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the running score, multipliers and streak level. Other scripts set ringHit, middle, miss,
/// pointStreak and nScore, then raise newScore; Update applies all of it once and clears the flag.
/// </summary>
public class Score : MonoBehaviour {

	public bool new_high_score;
	private SpriteRenderer[] sNumbers;
	public int starting_high_score;
	public bool is_tutorial;
	public Material ground_reg;
	public Material sky_reg;
	public GameObject the_ground;
	public GameObject stadium;
	public Sprite stadium_reg;
	public Vector3 pointSpawn;
	public string ringHit;
	private GameObject pointImage;
	public Material targetColor1;
	public Material targetColor2;
	public Material goalPostsColor;
	public GameObject chillin;
	public GameObject rippin;
	public GameObject ripSesh;
	public GameObject chillinText;
	public GameObject rippingText;
	public GameObject ripSeshText;
	public GameObject bonusPlayer;
	private int chillinCut;
	private int rippinCut;
	private int ripSeshCut;
	public string streak;
	public int pointStreak;
	public GameObject endStreak;
	public int nScore;
	private string sScore;
	private string[] sScoreNumbers;
	public int multiply;
	public int temp_multiply;
	private int sLength;
	public int streakMult;
	public bool newScore;
	public bool miss;
	public bool middle;
	public GameObject tempStreak;
	private Color chillin1;
	private Color chillin2;
	private Color rippin1;
	private Color rippin2;
	private Color ripSesh1;
	private Color ripSesh2;
	private Color chillinGoal;
	private Color rippinGoal;
	private Color ripSeshGoal;
	private Color regGoal;
	private int chillin_streaks;
	private int rippin_streaks;
	private int ripsesh_streaks;
	private int longest_streak;
	private int high_score;
	private int total_hits;
	Dictionary<string, GameObject> pointImages = new Dictionary<string, GameObject>();
	public GameObject[] ring3 = new GameObject[4];
	public GameObject[] ring2 = new GameObject[4];
	public GameObject[] ring1 = new GameObject[4];
	public GameObject[] center = new GameObject[4];
	string[] streaks = new string[4];
	public UnityEngine.UI.Image[] current_score = new UnityEngine.UI.Image[6]; //array of score displayed on screen
	public UnityEngine.UI.Image[] final_score = new UnityEngine.UI.Image[6]; //array of final score displayed on main menu end game
	public Sprite[] regNumbers = new Sprite[10];


	// Use this for initialization
	void Start () {
		

		new_high_score = false;

		// These strings must match the streak names compared in Update and Target, and the
		// suffixes in the point image names.
		streaks = new string[]{"none", "chillin", "rippin", "ripSesh"}; //array for streaks.

		chillin_streaks = PlayerPrefs.GetInt("Chillin_Streaks"); //get chillin streaks from saved playerprefs file
		rippin_streaks = PlayerPrefs.GetInt("Rippin_Streaks");
		ripsesh_streaks = PlayerPrefs.GetInt("Ripsesh_Streaks");
		longest_streak = PlayerPrefs.GetInt("Longest_Streak");  //gets the longest streak from saved playerprefs file
		high_score = PlayerPrefs.GetInt("High_Score");
		total_hits = PlayerPrefs.GetInt("Total_Hits");
		starting_high_score = PlayerPrefs.GetInt("High_Score");
		
		// Keys are object names and Update looks them up as ringHit + "_" + streak, so each of the
		// 16 objects needs a unique name of that form. A duplicate name makes Add throw, and each
		// array needs at least 4 entries.
		for(int k = 0; k < 4; k++){ //creates a dictionary of all the color variations used for the target
			pointImages.Add(ring3[k].name, ring3[k]);
			pointImages.Add(ring2[k].name, ring2[k]);
			pointImages.Add(ring1[k].name, ring1[k]);
			pointImages.Add(center[k].name, center[k]);
		}

		// Components are written as 0-255 and divided by 255 into Unity's 0-1 range, e.g. 245/255
		// ≈ 0.96.
		ripSesh1 = new Color(245f, 75f, 245f, 255f)/255f; //set all the colors
		ripSesh2 = new Color(36f, 244f, 56f, 255f)/255f;
		chillin1 = new Color(50f, 35f, 245f, 255f)/255f;
		chillin2 = new Color(36f, 239f, 244f, 255f)/255f;
		rippin1 = new Color(255f, 177f, 27f, 255f)/255f;
		rippin2 = new Color(243f, 247f, 59f, 255f)/255f;
		regGoal = new Color(255f, 177f, 27f, 255f)/255f;
		goalPostsColor.color = regGoal;
		chillinGoal = new Color(255f, 255f, 255f, 255f)/255f; 
		rippinGoal = new Color(255f, 0f, 0f, 255f)/255f;
		ripSeshGoal = new Color(152f, 4f, 192f, 255f)/255f;
		targetColor1.color = Color.red;
		targetColor2.color = Color.white;
		

		pointStreak = 0; //starts streak at 0
		multiply = 1; //starts mult at 1
		// The checks below use a strict >, so reaching chillin takes 21 streak points, rippin 101
		// and ripSesh 201.
		chillinCut = 20; //sets streak cut offs
		rippinCut = 100;
		ripSeshCut = 200;
		streakMult = 1; //starts streakMult at 1
		temp_multiply = 1; //starts temp mult at 1
		streak = "none"; //sets the streak to none


	}
	
	// Update is called once per frame
	void Update () {
		if(newScore == true){

			
			if(miss == false){ //if the player hit the target
				total_hits++;
				if(!is_tutorial){ //only save if not in tutorial
					PlayerPrefs.SetInt("Total_Hits", total_hits);
				}
				print(total_hits);
				// Throws if no image has this name, e.g. when ringHit or streak holds an
				// unexpected value.
				pointImage = pointImages[ringHit + "_" + streak]; //finds the right image
				// Copies = streakMult × multiply × temp_multiply, e.g. rippin 5 × multiply 2 ×
				// bounce 2 = 20 images.
				randomGen(pointImage, pointSpawn, streakMult*multiply*temp_multiply); //spawns a bunch of images where the target was hit where multiplier determines number of copies
				// The bounce bonus covers only the hit it came with.
				temp_multiply = 1;
				// A centre hit raises the multiplier by one for the next hit; any other ring drops
				// it back to 1.
				if(middle == true){
					multiply++;
					middle = false;
				}
				else{
					multiply = 1;
				}
			}
			else{
				// On a miss TimeDestroy has already reset multiply and pointStreak, so the flag
				// only needs clearing here.
				miss = false;
			}
			if(pointStreak > longest_streak){ //sets the longest streak
				longest_streak = pointStreak;
				if(!is_tutorial){
					PlayerPrefs.SetInt("Longest_Streak", longest_streak);
				}
			}
			// In the tutorial the streak never rises, and because it stays "none" the reset branch
			// below does nothing either.
			if(pointStreak > chillinCut && !is_tutorial){ //if the pointstreak is above the chillin cut off
				if(pointStreak > rippinCut){
					if(pointStreak > ripSeshCut){
						// Each level acts only on entry, so its counter and bonus text are added
						// once per streak. The level only climbs until pointStreak drops back to
						// 0.
						if(streak != "ripSesh"){ //sets the increases streak based on the status of pointStreak
							ripsesh_streaks++;
							if(!is_tutorial){
								PlayerPrefs.SetInt("Ripsesh_Streaks", ripsesh_streaks);
							}
							streak = "ripSesh";
							targetColor1.color = ripSesh1; //sets the ripSesh look
							targetColor2.color = ripSesh2;
							goalPostsColor.color = ripSeshGoal;
							Destroy(tempStreak);
							tempStreak = Instantiate(ripSesh); //shows the streak icon
							bonusPlayer.GetComponent<Playlist>().bonuses.Add(ripSeshText);
							streakMult = 10;
						}
					}
					else if(streak != "rippin"){ //sets the increases streak based on the status of pointStreak
						rippin_streaks++;
						if(!is_tutorial){
							PlayerPrefs.SetInt("Rippin_Streaks", rippin_streaks);
						}
						streak = "rippin";
						targetColor1.color = rippin1; //sets the rippin look
						targetColor2.color = rippin2;
						goalPostsColor.color = rippinGoal;
						Destroy(tempStreak);
						tempStreak = Instantiate(rippin); //shows the streak icon
						bonusPlayer.GetComponent<Playlist>().bonuses.Add(rippingText);
						streakMult = 5;
					}
				}
				else if(streak != "chillin"){ //sets the increases streak based on the status of pointStreak
					chillin_streaks++;
					if(!is_tutorial){
						PlayerPrefs.SetInt("Chillin_Streaks", chillin_streaks);
					}
					streak = "chillin";
					targetColor1.color = chillin1; //sets the chillin look
					targetColor2.color = chillin2;
					goalPostsColor.color = chillinGoal;
					tempStreak = Instantiate(chillin); //shows the streak icon
					bonusPlayer.GetComponent<Playlist>().bonuses.Add(chillinText);
					streakMult = 3;
				}
			}
			else if(streak != "none"){ //if the streak was able to zero out
				streak = "none"; //sets streak to none
				Destroy(tempStreak); //destroys the streak icon
				streakMult = 1; //sets streak mult to 1
				Instantiate(endStreak); //displays end streak message
				targetColor1.color = Color.red;
				targetColor2.color = Color.white;
				goalPostsColor.color = regGoal;
				the_ground.GetComponent<Renderer>().material = ground_reg;
				stadium.GetComponent<SpriteRenderer>().sprite = stadium_reg;
				RenderSettings.skybox = sky_reg;
			}
			// The in-memory high score updates in the tutorial too, but it is only saved and
			// flagged outside it.
			if(nScore > high_score){ //sets the new high score
				high_score = nScore;
				if(!is_tutorial){
					PlayerPrefs.SetInt("High_Score", high_score);
					if(new_high_score == false){
						new_high_score = true;
					}
				}
			}
			// Digits go right to left: for 507, slot 0 gets 7, slot 1 gets 0 and slot 2 gets 5.
			// Slots past the number's length keep their sprites, and there are only 6 slots.
			sScore = nScore.ToString(); //converts the score to a string
			sLength = sScore.Length; //gets the length of the string
			
			for(int i=0; i < sLength; i++){ //displays the score on the UI
				current_score[i].sprite = regNumbers[int.Parse(sScore[sLength-1-i].ToString())];
				final_score[i].sprite = regNumbers[int.Parse(sScore[sLength-1-i].ToString())]; //used for the end panel
			}	
			newScore = false; //sets the newscore variable to false until it needs updating

		}
	}
	/// <summary>
	/// Each copy is placed up to 2 units from center in x and y, keeping its z.
	/// </summary>
	void randomGen(GameObject points, Vector3 center, int copies){ //spawns a number of target pieces where the target was hit
		for(int i = 0; i < copies; i++){
			float ypos;
			float xpos;
			GameObject score_point;
			xpos = UnityEngine.Random.Range(-2f, 2f);
			ypos = UnityEngine.Random.Range(-2f, 2f);
			score_point = Instantiate(points);
			score_point.transform.position = new Vector3(center.x + xpos, center.y + ypos, center.z);
		}
	}
}
