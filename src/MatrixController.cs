/*
 * Runs a timed 3x3 tile puzzle: a random answer grid is hidden, split into a chain of two to four
 * grids joined by plus or minus signs, and shown as an equation whose answer the player clicks out
 * in the result grid. GenerateEquation fills a grid stack and a sign stack that RenderEquation
 * drains in matching order, and Generate clears both afterward. Every spawned tile goes into
 * tileCache, so the next Generate can destroy it. Clearing all answer cells scores and levels up;
 * a wrong click reveals the answer for a second, then deals a fresh puzzle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatrixController : GameBase {
	public GameObject Tile;
	public GameObject ClickTile;
	public GameObject ResultContainer;
	public GameObject EquationContainer;
	/// <summary>
	/// Up to four equation grid slots and the three sign slots between them; Generate hides the
	/// trailing ones beyond matrixAmount.
	/// </summary>
	public GameObject[] Matrixs4;
	public GameObject[] IsPlus3;
	
	private bool matrixRotate = false;
	// 基础结果矩阵,包含基础正确块
	private bool[,] resultMatrix;
	// 基础结果矩阵中正确块数量
	private int correctTiles;
	// 体现难以上升用.
	private int index;
	
	/// <summary>
	/// Number of grids in the equation, kept between 2 and 4.
	/// </summary>
	private int matrixAmount=2;
	private int matrixSize=3;
	
	// 基于resultMatrix的方程栈
	Stack<bool[,]> equationMatrix = new Stack<bool[,]>();
	// 每层正负关系栈
	Stack<bool> isPlus = new Stack<bool>();

	List<GameObject> tileCache = new List<GameObject>();
	// Set while a miss shows the answer, so further misses start no second reveal.
	bool resolving;

	public override void GameStart(){
		matrixAmount = 2;
		if (Mode == GameMode.FreeLow) {
			matrixAmount = 3;
		}else if (Mode == GameMode.FreeHigh) {
			matrixAmount = 4;
		}
		matrixSize = 3;
		index = 0;
	    ScoreBoard.Inst.CountDown=60;
		base.GameStart ();
		Generate ();
	}

	public override void Pause() {
		base.Pause ();
	}

	public override void Resume() {
		base.Resume ();
	}

	protected override void Init() {
		base.Init ();
	}

	public override void GameOver() {
		base.GameOver ();
	}

	private void LevelUp() {
		index++;
		// At index 2, 5, 8 and so on, one grid is added until there are four; the Free modes then
		// pin the count back to their fixed value.
		if (index%3==2&&matrixAmount<4) {
			matrixAmount++;
		}
		if (Mode == GameMode.FreeLow) {
			matrixAmount = 3;
		}else if (Mode == GameMode.FreeHigh) {
			matrixAmount = 4;
		}
		if (index%3==2&&matrixAmount==4) {
			matrixRotate=true;
		}
		Generate ();
	}

	private void Generate() {
		foreach (var go in tileCache) {
			Destroy(go);
		}
		tileCache.Clear();

		resultMatrix = new bool[matrixSize, matrixSize];
		correctTiles = 0;
		foreach (var matrix in Matrixs4) {
			matrix.SetActive(true);
		}
		foreach (var plus in IsPlus3) {
			plus.gameObject.SetActive(true);
		}
		// Hides slots from the end: with matrixAmount 2 this hides Matrixs4[3], Matrixs4[2],
		// IsPlus3[2] and IsPlus3[1], leaving two grids and one sign.
		for (int i = 4; i > matrixAmount; i--) {
			Matrixs4[i-1].SetActive(false);
			IsPlus3[i-2].gameObject.SetActive(false);
		}
		for (int i = 0; i < matrixSize; i++) {
			for (int j = 0; j < matrixSize; j++) {
				resultMatrix[i, j] = Random.Range(0, 2) == 0;
				if (resultMatrix[i, j]) {
					GameObject obj = Instantiate(ClickTile) as GameObject;
					obj.transform.parent = ResultContainer.transform;
					// Indices 0 to 2 map to offsets -140, 0 and 140, centring the grid.
					obj.transform.localPosition = new Vector3(i * 140 - 140, j * 140 - 140, -1);
					obj.GetComponent<HideTile>().IsCorrect = true;
					obj.SetActive(true);

					tileCache.Add(obj);

					correctTiles += 1;
				} else {
					GameObject obj = Instantiate(ClickTile) as GameObject;
					obj.transform.parent = ResultContainer.transform;
					obj.transform.localPosition = new Vector3(i * 140 - 140, j * 140 - 140, -1);
					// Non-answer cells are still clickable, but drawn fully transparent.
					obj.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
					obj.GetComponent<HideTile>().IsCorrect = false;

					obj.SetActive(true);
					
					tileCache.Add(obj);
				}
			} 
		}
		// An all-false answer grid also fails this check, because splitting it gives empty grids,
		// so correctTiles is never zero when play starts.
		bool hasEmpty = false;
		GenerateEquation ();
		// 如果产生了全为0的方程,重新生成
		foreach (var matrix in equationMatrix) {
			bool empty = true;
			for (int i = 0; i < matrixSize; i++) {
				if (!empty) {
					break;
				}
				for (int j = 0; j < matrixSize; j++) {
					if (!empty) {
						break;
					}
					if (matrix[i, j]) {
						empty = false;
					}
				}
			}
			if (empty) {
				hasEmpty = true;
				break;
			}
		}
		// A rejected equation is still rendered, but its tiles sit in tileCache and the recursive
		// Generate destroys them first.
		RenderEquation ();
		// Clearing keeps a later GenerateEquation from popping a leftover grid.
		equationMatrix.Clear ();
		isPlus.Clear ();
		if (hasEmpty) {
			Generate();
			return;
		}
		EquationContainer.SetActive (true);
		ResultContainer.SetActive (false);

	}

	private void GenerateEquation() {
		GenerateEquation (resultMatrix);
		// 生成方程真实数量
		for (int i = 0; i < matrixAmount-2; i++) {
			// Each extra pass splits the top grid, which is the left operand of the previous
			// split, so three grids read ((A op2 B) op1 C) = answer.
			GenerateEquation(equationMatrix.Peek());
		}
	}

	private void GenerateEquation(bool[,] baseMatrix) {
		bool[,] left = new bool[matrixSize, matrixSize];
		bool[,] right = new bool[matrixSize, matrixSize];
		
		bool plus = Random.Range (0,2) == 0;
		isPlus.Push (plus);
		// For "+", each answer cell goes to exactly one side, so left and right never overlap and
		// together equal the base.
		if (plus) {
		// "+"
			for (int i = 0; i < matrixSize; i++) {
				for (int j = 0; j < matrixSize; j++) {
					if(baseMatrix[i,j]){
						// value off base
						if(Random.Range(0,2) == 0){
							left[i, j] = true;
							right[i, j] = false;
						}else{
							right[i,j] = true;
							left[i,j] = false;
						}
					}else{
						left[i, j] = false;
						right[i, j] = false;
					}
				}
			}
		}else {
		// "-"
			for (int i = 0; i < matrixSize; i++) {
				for (int j = 0; j < matrixSize; j++) {
					if(baseMatrix[i, j]){
						// value off base
						left[i,j] = true;
						right[i,j] = false;
					}else if(Random.Range(0,2) == 0){
						left[i, j] = true;
						right[i, j] = true;
					}else{
						left[i,j] = false;
						right[i,j] = false;
					}
				}
			}
		}

		//delete equals
		if (equationMatrix.Count > 0) {
			// Drops the grid being split, so only its two parts remain and the top is always the
			// leftmost operand.
			equationMatrix.Pop ();
		}
		equationMatrix.Push (right);
		equationMatrix.Push (left);
	}

	private void RenderEquation() {
		for (int i = 0; i < 4; i++) {
			bool noSprite=true;
			// Signs pop newest first, matching grids popped left to right: with three grids the
			// order is left2, sign2, right2, sign1, right1.
			if (i > 0&&isPlus.Count>0) {
				if (!isPlus.Pop()) {
					noSprite=false;
					IsPlus3[i-1].transform.Find("Minus").GetComponent<tk2dSprite>().gameObject.SetActive(true);
					IsPlus3[i-1].transform.Find("Add").GetComponent<tk2dSprite>().gameObject.SetActive(false);
				}else {
					IsPlus3[i-1].transform.Find("Minus").GetComponent<tk2dSprite>().gameObject.SetActive(false);
					IsPlus3[i-1].transform.Find("Add").GetComponent<tk2dSprite>().gameObject.SetActive(true);
				}
			}
			bool[,] baseMatrix = equationMatrix.Pop ();
			for (int k = 0; k < matrixSize; k++) {
				for (int g = 0; g < matrixSize; g++) {
					if (baseMatrix [k, g]) {
						GameObject obj = Instantiate (Tile) as GameObject;
						obj.transform.parent = Matrixs4 [i].transform;
						obj.transform.localPosition = new Vector3 (k * 100 - 100, g * 100 - 100, -1);
						// A grid after a minus sign is drawn with the dinosaur sprite at 0.3
						// scale.
						if(!noSprite){
							obj.GetComponent<tk2dSprite>().SetSprite(Prompter.Inst.Icon.Collection, "gameInfoDinosaur");
							obj.GetComponent<tk2dSprite>().scale=new Vector3(0.3f,0.3f,1);
						}else{
							obj.GetComponent<tk2dSprite>().scale=new Vector3(0.5f,0.5f,1);
						}

						obj.SetActive (true);
						
						tileCache.Add(obj);
					}
				}
			}
			// Stops after matrixAmount grids, even when fewer than four slots are shown.
			if (equationMatrix.Count == 0) {
				break;
			}
		}
	}

	private void SwitchToResult() {
		EquationContainer.SetActive (false);
		ResultContainer.SetActive (true);
	}

	public void Click(bool isCorrect){
		if (!isCorrect) {
			// 显示失败提示
			if (!resolving)
				StartCoroutine(ShowResolve());
			return;
		}
		// correctTiles counts the answer cells still unclicked; the puzzle is solved when it
		// reaches zero.
		correctTiles-=1;
		if (correctTiles <= 0) {
			// For example, three grids at index 2 give 3*100 + 2*100 = 500.
			int score = matrixAmount * 100 + index * 100;
			ScoreBoard.Inst.SetScore(score,true);
			// 显示成功提示
			Prompter.Inst.ShowRight();
			LevelUp();
		}
	}
	
	public IEnumerator ShowResolve() {
		resolving = true;
		foreach (var go in tileCache) {
			// Only tiles carrying a HideTile component are checked here.
			if(go.GetComponent<HideTile>()!=null&&go.GetComponent<HideTile>().IsCorrect){
				go.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			}
		}
		Prompter.Inst.ShowWrong ();
		yield return new WaitForSeconds (1);
		// resolving is cleared before Generate, and the puzzle is replaced at the same level, with
		// no LevelUp.
		resolving = false;

		Generate ();
	}
}
