/*
 * Times a linked Spawner's pause: while its isWait flag is set, frame time accumulates here, and
 * the flag is cleared once waitTime seconds have passed.
 */
using UnityEngine;

public class SpawnerController : MonoBehaviour {

    private Spawner mySpawner;
    public bool isStart;
    private float w;
    public float waitTime=1f;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // LinkSpwaner must be called before the first frame, because this reads mySpawner
        // directly.
        if (mySpawner.isWait)
        {
            w += Time.deltaTime;
            if (w >= waitTime)
            {
                w = 0;
                mySpawner.isWait = false;
            }
        }
    }

    public void LinkSpwaner(Spawner s)
    {
        mySpawner = s;
    }
}
