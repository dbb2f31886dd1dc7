/*
 * An emitter at the grid edge. When attacking, it fires a bolt through the controller unless it
 * carries the goal sprite. It judges a bolt that ends on it as right if it is the goal emitter and
 * wrong otherwise.
 */
using UnityEngine;

public class GThorPlayer : MonoBehaviour {

	[HideInInspector]
	public Fitter LightDir;
	
	/// <summary>
	/// The goal emitter cannot fire. Any other emitter turns opaque, plays the attack animation and
	/// passes its local position and inward direction to ThorAttack.
	/// </summary>
	void CavemanAttack()
	{
		if(transform.Find("Sprite").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "Comp 3_00001")
			return;
		transform.Find("Sprite").GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().Play("caveman_attack");

		GameBase.GetInst<GThorController>().ThorAttack (new Vector2(transform.localPosition.x, transform.localPosition.y), LightDir);
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.StartsWith("Lightning") && other.transform.childCount == 0)
        {
            // Skips a bolt whose origin truncates to this emitter's position, such as the bolt it
            // fired itself.
            if ((int)other.transform.position.x != (int)transform.position.x || (int)other.transform.position.y != (int)transform.position.y)
            {
                GLightning glight = other.gameObject.GetComponent<GLightning>();
                glight.SetTarget(transform.position);
                if (transform.Find("Sprite").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "Comp 3_00001")
                {
                    transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().Play("dino_hurt");
                    GameBase.GetInst<GThorController>().ShowRight();
                }
                else
                {
                    transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().Play("caveman_hurt");
                    GameBase.GetInst<GThorController>().ShowWrong();
                }
            }
        }
    }
}
