/*
 * Runs a timed comparison game in which each round shows a random expression on each side and the
 * player answers greater, smaller or equal. GameStart sets a 60-second countdown and builds the
 * first round. Each button handler compares left with right, updates combo and score, then builds
 * the next round. The left and right fields hold each side's true value, which GetStr overwrites
 * for multiplication and division.
 */
using UnityEngine;

public class MathController : GameBase {

	public enum Symbol
	{
		None,
		Add,
		Sub,
		Mult,
		Div,


	}
	public TextMesh leftTxt;
	public TextMesh rightTxt;
	float left;
	float right;

	int scoreLevel = 25;

	void Update () {
	}



	public override void GameStart()
	{
		adSide = DockSide.Bottom;
		ScoreBoard.Inst.CountDown = 60;
		base.GameStart();

		Generate();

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
		base.Init ();

	}


	public override void GameOver()
	{
		base.GameOver();
	}

	void Generate()
	{

		// Integer Range excludes its maximum, so each target is 9 to 39.
		left = UnityEngine.Random.Range(9, 40);
		right = UnityEngine.Random.Range(9, 40);
	

		// Range(0, 5) can pick any of the five symbols, None included.
		leftTxt.text = GetStr((Symbol)UnityEngine.Random.Range(0, 5), (int)left, true);
		rightTxt.text = GetStr((Symbol)UnityEngine.Random.Range(0, 5), (int)right,false);
		

		iTween.ShakePosition(transform.Find("BG/Dino").gameObject,iTween.Hash("y",10,"time",0.3));
		iTween.ShakePosition(transform.Find("BG/Bulb").gameObject,iTween.Hash("y",10,"time",0.3));

		// Resetting y to 66 lets MoveFrom slide the buttons up from -200 each round.
		transform.Find("LeftBtn").localPosition = new Vector3(transform.Find("LeftBtn").localPosition.x,66,0);
		transform.Find("RightBtn").localPosition = new Vector3(transform.Find("RightBtn").localPosition.x,66,0);

		iTween.MoveFrom(transform.Find("LeftBtn").gameObject,iTween.Hash("y",-200));
		iTween.MoveFrom(transform.Find("RightBtn").gameObject,iTween.Hash("y",-200));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1,"onupdate","OnUpdateTween"));


	}

	void OnUpdateTween(float value)
	{
		transform.Find("LeftBtn/LeftBtn").GetComponent<tk2dSprite>().color = new Color(1,1,1,value);
		transform.Find("RightBtn/RightBtn").GetComponent<tk2dSprite>().color = new Color(1,1,1,value);
		

	}
	
	string GetStr(Symbol sym,int num,bool isleft)
	{
		switch(sym)
		{
			case Symbol.None:
				return num.ToString();
			case Symbol.Add:
				{
					// For example, 20 with a=7 shows 7+13.
					int a = UnityEngine.Random.Range(1, num);
					return a+"+"+(num-a);
				}
			case Symbol.Sub:
				{
					// For example, 12 with a=30 shows 30-18, which still equals num.
					int a = UnityEngine.Random.Range(num+1,50);
					return a+"-"+(a-num);
				}
			case Symbol.Mult:
				{
				
					// b is truncated, so the product can fall below num: 25 with a=4 shows 4x6,
					// stored as 24.
					int a = UnityEngine.Random.Range(2, num/2);
					int b = num/a;
				
					if(isleft)
						left = a*b;
					else
						right = a*b;

					return a+"x"+b;
				}
			case Symbol.Div:
			{
				
					int a = UnityEngine.Random.Range(2,9);
					// b is num*a..num*a+num-1, so b/a need not be whole: the side keeps the exact
					// quotient shown, not the truncated one.
					int b = UnityEngine.Random.Range(num*a, num*(a+1));
				
					if(isleft)
						left = (float)b/a;
					else
						right = (float)b/a;

					return b+"/"+a;
			}
		}
		return null;
	}

	void BtnGreater()
	{
		if(left>right)
		{
			combo++;
			Prompter.Inst.ShowRight();
			AddScore();
		}
		else
		{
			combo = 0;
			Prompter.Inst.ShowWrong();
		}
		// Right or wrong, every answer starts a new round.
		Generate();
	}

	void BtnSmaller()
	{
		if(left<right)
		{
			combo++;
			Prompter.Inst.ShowRight();
			AddScore();
		}
		else
		{
			combo = 0;
			Prompter.Inst.ShowWrong();
		}
		Generate();

	}

	void BtnEqual()
	{
		// Exact float equality means a fractional quotient never equals a whole side.
		if(left==right)
		{
			combo++;
			Prompter.Inst.ShowRight();
			AddScore();
		}
		else
		{
			combo = 0;
			Prompter.Inst.ShowWrong();
		}
		Generate();
	}

	void AddScore()
	{
		// With combo 6, scoreLevel rises 25 to 50 and combo resets, so that hit scores 50; with
		// combo 3 at level 25 it scores 40.
		if(combo>5)
		{
			if(scoreLevel<100)
			{
				scoreLevel+=25;
			}

			combo = 0;
			Prompter.Inst.PlayCombo();
		}
		ScoreBoard.Inst.SetScore(combo*5+scoreLevel, true);
	}
}
