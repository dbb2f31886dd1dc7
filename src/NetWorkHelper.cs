/*
 * Downloads a JSON page of game scores once and keeps its results list in a static field. GetScore
 * reads that list by game name. SetScore is a coroutine that the caller must start.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;

public class Paginator {
	public int count;
	public string next,previous;
	public List<GameScoreData> results;
}

public class GameScoreData
{
  public string gameName;
	public int score;
}

public class NetWorkHelper : MonoBehaviour
{
	static string url="http://scoreserver.example/brains/";
	
	static List<GameScoreData> gameList;

	void Awake() {
		// The list starts out null, so only the first Awake starts the download; later instances
		// share the result.
		if (gameList == null) {
			gameList = new List<GameScoreData>();
			StartCoroutine(InitScore());
		}
	}

	public static int GetScore(string name) {
		// Returns -1 both before the download fills the list and when the name is not found.
		if (gameList.Count==0)
			return -1; // not populated yet
		GameScoreData gsd = gameList.Find(game =>(game.gameName==name));
		if (gsd == null)
			return -1;
		return gsd.score;
	}

	static void SetData(string txt) {
		// Empty text leaves the empty list in place, so lookups keep returning -1.
		if (string.IsNullOrEmpty(txt))
			return;
		
		Paginator page =  JsonFx.Json.JsonReader.Deserialize<Paginator>(txt);
		// Replaces the whole list, then tells an open GameScoreList to redraw.
		gameList = page.results;
		if (GameScoreList.Inst!=null)
			GameScoreList.Inst.UpdateScores();
	}

	static IEnumerator InitScore ()
	{

		WWW www = new WWW(url + "?format=json");
		yield return www;
		SetData(www.text);

	}

	public static IEnumerator SetScore(string name,int score)
	{
		WWW www = new WWW(url + name + "/" + score);
		yield return www;		
	}
	
	static string getScoreUrl(string name,int score){
		return url + name + "/" + score;
	}
}
