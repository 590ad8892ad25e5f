/*
 * Tracks the player's hearts as up to five regular hearts plus an overflow count, and mirrors them
 * on two rows of five HeartNode slots with "+N" labels. IntialHeart loads the counts and refill
 * timing from a server JSON reply, then sets isStart so Update begins counting. While fewer than
 * five regular hearts remain, Update counts down one second at a time and calls AddHeart at the
 * end of each period. Spending a heart takes from the overflow first, then from the regular
 * hearts; every change redraws both rows through SetShowHeart.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class HeartController: MonoBehaviour {
    public GameObject heart1_1;
    public GameObject heart1_2;
    public GameObject heart1_3;
    public GameObject heart1_4;
    public GameObject heart1_5;
    public GameObject heartTimer1;
    private UILabel _heartTimer1;
    public GameObject heartLabel1;
    private UILabel _heartLabel1;
    public GameObject heart2Panel;
    public GameObject whitePanel;
    public GameObject heart2_1;
    public GameObject heart2_2;
    public GameObject heart2_3;
    public GameObject heart2_4;
    public GameObject heart2_5;
    public GameObject heartTimer2;
    private UILabel _heartTimer2;
    public GameObject heartLabel2;
    private UILabel _heartLabel2;
    /// <summary>
    /// Regular hearts, kept within 0..5; any amount above five is held in addHeart.
    /// </summary>
    private int currentHeart;
    /// <summary>
    /// Hearts beyond the five regular ones; spending takes from here first.
    /// </summary>
    private int addHeart;
    private int offset;
    private int period;
    /// <summary>
    /// Seconds left until the next refill, shown as mm:ss; it starts at period minus offset.
    /// </summary>
    private int countDownSec;
    /// <summary>
    /// Set only by IntialHeart; until then Update hides the timers and does not count.
    /// </summary>
    private bool isStart;
    /// <summary>
    /// Frame time gathered until a whole second can be taken off countDownSec.
    /// </summary>
    private float t;
    public GameObject playButton;
    private GameObject heartPosition;

    // Use this for initialization
    private void Start () {
        NGUITools.SetActive (whitePanel, false);
    }

    /// <summary>
    /// With no hearts at all, both counts stay unchanged, but the display is still redrawn.
    /// </summary>
    public void UseHeart() {
        if (addHeart > 0) {
            addHeart--;
        } else if (currentHeart > 0) {
            currentHeart--;
        }

        SetShowHeart ();

    }

    public void UseHeartAnimation() {
        Debug.Log ("Use Heart");

        // This is read before the decrement, so it includes the heart being spent. For example, 3
        // hearts give index 3, and the animation starts from heart2_3, the slot that turns off; 6
        // or more fall to the default and start from the "+N" label.
        int index = GetNumHeart ();

        if (addHeart > 0) {
            addHeart--;
        } else if (currentHeart > 0) {
            currentHeart--;
        }

        NGUITools.SetActive (whitePanel, true);
        PlayUseHeartAnimation (index);
        SetShowHeart ();
    }

    private void PlayUseHeartAnimation(int index) {
        switch (index) {
        case 1:
            heartPosition = heart2_1;
            break;
        case 2:
            heartPosition = heart2_2;
            break;
        case 3:
            heartPosition = heart2_3;
            break;
        case 4:
            heartPosition = heart2_4;
            break;
        case 5:
            heartPosition = heart2_5;
            break;
        default:
            heartPosition = heartLabel2;
            break;
        }

        // The prefab is spawned at the chosen slot, parented under heart2Panel with unit local
        // scale, and flies toward playButton.
        GameObject temp = GameObject.Instantiate (Resources.Load ("GUI/UseHeart1"), heartPosition.transform.position, heartPosition.transform.rotation) as GameObject;
        temp.transform.parent = heart2Panel.transform;
        temp.transform.localScale = new Vector3 (1f, 1f, 1f);
        temp.GetComponent<PlayUseHeart>().destination = playButton;
        temp.GetComponent<PlayUseHeart>().StartPlay ();
        StartCoroutine ("WaitPlayUseHeart");
    }

    IEnumerator WaitPlayUseHeart() {
        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// True while any heart is left, counting the overflow.
    /// </summary>
    public bool CanUseHeart() {
        if (addHeart > 0 || currentHeart > 0) {
            return true;
        } else {
            return false;
        }
    }

    // Update is called once per frame
    private void Update () {
        // Counting runs only below five regular hearts. Otherwise t is reset, so a later countdown
        // starts on a fresh second.
        if (currentHeart < 5 && isStart) {
            t += Time.deltaTime;
            NGUITools.SetActive (heartTimer1, true);
            NGUITools.SetActive (heartTimer2, true);
            SetHeartTime (countDownSec);
            if (t >= 1f) {
                t -= 1f;
                countDownSec -= 1;
                // The refill comes when the count passes below zero, one second after 00:00 is
                // shown. With period 600, that is 601 ticks from a reset, and countDownSec goes
                // back to 600.
                if (countDownSec < 0) {
                    AddHeart ();
                    Debug.Log ("Get Current Heart: " + currentHeart);
                    countDownSec = period;
                }
            }
        } else {
            t = 0f;
            NGUITools.SetActive (heartTimer1, false);
            NGUITools.SetActive (heartTimer2, false);
        }
    }

    private void SetHeartTime(int s) {
        if (_heartTimer1 == null) {
            _heartTimer1 = heartTimer1.GetComponent<UILabel>();
        }
        if (_heartTimer2 == null) {
            _heartTimer2 = heartTimer2.GetComponent<UILabel>();
        }

        int m = 0;
        int ss = s;
        // For example, 125 seconds gives m = 2 and ss = 5, shown as "02:05"; values under 60 keep
        // m at 0.
        if (ss >= 60) {
            m = ss / 60;
            ss = ss % 60;
        }
        _heartTimer1.text = m.ToString ("00") + ":" + ss.ToString ("00");
        _heartTimer2.text = m.ToString ("00") + ":" + ss.ToString ("00");
    }

    /// <summary>
    /// At five regular hearts, an added heart goes to the overflow: 5 becomes 6, then is clamped
    /// back to 5, and addHeart rises by one.
    /// </summary>
    public void AddHeart() {
        currentHeart++;
        if (currentHeart > 5) {
            addHeart++;
            currentHeart = 5;
        }
        SetShowHeart ();
    }

    /// <summary>
    /// The total that can be spent, overflow included.
    /// </summary>
    public int GetNumHeart() {
        return currentHeart + addHeart;
    }

    public void IntialHeart(string result) {
        IDictionary temp = (IDictionary)MiniJSON.Json.Deserialize (result);
        // A reply without heart fields (the offline coin exchange, a payment) leaves the hearts and
        // their countdown as they are.
        if (temp ["currentenergy"] == null) {
            return;
        }

        string tempS = string.Empty;
        if (temp ["currentenergy"] != null) {
            tempS = temp ["currentenergy"].ToString ();
            // A server total above five is split: for example, 8 becomes 5 regular hearts plus 3
            // extra.
            currentHeart = int.Parse (tempS);
            if (currentHeart > 5) {
                addHeart = currentHeart - 5;
                currentHeart = 5;
            } else {
                addHeart = 0;
            }

        } 
        // A missing offset keeps the value from the previous reply.
        if (temp ["offset"] != null) {
            tempS = temp ["offset"].ToString ();
            offset = int.Parse (tempS);
        } 
        if (temp ["period"] != null) {
            tempS = temp ["period"].ToString ();
            period = int.Parse (tempS);
        } else {
            // Without a period field, the refill interval falls back to 600 seconds.
            period = 600;
        }
        if (temp ["lastupdate"] != null) {
            tempS = temp ["lastupdate"].ToString ();
        }
        if (temp ["timestamp"] != null) {
            tempS = temp ["timestamp"].ToString ();
        }

        // For example, a period of 600 and an offset of 150 give 450 seconds, shown as "07:30".
        countDownSec = period - offset;
        SetShowHeart ();
        isStart = true;
    }

    /// <summary>
    /// The first currentHeart slots in each row are turned on and the rest off; for example, 3
    /// lights slots 1 to 3 and darkens 4 and 5.
    /// </summary>
    public void SetShowHeart() {
        if (currentHeart >= 1) {
            SetHeart (true, heart1_1);
            SetHeart (true, heart2_1);
        } else {
            SetHeart (false, heart1_1);
            SetHeart (false, heart2_1);
        }
        if (currentHeart >= 2) {
            SetHeart (true, heart1_2);
            SetHeart (true, heart2_2);
        } else {
            SetHeart (false, heart1_2);
            SetHeart (false, heart2_2);
        }
        if (currentHeart >= 3) {
            SetHeart (true, heart1_3);
            SetHeart (true, heart2_3);
        } else {
            SetHeart (false, heart1_3);
            SetHeart (false, heart2_3);
        }
        if (currentHeart >= 4) {
            SetHeart (true, heart1_4);
            SetHeart (true, heart2_4);
        } else {
            SetHeart (false, heart1_4);
            SetHeart (false, heart2_4);
        }
        if (currentHeart >= 5) {
            SetHeart (true, heart1_5);
            SetHeart (true, heart2_5);
        } else {
            SetHeart (false, heart1_5);
            SetHeart (false, heart2_5);
        }
        SetAddHeart ();

    }

    private void SetAddHeart() {
        if (_heartLabel1 == null) {
            _heartLabel1 = heartLabel1.GetComponent<UILabel>();
        }
        if (_heartLabel2 == null) {
            _heartLabel2 = heartLabel2.GetComponent<UILabel>();
        }

        // The "+N" label appears only when all five regular hearts are full; for example, 1234
        // shows "+1,234" and 0 shows "+0".
        if (addHeart >= 0 && currentHeart >= 5) {
            _heartLabel1.text = "+" + addHeart.ToString ("###,##0");
            _heartLabel2.text = "+" + addHeart.ToString ("###,##0");
        } else {
            _heartLabel1.text = string.Empty;
            _heartLabel2.text = string.Empty;
        }
    }

    private void SetHeart(bool isOn, GameObject heart) {
        if (isOn) {
            heart.GetComponent<HeartNode>().SetHeart (true);
        } else {
            heart.GetComponent<HeartNode>().SetHeart (false);
        }
    }

}
