// Stand-in for NGUI's UICenterOnChild: the game only switches it off; it does nothing here.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {
}
