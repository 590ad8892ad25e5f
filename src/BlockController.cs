using UnityEngine;
/// <summary>
/// Block controller.
/// </summary>
public class BlockController : MonoBehaviour
{
    Block _myBlock;
    /// <summary>
    /// The object that displayed when player want to swap this block's gem.
    /// </summary>
    GameObject _hintObject;
    /// <summary>
    /// Prefab of firework effect.
    /// </summary>
    GameObject _fireworkObject;
    bool isPlayFireworkAnimation = false;
    public bool isEmpty_m;
    public bool isPlayFireworkAnimation_m;
    public bool isGemArrived_m;
    public Block myBlock
    {
        get { return _myBlock; }
    }
    public Gem currentGem
    {
        get { return this.myBlock.currentGem; }
    }
    public GameObject hintObject
    {
        get { return _hintObject; }
    }
    public GameObject fireworkObject
    {
        get { return _fireworkObject; }
    }
    // Use this for initialization
    void Start()
    {
        _fireworkObject = transform.Find("Firework").gameObject;
        _hintObject = transform.Find("Hint").gameObject;
        NGUITools.SetActive(hintObject, false);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame an empty block asks for a gem, then reports to the destroyer whether its cell
        // holds a ready, settled gem; an empty cell is always reported unready.
        if (myBlock != null)
        {
            if (myBlock.isEmpty)
            {
                myBlock.RequestGem();
            }
            if (currentGem != null)
            {
                if (currentGem.isReady && myBlock.isGemInPosition)
                {
                    GemStatic.gemDestroyer.GemReady(myBlock.x,myBlock.y,currentGem);
                }
                else
                {
                    GemStatic.gemDestroyer.GemUnReady(myBlock.x,myBlock.y);
                }
            }
            else
            {
                GemStatic.gemDestroyer.GemUnReady(myBlock.x,myBlock.y);
            }
        }

        //Debug Var
        isEmpty_m = myBlock.isEmpty;
        isPlayFireworkAnimation_m = this.isPlayFireworkAnimation;
        isGemArrived_m = myBlock.isGemInPosition;
    }

    /// <summary>
    /// Play firework Effect.
    /// </summary>
    public void PlayFireWork(bool isSpacial)
    {
		this.isPlayFireworkAnimation = true;
		NGUITools.SetActive(fireworkObject, true);
		fireworkObject.GetComponent<tk2dSpriteAnimator>().Play("Firework");
		// Assigning the delegate replaces any earlier handler instead of adding to it.
		fireworkObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.OnCompleteFireworkAnimate;
    }

    public void OnCompleteFireworkAnimate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
    {
        this.isPlayFireworkAnimation = false;
        NGUITools.SetActive(fireworkObject, false);
    }

    /// <summary>
    /// Plays the hint.
    /// </summary>
    /// <param name='mode'>
    /// When is true object is enable.
    /// Oterwise false.
    /// </param>
    public void PlayHint(bool mode)
    {
        if (mode)
        {
            NGUITools.SetActive(hintObject, true);
        }
        else
        {
            NGUITools.SetActive(hintObject, false);
        }
    }

    public void LinkBlock(Block b)
    {
        this._myBlock = b;
    }
    
}
