/*
 * A grid cell with a progress value and a reward flag; the shorter constructors default progress
 * to 0 and the reward flag to false.
 */
using UnityEngine;

public class MovingCells{
	public int x;
	public int y;
	public float percent;
	public bool isReward;

	public MovingCells(){
	}

	public MovingCells(int xx, int yy){
		x = xx;
		y = yy;
		percent = 0f;
		isReward = false;
	}

	public MovingCells(int xx, int yy, float perc){
		x = xx;
		y = yy;
		percent = perc;
		isReward = false;
	}

	public MovingCells(int xx, int yy, float perc, bool reward){
		x = xx;
		y = yy;
		percent = perc;
		isReward = reward;
	}
}
