/*
 * Creates and animates lightning bolts. Each bolt is a copy of the controller's lightning prefab,
 * turned to its Fitter direction, and iTween drives its length through LengthUpdate. GMirror and
 * GThorPlayer call SetTarget when a bolt reaches them, which stops the growth at that object.
 */
using UnityEngine;

public class GLightning : MonoBehaviour {

	/// <summary>
	/// Direction the bolt travels; GMirror reads it to pick the reflected direction.
	/// </summary>
	[HideInInspector]
	public Fitter LightDir;

	// Use this for initialization
	void Start () {
	}

    void Update()
    {
    }

	#region reception
	/// <summary>
	/// Spawns a bolt at start that grows toward target. The Z comes from the controller's
	/// local Z so the bolt sorts with the board.
	/// </summary>
	static public Transform GenerateSingleLightning(Vector2 target, Vector2 start, Transform parent, Fitter dir)
	{
		GThorController thor = GameBase.GetInst<GThorController>();
		tk2dSpriteAnimator light = Instantiate(thor.lightning) as tk2dSpriteAnimator;
		light.GetComponent<GLightning>().LightDir = dir;
		// Root bolts sit under the controller and are named "Lightning". Child bolts add "C" to
		// the parent's name, so every name keeps the "Lightning" prefix that the trigger handlers
		// filter on.
		if(parent == null)
		{
			light.transform.parent = thor.transform;
			light.gameObject.name = "Lightning";
		}
		else
		{
			light.transform.parent = parent;
			light.gameObject.name = parent.name + "C";
		}
		light.transform.position = new Vector3(start.x, start.y,thor.transform.localPosition.z);
		// Each step of the Fitter's integer value turns the bolt 90 degrees further clockwise;
		// value 1 gives 0 degrees.
		light.transform.eulerAngles = new Vector3(0, 0, ((int)dir-1)*-90);
		light.GetComponent<GLightning>().FlashTo(target);

		light.gameObject.SetActive(true);
		return light.transform;
	}

	/// <summary>
	/// Overload used for reflected bolts. The bolt grows from 70 to cellSize * (size + 1), for
	/// example 400 on a 3x3 grid of 100-unit cells, and relies on SetTarget to stop it.
	/// </summary>
	static public Transform GenerateSingleLightning(Vector2 start, Transform parent, Fitter dir)
	{
		GThorController thor = GameBase.GetInst<GThorController>();
		tk2dSpriteAnimator light = Instantiate(thor.lightning) as tk2dSpriteAnimator;
		light.GetComponent<GLightning>().LightDir = dir;
		if(parent == null)
		{
			light.transform.parent = thor.transform;
			light.gameObject.name = "Lightning";
		}
		else
		{
			light.transform.parent = parent;
			light.gameObject.name = parent.name + "C";
		}
		light.transform.position = new Vector3(start.x, start.y,thor.transform.localPosition.z);
		light.transform.eulerAngles = new Vector3(0, 0, ((int)dir-1)*-90);
		float size = thor.cellSize * (thor.size + 1);
		iTween.ValueTo(light.gameObject, iTween.Hash("name", "lightning","from", 70, "to", size, "easetype", "linear", "time", 0.2, "onupdate", "LengthUpdate", "onupdatetarget", light.gameObject));

		light.gameObject.SetActive(true);
		return light.transform;
	}

	/// <summary>
	/// Scale 1 on x equals a length of 400, so a length of 200 gives scale 0.5. The collider center
	/// follows the tip at local x = length.
	/// </summary>
	void LengthUpdate(float length)
	{
		GetComponent<tk2dSprite>().scale = new Vector3(length/400.0f, 1, 1);
		GetComponent<BoxCollider>().center = new Vector3(length, 0, 0);
	}

	public void FlashTo(Vector2 target)
	{
		float length = 400;
		// Equal x means a vertical run, so the y gap is used. For example, (0,-200) to (0,200)
		// gives a length of 400.
		if(target.x == transform.position.x)
		{
			length = Mathf.Abs(target.y - transform.position.y);
		}
		else
		{
			length = Mathf.Abs(target.x - transform.position.x);
		}
		iTween.ValueTo(gameObject, iTween.Hash("name", "lightning","from", 0, "to", length, "easetype", "linear", "time", 0.2, "onupdate", "LengthUpdate", "onupdatetarget", gameObject));
	}

	public void SetTarget(Vector2 target)
	{
		// Stops the growth tween so that its next LengthUpdate cannot overwrite the length set
		// here.
		iTween.StopByName("lightning");
		float length = 400;
		if(target.x == transform.position.x)
		{
			length = Mathf.Abs(target.y - transform.position.y);
		}
		else
		{
			length = Mathf.Abs(target.x - transform.position.x);
		}
		GetComponent<tk2dSprite>().scale = new Vector3(length/400.0f, 1, 1);
		GetComponent<BoxCollider>().center = new Vector3(length, 0, 0);
	}

	#endregion
}
