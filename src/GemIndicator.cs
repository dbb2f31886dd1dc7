using UnityEngine;

public class GemIndicator : MonoBehaviour {

	/// <summary>
	/// Refers to the last instance whose Awake ran.
	/// </summary>
	public static GemIndicator Inst;
	
	// Use this for initialization
	void Start () {
		UpdateGem ();
	}
	
	void Awake(){
		Inst = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateGem(){
		// Shows the current gem count; other code calls this through Inst after the count changes.
		gameObject.GetComponent<TextMesh> ().text = DataHelper.GetStone ().ToString();
	}
}
