using UnityEngine;

public class start_target : MonoBehaviour {

	// Use this for initialization
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called from the UI to load the play scene.
	/// </summary>
	public void start_game(){
		Application.LoadLevel("TargetShoot");
	}
}
