using UnityEngine;

public class BallCount : MonoBehaviour {

	//shows the balls left and ends the game when none are left
	public int nCount;
	public bool newCount;
	public GameObject endPanel;
	public UnityEngine.UI.Image[] digits; //array of the ball count displayed on screen
	public Sprite[] regNumbers = new Sprite[10];

	// Use this for initialization
	void Start () {
		newCount = true; //shows the starting count
	}
	
	// Update is called once per frame
	void Update () {
		if(newCount == true){
			if(nCount >= 0){
				int n = nCount;
				for(int i = 0; i < digits.Length; i++){ //writes every slot right to left so 9 reads 09
					digits[i].sprite = regNumbers[n % 10];
					n = n / 10;
				}
			}
			if(nCount <= 0){ //no balls left
				endPanel.SetActive(true); //shows the final score
			}
			newCount = false;
		}
	}
}
