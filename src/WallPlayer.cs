using UnityEngine;

public class WallPlayer : MonoBehaviour {
	private Vector2 dragOffset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	 
	
	void OnTriggerEnter(Collider other) { 
		// While paused, hits and drags are ignored; after a crash, so are further hits.
		if (GameBase.GetInst<WallController>().Status==GameStatus.Pause || GameBase.GetInst<WallController>().Status==GameStatus.GameOver)
			return;
	    if (other.gameObject.name.StartsWith("Wall")){
			GameBase.GetInst<WallController>().Crash();
			this.GetComponent<tk2dSprite>().SetSprite("caveman_afraid");
			iTween.ShakePosition(gameObject,iTween.Hash("y",10,"time",.3));
		}
	}
	 
	 void OnDrag(DragGesture gesture){
		if (GameBase.GetInst<WallController>().Status==GameStatus.Pause)
			return;
		// The grab offset is taken once per drag so the sprite keeps its distance from the finger
		// instead of jumping under it.
		if (gesture.Phase == ContinuousGesturePhase.Started)
			dragOffset = this.transform.position - Camera.main.ScreenToWorldPoint(gesture.StartPosition);
		
		Vector3 pos=Camera.main.ScreenToWorldPoint(gesture.Position);
		this.transform.position=new Vector3(pos.x+dragOffset.x,pos.y+dragOffset.y,this.transform.position.z);
	 }
}
