/*
 * Result panel shown after a game. ShowScore plays a sound, slides the panel in to x 0, turns the
 * score and the online high score into a beat percentage and, in Normal mode, saves a new best
 * locally and online. Restart slides it out and restarts the game, Next and Menu change scene, and
 * the share methods reuse the stored score and percentage. Inst holds the last panel awakened.
 */
using UnityEngine;

public class GameScore : MonoBehaviour {
    public tk2dTextMesh ScoreTxt;
    public tk2dTextMesh BeatTxt;
    public tk2dTextMesh TitleTxt;
    public tk2dSprite NewRecoredSprite;
    public AudioClip Sound;
    public static GameScore Inst;
    string per;
    int curScore;

    void Awake()
    {
        Inst = this;
        TitleTxt.text = DataHelper.titles[Application.loadedLevel - GamesList.levelOffset];
        
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    void Restart()
    {
        Debug.Log("ff");
        iTween.MoveTo(gameObject, iTween.Hash("x", -1000));
        GameBase.GetInst<GameBase>().GameStart();
    }

    void Next()
    {
        // Integer Random.Range excludes the maximum, so the pick runs from levelOffset to
        // levelCount - levelOffset - 1 and can reload the current game.
        Application.LoadLevel(Random.Range(GamesList.levelOffset, Application.levelCount - GamesList.levelOffset));
    }

    void Menu()
    {
        Application.LoadLevel("Games");
    }
    public void ShowScore(int score)
    {
        AudioHelper.Play(Sound);

        ScoreTxt.text = score.ToString();
        curScore = score;
        // The online high score is keyed by the level index as a string, the same key SetScore
        // uploads under below.
        int highScore = NetWorkHelper.GetScore(Application.loadedLevel.ToString());        
        // per and curScore are kept so a later share can quote them.
        this.per = GameScoreList.GetBeatString(score, highScore);
        
        iTween.MoveTo(gameObject,iTween.Hash("x",0));
        if (GameBase.Mode == GameMode.Normal)
        {
            BeatTxt.text = TranslateHelper.GetTranlatedString("You beat") + TranslateHelper.GetTranlatedString(" ") + per + TranslateHelper.GetTranlatedString(" ") + TranslateHelper.GetTranlatedString("players");
            int lastScore = DataHelper.GetScore(Application.loadedLevel);
            // Only a strictly higher score is a record; a tie keeps the old best and hides the
            // badge.
            if (score > lastScore)
            {
                DataHelper.SetScore(Application.loadedLevel, score);             
                // The upload runs as a coroutine on this component, so ShowScore does not wait for
                // it.
                StartCoroutine(NetWorkHelper.SetScore(Application.loadedLevel.ToString(), score));   
                NewRecoredSprite.gameObject.SetActive(true);
            }
            else
            {
                NewRecoredSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            // Other modes hide both the beat text and the record badge and save nothing.
            BeatTxt.gameObject.SetActive(false);
            NewRecoredSprite.gameObject.SetActive(false);        
        }
        // Range(0,2) yields 0 or 1, so an interstitial is requested on about half of the results.
        if( Random.Range(0,2) == 0 )
        {
            AdsController.ShowInterstitial();            
        }
    }

    void ShareF()
    {
        // ShareF and ShareT differ only in the channel type: 5 or 6 for Chinese, 0 or 1 otherwise.
        if (TranslateHelper.language == SystemLanguage.Chinese)
        {
            Share(5);
        }
        else
        {
            Share(0);
        }
    }

    void ShareT()
    {
        if (TranslateHelper.language == SystemLanguage.Chinese)
        {
            Share(6);
        }
        else
        {
            Share(1);
        }
    }

    void Share(int type)
    {
        // Both texts are built but only the current language's one is sent; the Chinese format
        // places the title before the score.
        string engS = string.Format("I've got {0} in {1} of Brain Gym Exercises, beat {2} players.", curScore, TranslateHelper.GetTranlatedString(DataHelper.titles[Application.loadedLevel - GamesList.levelOffset]), per);
        string chiS = string.Format("我在右脑训练课----{0}获得了{1}分，打败了{2}的对手。", TranslateHelper.GetTranlatedString(DataHelper.titles[Application.loadedLevel - GamesList.levelOffset]), curScore, per);
        string url = TranslateHelper.language == SystemLanguage.Chinese ? "http://share.example/static/redirect.html" : "https://store.example/app/brain-training";
        string s = TranslateHelper.language == SystemLanguage.Chinese ? chiS : engS;
        PluginsHelper.GetPlugin().SocialShare(type, s, url, TranslateHelper.GetTranlatedString("Please add your account to the device's settings first!"), TranslateHelper.GetTranlatedString("Setting"), TranslateHelper.GetTranlatedString("OK"));
        PluginsHelper.GetPlugin().LogEvent("SocialShare", "Score");
    }


}
