using UnityEngine;

public class EnvCell {
	public int x;
	public int y;
	public bool usedCell;

	/// <summary>
	/// The temporary is discarded; this leaves the cell at 0,0, unused.
	/// </summary>
	public EnvCell(){
		EnvCell temp = new EnvCell(0, 0);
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
