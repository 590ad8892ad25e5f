// Stand-in for NGUI's UIRoot: keeps the virtual screen heights the game sets; no scaling.
using UnityEngine;

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}
