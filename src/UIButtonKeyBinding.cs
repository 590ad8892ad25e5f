/*
 * Lets a keyboard key act like a click by sending OnPress and OnClick messages to this object's
 * components.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
    private void Update()
    {
        if (!UICamera.inputHasFocus && this.keyCode != KeyCode.None)
        {
            if (Input.GetKeyDown(this.keyCode))
            {
                base.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            }
            // Release sends OnPress(false) and then OnClick; nothing is sent while UI input has
            // focus or keyCode is None.
            if (Input.GetKeyUp(this.keyCode))
            {
                base.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                base.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public KeyCode keyCode;
}
