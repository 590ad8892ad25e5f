/*
 * Forwards a click to methodName on gameObjectRef and ignores further clicks until waitSec seconds
 * have passed.
 */
using UnityEngine;

public class OnClickButton : MonoBehaviour
{

    bool isClick = false;
    float t = 0;
    public float waitSec = 0.5f;

    public GameObject gameObjectRef;
    public string methodName = string.Empty;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isClick)
        {
            t += Time.deltaTime;

            // Once waitSec has passed, the lock clears and the timer restarts at 0 for the next
            // click.
            if (t >= waitSec)
            {
                t = 0;
                isClick = false;
            }
        }
    }

    void OnClick()
    {
        if (!isClick)
        {
            isClick = true;
            t = 0;
            gameObjectRef.SendMessage(methodName);
        }
    }
}
