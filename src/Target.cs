using UnityEngine;


/// <summary>
/// Moves only while a streak is active. State goes idle, then hit (set by TimeDestroy), then
/// shattered, then the object is destroyed.
/// </summary>
public class Target : MonoBehaviour {
	
	public string state;
	public Transform middlePiece;
	private float deadTime;
	private float deadDelay;
	private float newTime;
	private float newDelay;
	private GameObject gameController;
	private Transform goalRef;
	private Transform topRight;
	private Transform topLeft;
	private Transform bottomLeft;
	private Transform bottomRight;
	private Vector3 fDirection;
	private string streak;
	private string pStreak;
	private Rigidbody[] pieces;
	private float rightBound;
	private float leftBound;
	private float topBound;
	private float bottomBound;
	private float randXOffset;
	private float randYOffset;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private Vector3 endX;
	private Vector3 endY;
	private Vector3 endXY;
	private Vector3 moveEnd;
	private Vector3 moveStart;
	private float distLeft;
	private float distRight;
	private float distTop;
	private float distBottom;
	private float moveSpeed;
	private string move;
	private GameObject score;

	// Use this for initialization
	void Start () {
		startPoint = transform.position;
		score = GameObject.Find("Score");
		streak = score.GetComponent<Score>().streak;
		pStreak = streak;
		gameController = GameObject.Find("Game Controller");
		goalRef = GameObject.Find("GoalRef").transform;
		topRight = GameObject.Find("Top Right").transform;
		topLeft = GameObject.Find("Top Left").transform;
		bottomLeft = GameObject.Find("Bottom Left").transform;
		bottomRight = GameObject.Find("Bottom Right").transform;
		newDelay = 2;
		pieces = gameObject.GetComponentsInChildren<Rigidbody>();
		deadDelay = 2;
		state = "idle";
		moveSpeed = 1;

		// The bounds come from the corner markers: top and bottom y from Top Right and Bottom
		// Right, right x from Bottom Right, left x from Bottom Left.
		topBound = topRight.position.y;
		bottomBound = bottomRight.position.y;
		rightBound = bottomRight.position.x;
		leftBound = bottomLeft.position.x;
		resetParameters();
		newPath();
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (state){
			// Runs for one frame only: the pieces fall, the controller spawns the next target
			// after 2 seconds, and this one is destroyed 2 seconds later.
			case "hit": //if hit by bullet
				foreach(Rigidbody piece in pieces){ //makes pieces fall
					piece.useGravity = true;
				}
				deadTime = Time.time + deadDelay; //sets self destruct time
				newTime = Time.time + newDelay; //sets when new target should spawn
				state = "shattered";
				gameController.GetComponent<GameController>().newTarget = true; //sets new target in game controller to true
				gameController.GetComponent<GameController>().newTargetTime = Time.time + newDelay; //sets time for new target to spawn
				break;
			case "shattered":
				if(Time.time > deadTime){ //checks to see if time for self destruct has passed
					Destroy(gameObject);
				}
				break;
			case "idle":
				streak = score.GetComponent<Score>().streak; //gets the streak
				if(streak != "none"){ //while a streak
					// The streak level changed since the last frame, so a path for the new level
					// starts from the current position.
					if(streak != pStreak){
						newPath(); //checks for a new pattern
					}
					switch(move){
						case "end":
							// Arrival counts within 0.1 units. Each frame moves moveSpeed ×
							// deltaTime, e.g. 2 × 0.016 ≈ 0.03.
							if((transform.position - endPoint).magnitude < 0.1f){
								// ripSesh picks a fresh path at every arrival; the other levels
								// shuttle between start and end.
								if(streak == "ripSesh"){
									resetParameters(); //spawns target in a new spot
									newPath(); //generates a new patter
								}
								else{
									move = "start"; //switches to moving to back to start
								}
							}
							else{
								transform.position = transform.position + moveEnd*Time.deltaTime*moveSpeed; //moves to end point
							}
							break;
						case "start":
							if((transform.position - startPoint).magnitude < 0.1f){
								if(streak == "ripSesh"){
									resetParameters(); //spawns target in a new spot
									newPath(); //generates a new patter
								}
								else{
									move = "end"; //switches to moving to the end point
								}
							}
							else{
								transform.position = transform.position + moveStart*Time.deltaTime*moveSpeed; //moves to start position
							}
							break;
					}
				}
				
				break;		
		}
		// Saved after the switch so a level change is seen on exactly one frame.
		pStreak = streak; //saves the current streak

	}
	/// <summary>
	/// With streak "none" the end point is left as it was.
	/// </summary>
	void newPath(){ //generates a new path
		int pathInt;
		switch(streak){
			case "chillin":
				endPoint = endX; 
				moveSpeed = 1;
				break;
			case "rippin":
				endPoint = endY;
				moveSpeed = 2;
				break;
			case "ripSesh":
				// Rounding a value in 0 to 2.49 gives 0 about 20% of the time and 1 or 2 about 40%
				// each.
				pathInt = Mathf.RoundToInt(Mathf.Round(Random.Range(0f,2.49f)));
				switch(pathInt){
					case 0:
						endPoint = endX;
						moveSpeed = 2;
						break;
					case 1:
						endPoint = endY;
						moveSpeed = 2;
						break;
					case 2:
						endPoint = endXY;
						moveSpeed = 2;
						break;
				}	
				break;
		}
		// Expects endPoint to differ from the current position, since each direction is divided by
		// its length.
		startPoint = transform.position;
		moveEnd = endPoint - startPoint;
		moveEnd = moveEnd/moveEnd.magnitude;
		moveStart = startPoint - endPoint;
		moveStart = moveStart/moveStart.magnitude;
		move = "end";
	}
	/// <summary>
	/// The ends lie on the farther bound on each axis, e.g. x = 1 with bounds -5 and 4 gives endX.x
	/// = -5. endXY is the far corner made from both.
	/// </summary>
	void resetParameters(){ //resets location parameters
		randXOffset = 0;
		randYOffset = 0;
		distLeft = Mathf.Abs(transform.position.x - leftBound);
		distRight = Mathf.Abs(transform.position.x - rightBound);
		if(distRight > distLeft){
			endX = new Vector3(rightBound + randXOffset, transform.position.y, transform.position.z);
		}
		else{
			endX = new Vector3(leftBound - randXOffset, transform.position.y, transform.position.z);
		}
		distTop =Mathf.Abs(transform.position.y - topBound);
		distBottom = Mathf.Abs(transform.position.y - bottomBound);
		if(distTop > distBottom){
			endY = new Vector3(transform.position.x, topBound - randYOffset, transform.position.z);
		}
		else{
			endY = new Vector3(transform.position.x, bottomBound + randYOffset, transform.position.z);
		}
		
		endXY = new Vector3(endX.x, endY.y, transform.position.z);
		endPoint = endY;
	}
}
