/*
 * Sends each tile click to MatrixController, first making a correct tile opaque.
 */
using UnityEngine;

public class HideTile : MonoBehaviour {
	public bool IsCorrect;
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnMouseDown()
	{
		// Opaque tiles ignore clicks, so a revealed correct tile reports only once.
		if(gameObject.GetComponent<tk2dSprite>().color.a != 1)
		{
			if(IsCorrect)
			{
				gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			}
			GameBase.GetInst<MatrixController>().Click(IsCorrect);
		}
	}
}
