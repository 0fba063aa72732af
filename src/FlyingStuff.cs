/*
 * Moves an object along up to five stored points. The constructor stores the start, AddPoint
 * appends points that each carry a travel time, and ContinueAlongPath is called with the elapsed
 * time to get the current position, setting isFinished when the last point is reached.
 */
using UnityEngine;

public class FlyingStuff {
	public Vector3[] positions;
	public int curentPoint;
	public byte internalCounter;
	public float[] counters;
	public float[] distance;
	public int x;
	public int y;
	public bool isFinished;
	public int eventNumber;

	public FlyingStuff(int col, int row, Vector3 firstPosition){
		x = col;
		y = row;
		positions = new Vector3[5];
		counters = new float[5];
		distance = new float[5];

		curentPoint = 1;
		internalCounter = 0;

		for (int i = 0; i < 5; i++) {
			positions [i] = Vector3.zero;
			counters [i] = 0f;
			distance[i] = 0f;
		}

		positions [0] = firstPosition;

		// internalCounter counts the stored points and is 1 after construction, so AddPoint fills
		// from slot 1 and at most four more points fit.
		internalCounter++;
		isFinished = false;
	}

	public bool AddPoint(Vector3 pos, float dist){
		if (internalCounter < 5) {
			positions [internalCounter] = pos;
			counters [internalCounter] = dist;
			distance[internalCounter] = dist;
			internalCounter++;
			return true;
		}

		return false;
	}

	public Vector3 ContinueAlongPath(float dT){
		if (internalCounter > 0) {
			// Example: a segment of time 0.5 after a dT of 0.2 leaves 0.3, giving a factor of 0.6
			// toward the previous point, which places the object 40% of the way along the segment.
			counters [curentPoint] -= dT;
			if (counters [curentPoint] <= 0f) {
				curentPoint++;
				internalCounter--;
				// Trace with three points: reaching the second point leaves a count of 2, and
				// reaching the third leaves 1, which sets isFinished.
				if (internalCounter < 2)
					isFinished = true;
				return (positions [curentPoint - 1]);
			} else
				return Vector3.Lerp (positions [curentPoint], positions [curentPoint - 1], counters [curentPoint] / distance[curentPoint]);
		}
		// This fallback position is returned when the point count is zero.
		return new Vector3 (50f, 50f, 0f);
	}

	public float Percent(){
		return counters[curentPoint]/ distance[curentPoint];
	}
}
