/*
 * Runs the translation check on start; BackClicked loads the Setting scene.
 */
using UnityEngine;

public class About : MonoBehaviour {

	void Start () {
        TranslateHelper.CheckTranslate();
	}
	
	void Update () {
	
	}

    void BackClicked()
    {
        Application.LoadLevel("Setting");
    }

}
