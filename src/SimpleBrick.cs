/*
 * Concrete Brick built on a Block that counts hits on DestroyBrick.
 */
using UnityEngine;

public class SimpleBrick : Brick {

	private int hit;

	private SimpleBrick(Block b)
	{
		this.hit = 0;
		this._currentBlock = b;
	}

	override public void DestroyBrick()
	{
		Debug.Log("do nothing.");
		hit++;
		if(hit >= 1)
		{


		}
	}
}
