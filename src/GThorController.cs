/*
 * Runs rounds of the mirror puzzle. Each round builds grid lines, places random mirrors in a
 * size-by-size grid and surrounds it with emitters; after a short reveal it hides the mirrors and
 * marks one emitter as the goal. A tap reaches ThorAttack, which allows one bolt per round. When
 * the bolt ends on an emitter, GThorPlayer calls ShowRight or ShowWrong, which score the round and
 * rebuild the board after half a second. Every rebuild runs Clear, GenerateMatrix,
 * GenerateReflectors and SetEmitters in that order, and SetEmitters starts the reveal timer that
 * Update turns into SetBall.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GThorController : GameBase {

	public GameObject Reflector;
	public GThorPlayer emitter;
	public tk2dSpriteAnimator lightning;

    public tk2dSlicedSprite MatrixLine;
	public tk2dTiledSprite InnerLine;
    public tk2dSlicedSprite Frame;

    public GameObject BGDay;
    public GameObject BGNight;

	/// <summary>
	/// Emitters in creation order: for each index i, bottom, top, left, then right. The queue holds
	/// 4 * size entries, so SetBall's random index lines up with it.
	/// </summary>
	private Queue<GameObject> emmiterList = new Queue<GameObject>();
    /// <summary>
    /// Indexed by column, then row: 0 for an empty cell, otherwise the mirror's rot value of 1 or
    /// 2.
    /// </summary>
    private List<List<int>> reflectors;
    private bool isShowingRef = false;
    private bool attackAvalible = false;
    private Queue<GameObject> refs;
    private Queue<GameObject> lines = new Queue<GameObject>();
    /// <summary>
    /// Root bolt of the current shot; destroying it also destroys the reflected bolts parented
    /// under it.
    /// </summary>
    private GameObject light;
    private Vector3 pushForce;
    private bool fired = false;
	[HideInInspector]
	public int size = 3; 
    private int reflectorCount = 3;
	[HideInInspector]
	public float cellSize = 100f;
    private int level = 1;
	/// <summary>
	/// Reveal time left. It is 1 second for the first reveal, after which Update resets it to 2.
	/// </summary>
	private float ShowTime = 1f;
    
	public override void GameStart ()
	{
		adSide = DockSide.Bottom;
		cellSize = 100;
        size = 3;
        if(GameMode.FreeLow == Mode)
            size = 4;
        if (GameMode.FreeHigh == Mode)
            size = 5;
        level = 1;
        reflectorCount = 3;
        ScoreBoard.Inst.CountDown = 60f;

        base.GameStart();
		Clear ();
		GenerateMatrix();
		GenerateReflectors();
		SetEmitters();
    }

    public override void Pause()
    {
        base.Pause();
    }

    public override void Resume()
    {
        base.Resume();
    }

	protected override void Init ()
	{
        base.Init();
	}

    public override void GameOver()
    {
        base.GameOver();
    }

    void Update()
    {
        if (isShowingRef)
        {
            ShowTime -= Time.deltaTime;
            // When the reveal time runs out, the mirrors are hidden and the goal is marked;
            // attacks stay locked until then.
            if (ShowTime < 0)
            {
                isShowingRef = false;
                ShowTime = 2f;
                SetBall();
            }
        }
    }

    void Clear()
    {
        while(emmiterList.Count > 0)
        {
            GameObject obj = emmiterList.Dequeue();
            Destroy(obj);
        }
        while(refs != null && refs.Count > 0)
        {
            GameObject obj = refs.Dequeue();
            Destroy(obj);
        }
        while(lines.Count > 0)
        {
            GameObject obj = lines.Dequeue();
            Destroy(obj);
        }
        Destroy(light);
        fired = false;

    }

    public void HitTheWall(bool binggo)
    {
        if (binggo)
            ShowRight();
        else
            ShowWrong();
    }

    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(0.5f);

        // The level advances in FreeStyle, or otherwise while reflectorCount < size - 1. Traced in
        // FreeStyle from size 3 and count 3, the count goes to 4, then 5; then, since 5 > 4, the
        // grid grows to size 4 with count 3. Growth stops at size 6. Counts stay at or below size
        // + 2, which keeps them within the size * size cells that GenerateReflectors needs.
        if (GameBase.Mode == GameMode.FreeStyle || reflectorCount < size - 1)
        {
            level++;
            if (size < 6)
            {
                if (reflectorCount > size + 1)
                {
                    size++;
                    reflectorCount = size - 1;
                }
                else
                    reflectorCount++;
            }
        }
        
        Clear();
        GenerateMatrix();
        GenerateReflectors();
        SetEmitters();
    }

    IEnumerator ResetLevel()
    {
        yield return new WaitForSeconds(0.5f);
        Clear();
        GenerateMatrix();
        GenerateReflectors();
        SetEmitters();
    }

    void GenerateReflectors()
    {
        refs = new Queue<GameObject>();
        reflectors = new List<List<int>>();
        List<int> picked = new List<int>();
        // Rejection sampling for reflectorCount distinct cells in 0 to size*size-1; the loop only
        // ends if reflectorCount is at most size * size.
        for(int i = 0; i < reflectorCount; i++)
        {
            int val = UnityEngine.Random.Range(0, size*size);
            while (picked.Contains(val))
                val = UnityEngine.Random.Range(0, size * size);
            picked.Add(val);
        }
        // n = i * size + j walks the cells column by column, matching the picked indexes.
        int n = 0;
        for(int i = 0; i < size; i++)
        {
            List<int> col = new List<int>();
            for(int j = 0; j < size; j++)
            {
                if (picked.Contains(n))
                {
                    // rot is 1 or 2, which gives 45 or 135 degrees. GMirror's 45-degree test
                    // (rounded) depends on these angles.
                    int rot = UnityEngine.Random.Range(1, 3);
                    col.Add(rot);
                    GameObject go = Instantiate(Reflector) as GameObject;
                    go.transform.parent = Reflector.transform.parent;
                    // Cell centres are offset so the grid is centred on the parent; size 3 with
                    // cellSize 100 gives -100, 0 and 100.
                    go.transform.localPosition = new Vector3((i + 0.5f - size / 2f) * cellSize, (j + 0.5f - size / 2f) * cellSize,
                        Reflector.transform.localPosition.z);
                    go.SetActive(true);
                    go.transform.localEulerAngles = new Vector3(0, 0, 90 * rot - 45);
                    refs.Enqueue(go);
                }
                else
                {
                    col.Add(0);
                }
                n++;
            }
            reflectors.Add(col);
        }
    }

    void HideShowReflectors(bool show)
    {
        foreach (GameObject child in refs)
            child.SetActive(show);
    }

	private void SetEmitters()
	{
		// Emitters sit half a cell outside the grid on each side, one per column and row, each
		// aiming inward. For size 3 the bottom row is at y = -200 and the top row at 200.
		for(int i = 0; i < size; i++)
		{
			GThorPlayer bottomPlayer = Instantiate(emitter) as GThorPlayer;
			bottomPlayer.gameObject.transform.parent = emitter.gameObject.transform.parent;
			bottomPlayer.transform.localPosition = new Vector3((i + 0.5f - size/2f) * cellSize, (-0.5f - size/2f) * cellSize,
                emitter.transform.localPosition.z);
			bottomPlayer.LightDir = Fitter.Top;
			emmiterList.Enqueue(bottomPlayer.gameObject);

			GThorPlayer topPlayer = Instantiate(emitter) as GThorPlayer;
			topPlayer.gameObject.transform.parent = emitter.gameObject.transform.parent;
			topPlayer.transform.localPosition = new Vector3((i + 0.5f - size/2f) * cellSize, (size+0.5f - size/2f) * cellSize,
                emitter.transform.localPosition.z);
			topPlayer.LightDir = Fitter.Bottom;
			emmiterList.Enqueue(topPlayer.gameObject);

			GThorPlayer leftPlayer = Instantiate(emitter) as GThorPlayer;
			leftPlayer.gameObject.transform.parent = emitter.gameObject.transform.parent;
			leftPlayer.transform.localPosition = new Vector3((-0.5f - size/2f) * cellSize, (i + 0.5f - size/2f) * cellSize,
                emitter.transform.localPosition.z);
			leftPlayer.LightDir = Fitter.Right;
			emmiterList.Enqueue(leftPlayer.gameObject);

			GThorPlayer rightPlayer = Instantiate(emitter) as GThorPlayer;
			rightPlayer.gameObject.transform.parent = emitter.gameObject.transform.parent;
			rightPlayer.transform.localPosition = new Vector3((size+0.5f - size/2f) * cellSize, (i + 0.5f - size/2f) * cellSize,
                emitter.transform.localPosition.z);
			rightPlayer.LightDir = Fitter.Left;
			emmiterList.Enqueue(rightPlayer.gameObject);
        }

        isShowingRef = true;
    }

    public void ThorAttack(Vector2 position, Fitter dir)
    {
        // One bolt per round: the flag is set only in SetBall and cleared here. The mirrors are
        // shown again as the bolt fires.
        if (attackAvalible)
        {
            attackAvalible = false;
            HideShowReflectors(true);
            GenerateLightning(position, dir, null);
        }
    }

    public void GenerateLightning(Vector2 position, Fitter dir, Transform parent)
    {
        Vector3 target;
        Transform bolt = null;
        // The target is the emitter line on the far side along the bolt's direction. For example,
        // a Top bolt from (0,-200) on a size-3 board aims at y = 200, a length of 400.
        switch (dir)
        {
            case Fitter.Bottom:
                target = new Vector3(position.x, (-0.5f - size / 2f) * cellSize, 0);
                bolt = GLightning.GenerateSingleLightning(target, position, parent, dir);
                break;
            case Fitter.Top:
                target = new Vector3(position.x, (size + 0.5f - size / 2f) * cellSize, 0);
                bolt= GLightning.GenerateSingleLightning(target, position, parent, dir);
                break;
            case Fitter.Left:
                target = new Vector3((-0.5f - size / 2f) * cellSize, position.y, 0);
                bolt = GLightning.GenerateSingleLightning(target, position, parent, dir);
                break;
            case Fitter.Right:
                target = new Vector3((size + 0.5f - size / 2f) * cellSize, position.y, 0);
                bolt = GLightning.GenerateSingleLightning(target, position, parent, dir);
                break;
        }
        light = bolt.gameObject;
    }

    private void SetBall()
    {
        HideShowReflectors(false);
        // rnd ranges from 0 to 4 * size - 1, one index per emitter, and picks the goal emitter.
        int rnd = UnityEngine.Random.Range(0, size * 4);
        for (int i = 0; i < emmiterList.Count; i++)
        {
            if (i == rnd)
            {
                GameObject go = emmiterList.ToArray()[rnd];
                tk2dSprite ball = go.transform.Find("Sprite").GetComponent<tk2dSprite>();
				// The goal emitter gets this sprite. GThorPlayer checks the sprite by name to
				// block firing from it and to count a hit on it as right.
				ball.SetSprite("Comp 3_00001");
				go.transform.Find("Sprite/Sprite7").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
                go.SetActive(true);
            }
            else
            {
                GameObject go = emmiterList.ToArray()[i];
				// Every other emitter's sprite is made transparent; GThorPlayer makes it opaque
				// again when that emitter attacks.
				go.transform.Find("Sprite").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
                go.SetActive(true);
            }
        }
        attackAvalible = true;
    }
    public void Fire()
    {

    }

	private void GenerateMatrix()
	{
        for (int i = 0; i < size + 1; i++)
        {
			// Outer lines are skipped because the Frame draws the border, so only the size - 1
			// inner lines on each axis are made.
			if(i == 0 || i == size)
				continue;

            tk2dTiledSprite Down = Instantiate(InnerLine) as tk2dTiledSprite;
            Down.gameObject.SetActive(true);
            Down.dimensions = new Vector2(Down.dimensions.x, cellSize * size);
            // Rotated 90 degrees to run horizontally; for size 3 these lines sit at -50 and 50.
            Down.transform.localEulerAngles = new Vector3(0, 0, 90);
            Down.transform.parent = InnerLine.transform.parent;
            Down.transform.localPosition = new Vector3(0, -cellSize * size / 2 + i * cellSize, InnerLine.transform.localPosition.z);
            lines.Enqueue(Down.gameObject);
            tk2dTiledSprite Left = Instantiate(InnerLine) as tk2dTiledSprite;
            Left.gameObject.SetActive(true);
            Left.dimensions = new Vector2(Down.dimensions.x, cellSize * size);
            Left.transform.parent = InnerLine.transform.parent;
            Left.transform.localPosition = new Vector3(-cellSize * size / 2 + i * cellSize, 0, InnerLine.transform.localPosition.z);
            lines.Enqueue(Left.gameObject);
        }
        Frame.dimensions = new Vector2(cellSize * size + 10, cellSize * size + 10);
	}
	
	public void ShowRight()
	{
        Prompter.Inst.ShowRight();
		// Score grows with the square of the level, so level 3 earns 90.
		ScoreBoard.Inst.SetScore(level * level * 10,true);
		StartCoroutine (NextLevel ());
	}

    public void ShowWrong()
    {
        Prompter.Inst.ShowWrong();
        // Rebuilds the same level after half a second without changing size or reflector count.
        StartCoroutine(ResetLevel());
    }
}
