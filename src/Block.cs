using System;
using UnityEngine;
/// <summary>
/// Simple block.
/// </summary>
public class SimpleBlock : Block
{
    /// <summary>
    /// Obtain next ball from parent block.
    /// </summary>
    Block upper;

    /// <summary>
    /// Initializes a new instance of the <see cref="SimpleBlock"/> class.
    /// </summary>
    /// <param name='name'>
    /// Object Name.
    /// </param>
    /// <param name='x'>
    /// x position
    /// </param>
    /// <param name='y'>
    /// y position
    /// </param>
    /// <param name='position'>
    /// Vector3 position.
    /// </param>
    /// <param name='rotation'>
    /// Quaternion rotation.
    /// </param>
    /// <param name='up'>
    /// parent block.
    /// </param>
    public SimpleBlock(String name, int x, int y, Vector3 position, Quaternion rotation, Block up)
    {
        // Instantiates the block prefab from Resources and links its BlockController back to this
        // block, so the controller's Update can drive gem requests.
        this._x = x;
        this._y = y;
        this.currentGem = null;
        _blockGameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Block/SimpleBlock"), position, rotation) as GameObject;
        _blockGameObject.name = name;
        _blockController = _blockGameObject.GetComponent<BlockController>();
        _blockController.LinkBlock(this);

        this.upper = up;
    }

    /// <summary>
    /// Obtain new Gem from parent Gem.
    /// </summary>
    public override void RequestGem()
    {
        // Pulls a gem down from the block above only when this block is empty and the upper gem is
        // not being destroyed, swapped or playing a one-shot animation.
        if (upper.CanSendGem() && this.isEmpty)
        {
            Gem g = upper.SendGem();
            g.MoveTo(this);
            GetGem(g);
            
        }
    }
}

/// <summary>
/// Top-row block: it takes new gems from its column's spawner instead of from a block above.
/// </summary>
public class StartBlock : Block
{
    /// <summary>
    /// sender.
    /// </summary>
    Spawner sender;
    /// <summary>
    /// Initializes a new instance of the <see cref="StartBlock"/> class.
    /// </summary>
    /// <param name='name'>
    /// Object Name.
    /// </param>
    /// <param name='x'>
    /// x position.
    /// </param>
    /// <param name='y'>
    /// y position.
    /// </param>
    /// <param name='position'>
    /// object position.
    /// </param>
    /// <param name='rotation'>
    /// object rotation.
    /// </param>
    /// <param name='ss'>
    /// sending class.
    /// </param>
    public StartBlock(String name, int x, int y, Vector3 position, Quaternion rotation, Spawner ss)
    {
        this._x = x;
        this._y = y;
        this.currentGem = null;
        _blockGameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Block/SimpleBlock"), position, rotation) as GameObject;
        _blockGameObject.name = name;
        _blockController = _blockGameObject.GetComponent<BlockController>();
        _blockController.LinkBlock(this);

        this.sender = ss;
    }

    /// <summary>
    /// Obtain new Gem from Spawner.
    /// </summary>
    public override void RequestGem()
    {
        // No gem is created while the spawner is waiting, so a top block can stay empty for
        // several frames.
        if (!sender.isWait && this.isEmpty)
        {
            Gem g = sender.CreateNewGem(GemStatic.board);
            g.MoveTo(this);
            GetGem(g);
        }
    }

}

public abstract class Block
{

    #region Protected Fields
    /// <summary>
    /// GameObject for real design.
    /// </summary>
    protected GameObject _blockGameObject;
    /// <summary>
    /// Gem that this block had presential.
    /// </summary>
    Gem _currentGem;
    protected BlockController _blockController;
    protected int _x, _y;
    #endregion

    #region Public Field
    public bool isGemInPosition = false;
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets the game object.
    /// </summary>
    /// <value>
    /// The game object.
    /// </value>
    public GameObject gameObject
    {
        get { return _blockGameObject; }
    }
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public String name
    {
        set { _blockGameObject.name = value; }
        get { return _blockGameObject.name; }
    }
    /// <summary>
    /// Gets or sets the current gem.
    /// </summary>
    /// <value>
    /// The current gem.
    /// </value>
    public Gem currentGem
    {
        // Setting null marks the block empty and clears isGemInPosition; setting a gem only clears
        // the empty flag and leaves the position flag to the caller.
        set
        {
            _currentGem = value;
            if (_currentGem != null)
            {
                _isEmpty = false;
            }
            else
            {
                this.isGemInPosition = false;
                _isEmpty = true;
            }
        }
        get
        {
            return _currentGem;
        }
    }
    /// <summary>
    /// Gets the x.
    /// </summary>
    /// <value>
    /// The x.
    /// </value>
    public int x
    {
        get { return _x; }
    }
    /// <summary>
    /// Gets the y.
    /// </summary>
    /// <value>
    /// The y.
    /// </value>
    public int y
    {
        get { return _y; }
    }
    /// <summary>
    /// The _is empty.
    /// Is true when no gem on this block.
    /// </summary>
    bool _isEmpty = true;
    /// <summary>
    /// Gets a value indicating whether this <see cref="Block"/> is empty.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
    /// </value>
    public bool isEmpty
    {
        get { return this._isEmpty; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Displays the hint.
    /// </summary>
    /// <param name='on'>
    /// True is on. False is off.
    /// </param>
    public void DisplayHint(bool on)
    {
        if (this.gameObject != null)
        {
            _blockController.PlayHint(on);
        }
    }
    /// <summary>
    /// Displays the firework.
    /// </summary>
    /// <param name='isSpacial'>
    /// Whether the firework is special.
    /// </param>
    public void DisplayFirework(bool isSpacial)
    {
        if (this.gameObject != null)
        {
            _blockController.PlayFireWork(isSpacial);
        }
    }
    /// <summary>
    /// Raised when Gem arrived.
    /// Set isGemInPosition to true.
    /// </summary>
    public void GemArrived()
    {
        // Marks the gem as settled, then reports it ready to the destroyer right away instead of
        // waiting for the next BlockController Update.
        this.isGemInPosition = true;

        currentGem.BounceFloor();

        if (currentGem.isReady && isGemInPosition)
        {
            GemStatic.gemDestroyer.GemReady(x, y, currentGem);
        }

        GemStatic.gemDestroyer.AddUpdateList(currentGem);
        
    }
    /// <summary>
    /// Gets the new Gem.
    /// </summary>
    /// <param name='g'>
    /// New Gem.
    /// </param>
    public void GetGem(Gem g)
    {
        this.isGemInPosition = false;
        this.currentGem = g;
        // Gem objects are renamed with the block coordinates and type, which keeps the hierarchy
        // readable while gems move.
        this.currentGem.gameObject.name = "[" + this.x + "," + this.y + "] " + _currentGem.type;
        this.currentGem.currentBlock = this;

        // A gem placed exactly on the block, such as at board setup, counts as arrived at once; a
        // falling gem waits for GemArrived.
        if (g.gameObject.transform.position == this.gameObject.transform.position)
        {
            this.isGemInPosition = true;
        }
    }

    /// <summary>
    /// Sends the gem.
    /// </summary>
    /// <returns>
    /// The gem.
    /// </returns>
    public Gem SendGem()
    {
        this.isGemInPosition = false;
        Gem g = _currentGem;
        // The block is emptied before the gem is handed on, so the receiving block's GetGem sees a
        // gem with no owner.
        this.currentGem = null;
        g.currentBlock = null;

        return g;
    }

    /// <summary>
    /// Determines whether this instance can send gem.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance can send gem; otherwise, <c>false</c>.
    /// </returns>
    public bool CanSendGem()
    {
        // A block can pass its gem down only when it holds one that is not in the middle of being
        // destroyed, swapped or animated.
        if (!isEmpty && !currentGem.isDestroy && !currentGem.isSwap && !currentGem.isPlayNonRepeatedAnimation)
        {
            return true;
        }
        return false;
    }

    public void GemDestroy()
    {
        currentGem = null;
    }

    /// <summary>
    /// Request new Gem.
    /// </summary>
    public abstract void RequestGem();
    /// <summary>
    /// Sets the parent.
    /// </summary>
    /// <param name='parent'>
    /// Parent board.
    /// </param>
    public void SetParent(GameObject parent)
    {
        _blockGameObject.transform.parent = parent.transform;
    }
    #endregion
}
