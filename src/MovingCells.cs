using UnityEngine;

public class MovingCells{
	public int x;
	public int y;
	public float percent;
	public bool isReward;

	/// <summary>
	/// The temporary is discarded; fields keep their defaults of 0 and false.
	/// </summary>
	public MovingCells(){
		MovingCells temp = new MovingCells(0, 0, 0f, false);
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
