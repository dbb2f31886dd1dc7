/*
 * Carries one SendMessage call across a scene load. SendMessage stores the target object and
 * method names in statics and loads the level. OnLevelWasLoaded then delivers the message once and
 * clears both names.
 */
using UnityEngine;

public class CrossSceneMessage : MonoBehaviour {
	
	private static string objStr=null;
	private static string msgStr=null;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnLevelWasLoaded(int level) {
		if (!string.IsNullOrEmpty(objStr) && !string.IsNullOrEmpty(msgStr)) {
			GameObject.Find(objStr).SendMessage(msgStr);
			objStr = null;
			msgStr = null;
		}
	}
	
	public static void SendMessage(string level,string gameobject,string msg) {
		objStr = gameobject;
		msgStr = msg;
		Application.LoadLevel(level);
	}
	
	
}
