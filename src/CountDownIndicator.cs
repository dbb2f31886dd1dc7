/*
 * Runs a three-second countdown, then calls GameStart on the game instance. Awake stores this
 * component in the static Inst, so the last one awakened is the one other screens reach;
 * ShowCountDown starts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class CountDownIndicator : MonoBehaviour {
    private const string prefix = "countD_";
    public GameObject Indicator;
    public tk2dSprite NumSprite;
    public AudioClip[] Sounds;
    public static CountDownIndicator Inst;

    void Awake()
    {
        Inst = this;
    }

    public void ShowCountDown()
    {
        StartCoroutine(CallCountDown());
    }

    IEnumerator CallCountDown()
    {              
        for (int i = 3; i > 0; i--)
        {
            // Stopping the named tween first lets each step restart the shrink from scale 2
            // instead of stacking tweens.
            iTween.StopByName("countDownScale");
            Indicator.SetActive(true);
            NumSprite.SetSprite(prefix + i);
            Indicator.transform.localScale = new Vector3(2, 2, 1);
            iTween.ScaleTo(Indicator, iTween.Hash("name", "countDownScale", "x", 1, "y", 1, "time", 0.9, "easetype", "linear"));
            // i runs 3, 2, 1, so Sounds[0], Sounds[1] and Sounds[2] play per step and Sounds[3] at
            // the end; four clips are needed.
            AudioHelper.Play(Sounds[3 - i ]);
            yield return new WaitForSeconds(1);
        }
        AudioHelper.Play(Sounds[3]);
        Indicator.SetActive(false);
        GameBase.GetInst<GameBase>().GameStart();


    }
}
