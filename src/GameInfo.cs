/*
 * Drives the pre-game info panel in each game scene. Awake fills the thumbnail, title and rule
 * text from the loaded level index, reads the lock state and hides the banner ad. GameStart either
 * begins the countdown or, while locked, opens a share dialog whose SocialShare callback unlocks
 * the game; Unlock is a second path that subtracts 50 stones instead. The locked flag and both
 * lock button sprites are always changed together.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour {
    public TextMesh HighScoreText;
    public TextMesh[] InfoTexts;
    public tk2dSprite Thumbnail;
    public tk2dTextMesh TitleText;
    public tk2dSprite btnLock;
    public tk2dSprite btnLockPress;
    bool locked;

    /// <summary>
    /// Four lines per game, nine games, indexed by level minus GamesList.levelOffset, so the order
    /// must follow the scene order; string.Empty leaves the last text blank.
    /// </summary>
    static List<List<string>> infoStrs = new List<List<string>> (){new List<string>{"Rule: Run faster than the dinosaur",
       "Be careful when the map spins.",
        "Benefits: sense of direction, reaction",
        "speed, concentration"},
        new List<string>{"Rule: Find out all the Stone Age",
       "humans hidden in the rooms.",
        "Benefits: Immediate memory, recall",
        "ablility, sense of 3d"},
        new List<string>{"Rule: Compare the values, touch the",
      "bigger one or equal sign.",
        "Benefits: Computing, fast compare,",
        "basic math"},
        new List<string>{"Rule: Remember the order and prick",
       "the bubbles with the order.",
        "Benefits: Immediate memory, number",
        "recall, concentration"},
        new List<string>{"Rule: Choose the right number or sign",
      "to finish the equation.",
        "Benefits: Fast calculations, computing, ",
        "basic math"},
        new List<string>{"Rule: Dinosaur will eat the meat in",
       "the grid, calculate the remaining meat.",
        "Benefits: Picturing, organization,",
        "imagining"},
        new List<string>{"Rule: Drag Stone Age human to safe",
      "space, to escaped rock attack.",
        "Benefits: Reaction speed, concentration",
        string.Empty},
        new List<string>{"Rule: Rock paper scissors, follow the",
       "hint dinosaur gives.",
        "Benefits: Fast thinking, brain work,",
        "brain shift"},
        new List<string>{"Rule: Remember locations of the",
       "reflectors to lightning strike dinosaur.",
        "Benefits: Position memory, problem",
        "solving, recall ability"}
    };


	void Awake () {
        // Names are zero-padded to two digits, e.g. level 7 gives thumb_07 and level 12 stays
        // thumb_12.
        Thumbnail.SetSprite("thumb_" + Application.loadedLevel.ToString().PadLeft(2, '0'));
        // Keeps y and z but centres the panel at x 0, the position GameStart later slides away
        // from.
        gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, transform.localPosition.z);
        // The game index is the level minus levelOffset and must fall within the nine entries of
        // infoStrs and the titles list.
        SetInfoText(infoStrs[Application.loadedLevel - GamesList.levelOffset]);
        TitleText.text = DataHelper.titles[Application.loadedLevel - GamesList.levelOffset];
        this.locked = DataHelper.CheckLock(Application.loadedLevel - GamesList.levelOffset);
        if (locked)
        {
            // While locked, both lock buttons show a share icon chosen by language, the
            // icon_weichat sprite for Chinese and icon_fb otherwise.
            if (TranslateHelper.language == SystemLanguage.Chinese)
            {
                this.btnLock.SetSprite("icon_weichat");
                this.btnLockPress.SetSprite("icon_weichat");
            }
            else
            {
                this.btnLock.SetSprite("icon_fb");
                this.btnLockPress.SetSprite("icon_fb");
            }
        }
        AdsController.HideBanner();
	}
	
	void Update () {
	
	}

    void Exit()
    {
        Application.LoadLevel("Games");
    }

    /// <summary>
    /// Copies line i into InfoTexts[i], so InfoTexts needs at least as many elements as the list
    /// has lines, four here.
    /// </summary>
    public void SetInfoText(List<string> txt)
    {
        for (int i = 0; i < txt.Count; i++)
        {
            InfoTexts[i].text = txt[i];
        }

    }

    void GameStart()
    {
        // Locked games go to the share prompt; otherwise the panel slides to x -1000 and the
        // countdown, which starts the game when it ends, begins.
        if (locked)
        {
            PreGameStart();
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x",-1000));
            CountDownIndicator.Inst.ShowCountDown();
        }
    }

    void PreGameStart()
    {
        // Re-checks locked, so a call on an unlocked game shows nothing; the dialog is handed this
        // object and the method name SocialShare.
        if (locked)
        {
            PopUpDialog.ShowDialog( TranslateHelper.GetTranlatedString("Unlock") , TranslateHelper.GetTranlatedString("Share to facebook to unlock") , TranslateHelper.GetTranlatedString("the game")  , string.Empty, TranslateHelper.GetTranlatedString("Share") , TranslateHelper.GetTranlatedString("Cancel"), this.gameObject, "SocialShare");
        }
    }
    void SocialShare()
    {
        
        // Language picks both channel and text: type 5 with the Chinese text, otherwise type 0
        // with the English text plus translated strings for the no-account prompt.
        if (TranslateHelper.language == SystemLanguage.Chinese)
        {
            string s = "我在玩《右脑训练课》，这是一款可爱风格的专业大脑潜能训练游戏，不仅游戏好玩，还可以帮助你全面提升大脑的灵活性、记忆力、注意力等基本能力。";
            PluginsHelper.GetPlugin().SocialShare(5, s, "http://share.example/static/redirect.html", string.Empty, s, string.Empty);
            
        }
        else
        {
            string s = "I'm playing Brain Gym Exercises.This is a cute style professional brain training games collection, not only the game fun, but also help you to improve the basic ability of the brain, memory, attention, etc. ";
            PluginsHelper.GetPlugin().SocialShare(0, s, "https://store.example/app/brain-training", TranslateHelper.GetTranlatedString("Please add your account to the device's settings first!") , TranslateHelper.GetTranlatedString("Setting") , TranslateHelper.GetTranlatedString("OK"));
            
        }
        
        // The level unlocks as soon as the share call returns; clearing locked and switching to
        // the go sprites lets the next GameStart begin the countdown.
        DataHelper.UnLock(Application.loadedLevel - GamesList.levelOffset);
        this.locked = false;
        this.btnLock.SetSprite("gameInfoBtnGo");
        this.btnLockPress.SetSprite("gameInfoBtnGo_pressed");
        PluginsHelper.GetPlugin().LogEvent("SocialShare", "UnLock");
    }

    void ToStore()
    {
        // Sends StoreClicked to the tk2dCamera object of the Home scene through CrossSceneMessage.
        CrossSceneMessage.SendMessage("Home", "tk2dCamera", "StoreClicked");
    }

    void Unlock()
    {
        DataHelper.UnLock(Application.loadedLevel -  GamesList.levelOffset);
        this.locked = false;
        this.btnLock.SetSprite("gameInfoBtnGo");
        this.btnLockPress.SetSprite("gameInfoBtnGo_pressed");
        // Same unlock steps as after sharing, paid for by subtracting 50 from the stored stone
        // count.
        DataHelper.SetStone(DataHelper.GetStone() - 50);
    }

 }
