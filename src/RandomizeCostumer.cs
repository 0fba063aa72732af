using UnityEngine;
using System.Collections.Generic;

public class RandomizeCostumer : MonoBehaviour 
{
	public List<SpriteRenderer> sprites;

	// Use this for initialization
	void Start () 
	{
		if(sprites.Count != 0)
		{
			// Upper bound is exclusive, so at least one sprite stays visible; the same sprite can
			// be picked twice, hiding fewer.
			int numOfSprites = Random.Range(0, sprites.Count);
			for(int i = 0; i < numOfSprites; i++)
			{
				sprites[Random.Range(0, sprites.Count)].enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
