/*
 * Abstract piece bound to a Block, reading its position from it; subclasses define DestroyBrick.
 */
using UnityEngine;

public abstract class Brick {

	protected Block _currentBlock;


	public int x
	{
		get
		{
			return _currentBlock.x;
		}
	}

	public int y
	{
		get
		{
			return _currentBlock.y;
		}
	}

	public Block currentBlock
	{
		get
		{
			return _currentBlock;
		}
	}

	abstract public void DestroyBrick();
}
