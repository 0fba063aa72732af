/*
 * A scheduled grid event at a column and row with a countdown; one constructor sets the explosion
 * flag with color 0, the other sets a color with no explosion.
 */
using UnityEngine;

public class EventPlanner {
	public int x;
	public int y;
	public float counter;
	public bool explosion;
	public int colorId;

	public EventPlanner(int col, int row, float count, bool isExplosion){
		x = col;
		y = row;
		counter = count;
		explosion = isExplosion;
		colorId = 0;
	}

	public EventPlanner(int col, int row, float count, int color){
		x = col;
		y = row;
		counter = count;
		colorId = color;
		explosion = false;
	}
}
