using UnityEngine;

public class set_uniform : MonoBehaviour {

	//used to set the background uniform color
	public Material[] uniform_colors;
	
	// Use this for initialization
	void Start () {
		uniform_colors = GetComponent<Renderer>().materials;
		for(int i = 0; i < uniform_colors.Length; i++){
			float r;
			string mat_name;
			float g;
			float b;
			// Renderer.materials gives instanced copies named like "name (Instance)", so the first
			// word is the prefix of the saved colour keys.
			mat_name = uniform_colors[i].name.Split(' ')[0];
			if(mat_name != "skin" && mat_name != "face" && mat_name != "transparent"){ //gets all material parts except skin, face, transparent
				r = PlayerPrefs.GetFloat(mat_name + "_r"); //gets all the colors for the material
				b = PlayerPrefs.GetFloat(mat_name + "_b");
				g = PlayerPrefs.GetFloat(mat_name + "_g");
				if(mat_name == "stick_mesh"){ 
					// This material takes its colour through _TintColor rather than the main
					// colour property.
					uniform_colors[i].SetColor("_TintColor", new Color(r, g, b, 255f));
				}
				else{
					uniform_colors[i].color = new Color(r, g, b, 255f);
				}
			}
		}
	}
}
