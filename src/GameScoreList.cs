/*
 * Builds a scrollable list with one row per game, showing thumbnail, best local score, beat
 * percentage and a bar clipped to that percentage. Start creates the rows and keeps them in
 * layouts by level index; UpdateScores later rewrites text and bars without rebuilding.
 * GetBeatValue, shared with the result screen, turns a score and the online high score into that
 * percentage.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScoreList : MonoBehaviour {
    public tk2dUILayout prefabItem;
    public static GameScoreList Inst;
    Dictionary<int, tk2dUILayout> layouts = new Dictionary<int, tk2dUILayout>();
    tk2dUIScrollableArea autoScrollableArea;

    void Awake()
    {
        Inst = this;
    }
    
	void Start () {
        autoScrollableArea = this.GetComponent<tk2dUIScrollableArea>();
        
        for (int i = GamesList.levelOffset; i < Application.levelCount; i++)
        {
            // Rows cover levelOffset up to levelEndIndex inclusive, and never pass the last scene.
            if (i > GamesList.levelEndIndex)
            {
                break;
            }
            
            tk2dUILayout layout = GameObject.Instantiate(prefabItem) as tk2dUILayout;
            layouts.Add(i, layout);
                        
            // Appending at the current ItemCount keeps rows in level order.
            autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount );

            layout.transform.gameObject.SetActive(true);               
            layout.transform.Find("UIItem/ScoreFrame/Thumb").GetComponent<tk2dSprite>().SetSprite("thumb_" + i.ToString().PadLeft(2, '0')); // 显示缩略图
            layout.transform.Find("UIItem/ScoreFrame/Txt").GetComponent<TextMesh>().text = TranslateHelper.GetTranlatedString("Best") + ":" + DataHelper.GetScore(i).ToString() + "  " + TranslateHelper.GetTranlatedString("Beat") + ":" + GameScoreList.GetBeatString(DataHelper.GetScore(i), NetWorkHelper.GetScore(i.ToString()));
            // The clip width is the beat percentage over 100, e.g. 45 shows 0.45 of the bar.
            layout.transform.Find("UIItem/ScoreFrame/Clipped Sprite").GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, GameScoreList.GetBeatValue(DataHelper.GetScore(i), NetWorkHelper.GetScore(i.ToString())) / 100.0f , 1);
        }
        TranslateHelper.CheckTranslate();


    }

	void Update () {
	
	}

    public void UpdateScores()
    {
        foreach (KeyValuePair<int, tk2dUILayout> kv in this.layouts)
        {
            kv.Value.transform.Find("UIItem/ScoreFrame/Txt").GetComponent<TextMesh>().text = TranslateHelper.GetTranlatedString("Best") + ":" + DataHelper.GetScore(kv.Key).ToString() + "  " + TranslateHelper.GetTranlatedString("Beat") + ":" + GameScoreList.GetBeatString(DataHelper.GetScore(kv.Key), NetWorkHelper.GetScore(kv.Key.ToString()));
            kv.Value.transform.Find("UIItem/ScoreFrame/Clipped Sprite").GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, GameScoreList.GetBeatValue(DataHelper.GetScore(kv.Key), NetWorkHelper.GetScore(kv.Key.ToString())) / 100.0f, 1);
        }
        
    }

    public static string GetBeatString(int userScore, int highScore)
    {
        return GetBeatValue(userScore, highScore) + "%";
    }

    public static int GetBeatValue(int userScore, int highScore)
    {
        // A zero score returns 0 before the clamp, the only way to get a value under 5.
        if (userScore == 0) 
        {
            return 0;        
        }
        int v = 100;
        // With no online high score the value stays 100, then clamps to 98.
        if (highScore != 0)
        {
            // With ratio r = userScore/highScore this is (cos(3.14r+3.14)+1.1)*50, truncated: r =
            // 0.5 gives (cos(4.71)+1.1)*50 ≈ 54.9, so 54; r = 1 gives about 104, clamped to 98.
            v = (int)((System.Math.Cos(3.14 * (userScore / (double)highScore) + 3.14) + 1.1) * 50);
        }
        if (v < 5)
        {
            v = 5;
        }
        if (v > 98)
        {
            v = 98;
        }
        return v;
    }
}
