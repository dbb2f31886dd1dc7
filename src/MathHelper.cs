/*
 * Adds distinct random integers from [bottom, top) to a list. Each draw that is already present is
 * retried by recursion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MathHelper : ScriptableObject {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static void AddRandom(List<int> arr, int bottom, int top) {
		int r=UnityEngine.Random.Range(bottom,top);
		if (arr.Contains(r))
		{
			AddRandom(arr,bottom,top);
		}
		else {
			arr.Add(r);
		}
	}
	
	/// <summary>
	/// Each pass adds one new value, so length must not exceed the unused values left in the range.
	/// </summary>
	public static void AddRandom(List<int> arr,int bottom,int top,int length){
		
		for (int i=0;i<length;i++){
			AddRandom(arr,bottom,top);
		}
	}
}
