/*
 * Turns a Direction by degree/90 quarter turns: from 0, -90 gives 0-1+4=3, then 3%4=3.
 */
using UnityEngine;

public class DirectionHelper {
	
	public static Direction GetRotatedDirection(Direction dir,int degree) {
		int n = (int)dir;
		n += degree / 90;
		n += 4;
		n %= 4;
		Debug.Log("degree:" + degree.ToString() + "original:" + dir + "rotated:" + n);
		
		return (Direction)n;
	}
}
