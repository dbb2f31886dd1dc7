using UnityEngine;

public class HighScoreIndicator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateScore ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void UpdateScore(){
		// The high score is keyed by the index of the loaded scene, which matches the index used
		// by GamesList.
		gameObject.GetComponent<TextMesh> ().text = DataHelper.GetScore (Application.loadedLevel).ToString();
	}
}
