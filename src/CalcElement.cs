/*
 * Shows a text value, or the unknown-factor sprite when SetText gets null.
 */
using UnityEngine;

public class CalcElement : MonoBehaviour {
	public TextMesh Text;
	public tk2dSprite UnknownFactor;

	void Start () {
	
	}

	void Update () {
	
	}

	public void SetText(string str)
	{
		// With null the text is hidden but keeps its old string.
		UnknownFactor.gameObject.SetActive(str==null);
		Text.gameObject.SetActive(str!=null);
		if(str!=null)
		{
			Text.text = str;
		}

	}
}
