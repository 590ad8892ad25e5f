/*
 * Automatic player: while isPlay is set, every waitTime seconds it scores each occupied cell with
 * NumSwap for the player's gem type and taps the best cell, if any scores above zero.
 */
using UnityEngine;

public class BotController : MonoBehaviour {
	public bool isPlay = false;
	
	public GameObject player;
	
	private Player _player;
	
	private float elapsed = 0;
	public float waitTime = 1;
	
	public Gem myGem {
		get { return _player.GetPlayerGem(); }
	}
	
	public int row {
		get { return _player.gemDestroyer.gRow; }
	}
	
	public int column {
		get { return _player.gemDestroyer.gColumn; }
	}
	
	public Gem[,] gem {
		get { return _player.gemDestroyer.gem; }
	}
	
	// Use this for initialization
	void Start () {
		_player = player.GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isPlay) {
			elapsed += Time.deltaTime;
			if (elapsed >= waitTime) {
				// Subtracting instead of zeroing keeps the leftover time, so a long frame does not
				// delay the next move.
				elapsed -= waitTime;
				FindBestGem();
			}
		}
	}
	
	public void PlayAt(int x, int y) {
		GameObject g = GameObject.Find("["+x+","+y+"] "+gem[x,y].type);
		if (g != null) {
			g.SendMessage("OnTapHit");
		} else {
			Debug.Log("Can't play ["+x+","+y+"] "+gem[x,y].type);
		}
	}
	
	public void StopPlay() {
		isPlay = false;
	}
	
	public void FindBestGem() {
		int bestX = -1;
		int bestY = -1;
		int point = 0;
		for (int x = row-1; x >= 0; x--) {
			for (int y = column-1; y >= 0; y--) {
				if (gem[x,y] != null) {
					int n = _player.gemDestroyer.NumSwap(myGem.type, x, y);
					// Strict greater-than keeps the first best cell found, and the scan runs from
					// high indices down, so ties go to the larger x, then the larger y.
					if (n > point) {
						point = n;
						bestX = x;
						bestY = y;
					}
				}
			}
		}
		if (point > 0) {
			PlayAt(bestX,bestY);
		}
	}
}
