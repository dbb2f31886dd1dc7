/*
 * Reflects a lightning bolt that reaches this mirror. The incoming bolt is cut to end at the
 * mirror, and a new bolt is spawned at the mirror, parented to the incoming one. The new bolt's
 * heading is chosen from the mirror's 45 or 135 degree angle.
 */
using UnityEngine;

public class GMirror : MonoBehaviour {

	
	// Use this for initialization
	void Start () {	
	
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
    {
        // Only a bolt with no child reacts, so each bolt reflects at most once; the spawned child
        // makes its parent fail this test from then on.
        if (other.gameObject.name.StartsWith("Lightning") && other.transform.childCount == 0)
        {
            // Skips a bolt whose origin truncates to this mirror's position, which is the bolt
            // this mirror just spawned.
            if ((int)other.transform.position.x != (int)transform.position.x || (int)other.transform.position.y != (int)transform.position.y)
            {
                GLightning glight = other.gameObject.GetComponent<GLightning>();
                glight.SetTarget(transform.position);
                switch (glight.LightDir)
                {
                    // At 45 degrees Bottom becomes Left, Top becomes Right, Left becomes Bottom
                    // and Right becomes Top. Any other angle gives the opposite turn in each case.
                    case Fitter.Bottom:
                        if (Mathf.RoundToInt(transform.localEulerAngles.z) == 45)
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Left);
                        else
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Right);
                        break;
                    case Fitter.Top:
                        if (Mathf.RoundToInt(transform.localEulerAngles.z) == 45)
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Right);
                        else
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Left);
                        break;
                    case Fitter.Left:
                        if (Mathf.RoundToInt(transform.localEulerAngles.z) == 45)
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Bottom);
                        else
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Top);
                        break;
                    case Fitter.Right:
                        if (Mathf.RoundToInt(transform.localEulerAngles.z) == 45)
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Top);
                        else
                            GLightning.GenerateSingleLightning(transform.position, glight.transform, Fitter.Bottom);
                        break;
                }
            }
        }
	}
}
