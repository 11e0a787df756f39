using UnityEngine;

public class TimeDestroy : MonoBehaviour {

	//used to destroy ball when it reaches the end of the field. Also sets the score. 
	private Transform goalRef;
	public float endTime;
	public bool deadSwitch;
	public bool is_tutorial;
	public GameObject regExplode;
	public GameObject groundBounce;
	public GameObject centExplode;
	public GameObject postHit;
	public GameObject extraBall;
	public GameObject bHouse;
	public GameObject sickSnipe;
	private GameObject bonusPlayer;
	private string tarState;
	private string whereTarHit;
	private GameObject plusOne;
	private GameObject plusTwo;
	private GameObject plusFive;
	private GameObject plusTen;
	private string streak;
	private Vector3 pointsSpawn;
	private int scoreInc;
	private GameObject theScore;
	private GameObject ballCount;
	private int sMult;
	private bool bounceHouse;
	private int bounce_houses;
	private int sick_snipes;
	private float newPostTime;

	/// <summary>
	/// Points: centre 10, 1-Ring 5, 2-Ring 2, 3-Ring 1, times multiply, ×2 after a ground bounce,
	/// and × streakMult. A centre hit with multiply 2, a bounce and rippin gives 10 × 2 × 2 × 5 =
	/// 200.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Target") {
			theScore.GetComponent<Score>().pointSpawn = transform.position;
			streak = theScore.GetComponent<Score>().streak;
			sMult = theScore.GetComponent<Score>().multiply; //gets the multiplier
			if(bounceHouse == true){ //if the player did a bounce house then increase the multiplier accordingly
				sMult *= 2;
				theScore.GetComponent<Score>().temp_multiply = 2;
			}
			sMult *= theScore.GetComponent<Score>().streakMult; //multiplies the multiplier by the streakmult
			tarState = collision.gameObject.transform.parent.gameObject.GetComponent<Target>().state; //gets the target state
			// A target in hit or shattered state scores nothing, but the ball is still destroyed
			// and a bounce is still counted.
			if(tarState != "shattered" && tarState != "hit"){ //if the target wasn't already hit then set the score according to which ring was hit
				collision.gameObject.transform.parent.gameObject.GetComponent<Target>().state = "hit";
				pointsSpawn = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				if(collision.gameObject.name == "Center"){ //if center was hit give an extra ball, increase the multiplier, and spawn a sick snipe. 
					Instantiate(centExplode).transform.position = collision.transform.position;
					theScore.GetComponent<Score>().ringHit = "center";
					scoreInc = 10;
					Instantiate(extraBall).transform.position = new Vector3(pointsSpawn.x,pointsSpawn.y-2f,pointsSpawn.z);
					// The ball count is capped at 99.
					if(ballCount.GetComponent<BallCount>().nCount < 99){
						ballCount.GetComponent<BallCount>().newCount = true;
						ballCount.GetComponent<BallCount>().nCount++;
					}
					theScore.GetComponent<Score>().middle = true;
					bonusPlayer.GetComponent<Playlist>().bonuses.Add(sickSnipe);
					sick_snipes++;
					if(is_tutorial == false){
						PlayerPrefs.SetInt("Sick_Snipe", sick_snipes);
					}
				}
				else{ //if a ring was hit spawn an explosion where the ball spawned and set the score for that ring.
					Instantiate(regExplode).transform.position = transform.position;
					whereTarHit = collision.gameObject.name;
					// Any other collider name adds 0 points, since scoreInc was never set on this
					// ball.
					switch(whereTarHit){
						case "3-Ring":
							theScore.GetComponent<Score>().ringHit = "ring3";
							scoreInc = 1;	
							break;
						case "2-Ring":
							theScore.GetComponent<Score>().ringHit = "ring2";
							scoreInc = 2;	
							break;
						case "1-Ring":
							theScore.GetComponent<Score>().ringHit = "ring1";		
							scoreInc = 5;				
							break;
					}
				}
				// Score applies streak levels, stats and the display on its next Update.
				theScore.GetComponent<Score>().nScore += scoreInc*sMult; //increase the score
				theScore.GetComponent<Score>().pointStreak += scoreInc*sMult; //increase the streak
				theScore.GetComponent<Score>().newScore = true; //sets that a new score has been given
			}
			if(bounceHouse == true){ //spawns bounce house sticker
				bounce_houses++;
				if(is_tutorial == false){
					PlayerPrefs.SetInt("Bounce_House", bounce_houses);
				}
				else{
					GameObject stickers = GameObject.Find("Canvas");
					stickers.GetComponent<tutorial_manager>().bounced = true;
				}
				bonusPlayer.GetComponent<Playlist>().bonuses.Add(bHouse);
				bounceHouse = false;				
			}
			Destroy(gameObject); //destroys the ball when it hits the target
		}
		else if (collision.gameObject.tag == "Posts" && Time.time > newPostTime){ //creates a burst when the ball hits the posts
			newPostTime = Time.time + 0.3f;
			if(transform.position.z < goalRef.transform.position.z + 1f){
				Instantiate(postHit).transform.position = transform.position;
			}
		}
		else if(collision.gameObject.tag == "Ground"){ //displays groundBounce and sets bounceHouse to true in preperation of hitting the target next
			// Stays set for the rest of this ball's flight, so several ground contacts still give
			// one ×2.
			bounceHouse = true;
			Instantiate(groundBounce).transform.position = transform.position;
		}
	}
	// Use this for initialization
	void Start () {
		// Loaded so these counters continue from the saved totals.
		bounce_houses = PlayerPrefs.GetInt("Bounce_House");
		sick_snipes = PlayerPrefs.GetInt("Sick_Snipe");
		goalRef = GameObject.Find("GoalRef").transform;
		theScore = GameObject.Find("Score");
		ballCount = GameObject.Find("BallCount");
		bonusPlayer = GameObject.Find("Bonus Player");
		// Copied from Score, replacing any value set in the inspector.
		is_tutorial = theScore.GetComponent<Score>().is_tutorial;	
	}
	
	// Update is called once per frame
	void Update () {
		// A ball that does not reach the target within 2 seconds of launch is a miss. It uses up a
		// ball, resets multiply and pointStreak, and makes Score refresh.
		if (deadSwitch == true) { //destroys the ball once it reaches the end
			if (endTime < Time.time) { //if time is up
				ballCount.GetComponent<BallCount>().newCount = true;
				ballCount.GetComponent<BallCount>().nCount--;
				theScore.GetComponent<Score>().multiply = 1; //reset multiplier .. etc
				theScore.GetComponent<Score>().pointStreak = 0;
				theScore.GetComponent<Score>().miss = true;
				theScore.GetComponent<Score>().newScore = true;
				Destroy (gameObject);
			}
		}
	}
	/// <summary>
	/// Each copy is placed up to 2 units from center in x and y.
	/// </summary>
	void randomGen(GameObject points, Vector3 center, int copies){ //spawns a number of point images around the given center
		for(int i = 0; i < copies; i++){
			float ypos;
			float xpos;
			GameObject scorePoint;
			xpos = UnityEngine.Random.Range(-2f, 2f);
			ypos = UnityEngine.Random.Range(-2f, 2f);
			scorePoint = Instantiate(points);
			scorePoint.transform.position = new Vector3(center.x + xpos, center.y + ypos, center.z);
		}
	}
}
