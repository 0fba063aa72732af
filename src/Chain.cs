/*
 * Holds a grid coordinate with a bomb flag; Exchange swaps all three values with another instance
 * in place, so each object keeps its identity but takes the other's data.
 */
using UnityEngine;

public class Chain {
	public int x;
	public int y;
	public bool hasBomb;

	public Chain(){
	}

	public Chain(int xx, int yy){
		x = xx;
		y = yy;
		hasBomb = false;
	}

	public Chain(int xx, int yy, bool bomb){
		x = xx;
		y = yy;
		hasBomb = bomb;
	}

	public void Exchange(Chain otherChain){
		int xx = otherChain.x;
		int yy = otherChain.y;
		bool bomb = otherChain.hasBomb;

		otherChain.x = x;
		otherChain.y = y;
		otherChain.hasBomb = hasBomb;

		x = xx;
		y = yy;
		hasBomb = bomb;
	}
}
