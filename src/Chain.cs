using UnityEngine;

public class Chain {
	public int x;
	public int y;
	public bool hasBomb;

	/// <summary>
	/// The temporary is discarded; x, y and hasBomb stay at their defaults.
	/// </summary>
	public Chain(){
		Chain temp = new Chain(0, 0);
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

	/// <summary>
	/// Swaps position and bomb flag with the other chain.
	/// </summary>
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
