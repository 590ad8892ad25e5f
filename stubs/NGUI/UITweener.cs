// Stand-in for NGUI's UITweener: the base of the tween components (only TweenColor is used).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
}
