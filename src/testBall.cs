using UnityEngine;

public class testBall : MonoBehaviour {

	private Transform goalRef;
	private float shotSpeed;
	private float timeToGoal;
	private float finalY;
	private float finalX;
	private Transform shotRef;
	public bool is_tutorial;
	public bool is_ready;
	private Vector3 launchPos;
	private Transform thePlayer;
	private PlayerControl player;
	private TimeDestroy deathTimer;
	private string state = "idle";
	private Vector2 startPos;
	private Vector2 endPos;
	private Vector2 launchVect;
	// Use this for initialization

	void Start () {
		goalRef = GameObject.Find("GoalRef").transform;
		shotSpeed = 20f;
		thePlayer = transform.parent.root;
		launchPos = new Vector3 (2.1f, 4.4f, -0.4f);
		shotRef = thePlayer.Find("Shot Reference").gameObject.transform;
		is_tutorial = thePlayer.GetComponent<PlayerControl>().is_tutorial;
		is_ready = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Only the first touch is read, and input stops once the ball is launched.
		if(Input.touchCount > 0 && state != "launched"){ //get the touch
			Touch touch = Input.GetTouch(0);
			switch(touch.phase){
			case TouchPhase.Began: //first touch
				startPos = touch.position;
				break;
			case TouchPhase.Ended: //finished the touch
				endPos = touch.position;
				// Swipes of 5 pixels or less are ignored.
				if((endPos - startPos).magnitude > 5){
					if(is_tutorial){
						if(is_ready){
							launchVect = endPos - startPos;
							// The tutorial divides x by 100 instead of 110. At sensitivity 1, a
							// swipe of (220, 250) gives (2.2, 2) here and (2, 2) in play.
							launchVect.x = launchVect.x/100f;
							launchVect.y = launchVect.y/125f;
							launchVect *= PlayerPrefs.GetFloat("sensitivity"); //adjusts the power of your shots to the sensitivity in the playerprefs. Can be adjusted in settings
							// Downward swipes have their vertical speed scaled up by 2.25.
							if(launchVect.y < 0){
								launchVect = new Vector2(launchVect.x, launchVect.y*2.25f);
							}
							thePlayer.GetComponent<PlayerControl>().state = "shoot";
							state = "shooting";
						}
					}
					else{
						launchVect = endPos - startPos;
						launchVect.x = launchVect.x/110f;
						launchVect.y = launchVect.y/125f;
						launchVect *= PlayerPrefs.GetFloat("sensitivity");//adjusts the power of your shots to the sensitivity in the playerprefs. Can be adjusted in settings
						if(launchVect.y < 0){
							launchVect = new Vector2(launchVect.x, launchVect.y*2.25f);
						}
						thePlayer.GetComponent<PlayerControl>().state = "shoot";
						state = "shooting";
					}
				}
				break;
			}
		}
		if(state == "shooting"){
			// Launch waits until the ball is more than 7.2 units from the shot reference.
			if((shotRef.position - transform.position).magnitude > 7.2f){ //once ball reaches shot point it switches to be launched. 
				state = "launch"; 
				thePlayer.GetComponent<PlayerControl>().state = "NoBall"; //switches player controls off
				thePlayer.GetComponent<PlayerControl>().newBallTime = Time.time + 1; //switches back player controls after delay. 
			}
		}
		else if(state == "launched"){ //destroys this script once it's launched but does not destroy the game object
			// Flight time is the z distance over shotSpeed, and 4.905 is half of gravity. For 10
			// units, t = 0.5 and the drop is about 1.23.
			timeToGoal = Mathf.Abs(transform.position.z - goalRef.position.z)/shotSpeed;
			finalY = launchVect.y*timeToGoal - 4.905f*timeToGoal*timeToGoal + transform.position.y;
			finalX = launchVect.x*timeToGoal + transform.position.x;
			Destroy(this);
		}
	}
	/// <summary>
	/// Velocity is set in the physics step, with forward speed fixed at 20. TimeDestroy counts a
	/// miss if the ball is still alive 2 seconds later.
	/// </summary>
	void FixedUpdate(){
		if(state == "launch"){ //launches the ball
			GetComponent<TrailRenderer>().enabled = true;
			// Detached so it stops following the player.
			transform.parent = null;
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().velocity = new Vector3(launchVect.x, launchVect.y, shotSpeed);
			GetComponent<TimeDestroy>().deadSwitch = true;
			GetComponent<TimeDestroy>().endTime = Time.time + 2;
			state = "launched";

		}
	}

}
