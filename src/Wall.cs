/*
 * Slides the two wall halves to local x = 0 and tells WallController through WallClosed when the
 * right half arrives. Reset moves the halves back to x = -700 and 700.
 */
using UnityEngine;

public class Wall : MonoBehaviour {

    public GameObject LeftWall;
    public GameObject RightWall;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Close()
    {
        // Close time falls as the level rises. At level 5, FreeStyle gives 2 - 0.5 = 1.5 s, and
        // other modes give 2 - 5/40 = 1.875 s.
        double closeTime = 2 - GameBase.GetInst<WallController>().level / 10.0f;
        if (GameBase.Mode != GameMode.FreeStyle)
            closeTime = 2 - GameBase.GetInst<WallController>().level / 40.0f;
        iTween.MoveTo(LeftWall, iTween.Hash("name", "wall", "x", 0, "islocal", true, "easetype", "linear", "time", closeTime));
        iTween.MoveTo(RightWall, iTween.Hash("name", "wall", "x", 0,"islocal", true, "easetype", "linear", "time", closeTime, 
			"oncomplete", "WallClosed", "oncompletetarget", GameBase.GetInst<WallController>().gameObject));
    }
    public void Reset()
    {
        LeftWall.transform.localPosition = new Vector3(-700, LeftWall.transform.localPosition.y, LeftWall.transform.localPosition.z);
        RightWall.transform.localPosition = new Vector3(700, LeftWall.transform.localPosition.y, LeftWall.transform.localPosition.z);
    }
}
