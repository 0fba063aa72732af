/*
 * A grid coordinate with a flag marking whether the cell is used; the two-argument constructor
 * leaves it unused.
 */
using UnityEngine;

public class EnvCell {
	public int x;
	public int y;
	public bool usedCell;

	public EnvCell(){
	}

	public EnvCell(int xx, int yy){
		x = xx;
		y = yy;
		usedCell = false;
	}

	public EnvCell(int xx, int yy, bool used){
		x = xx;
		y = yy;
		usedCell = used;
	}
}
