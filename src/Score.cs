/*
 * Base model for one leaderboard row: the data (name, score, uid, rank, own-row flag) and the Set
 * methods that write it into a spawned row prefab. Subclasses create the prefab in
 * CreateGameObject, look up its labels and backgrounds, and then call the Set methods, which rely
 * on those fields already being filled. Equals, GetHashCode and == compare only name, score and
 * uid, so rank and isMyScore play no part.
 */
using UnityEngine;

public abstract class Score {
	/// <summary>
	/// Rank 0 means no rank, and SetRank shows it as "#".
	/// </summary>
	protected int _rank = 0;
	protected int _score = 0;
	public string uid = string.Empty;
	public bool isMyScore = false;

	public GameObject gameObject;
	protected GameObject background;
	protected GameObject backgroundMe;
	protected UILabel scoreLabel;
	protected UILabel nameLabel;
	protected UILabel rankLabel;
	protected FacebookImageController picture;
	public bool hasGameObject = false;
	public SendHeartButton sendHeartButton;
	public abstract void SetButton();
	public abstract void CreateGameObject();

	protected string _name = string.Empty;
	public int rank {
		get {
			return this._rank;
		}
		set {
			// Zero or negative values are ignored, leaving the previous rank.
			if (value > 0) {
				this._rank = value;
			}
		}
	}
	public string name {
		get {
			return this._name;
		}
		set {
			this._name = value;
		}
	}
	public int score {
		get {
			return this._score;
		}
		set {
			this._score = value;
		}
	}
	public override bool Equals(object obj) {
		if (obj == null) {
			return false;
		}

		Score scoreObj = obj as Score;
		// Casting to object keeps the overloaded == below from being called recursively.
		if ((System.Object)scoreObj == null) {
			return false;
		}
		
		return (this.name == scoreObj.name) && (this.score == scoreObj.score) && (this.uid == scoreObj.uid);
	}
	public bool Equals(Score scoreObj) {
		if ((System.Object)scoreObj == null) {
			return false;
		}
		
		return (this.name == scoreObj.name) && (this.score == scoreObj.score) && (this.uid == scoreObj.uid);
	}
	public void SetBg() {
		if (isMyScore) {
			NGUITools.SetActive(background, false);
			NGUITools.SetActive(backgroundMe, true);
		}
		else {
			NGUITools.SetActive(background, true);
			NGUITools.SetActive(backgroundMe, false);
		}
	}
	public override int GetHashCode() {
		// Combines the same three fields that Equals compares, so equal rows hash alike. name and
		// uid must not be null here.
		return uid.GetHashCode() ^ name.GetHashCode() ^ score.GetHashCode();
	}
	public void SetName(bool isGlobal) {
		// A 20-character name becomes its first 19 characters in a global row, or its first 15 in
		// a friend row.
		int allow = 15;
		if (isGlobal) {
			allow = 19;
		}
		
		if (this.name.Length >= allow) {
			this.nameLabel.text = this.name.Substring(0, allow);
		}
		else {
			this.nameLabel.text = this.name;
		}
	}
	public void SetScore() {
		if (this.score > 0) {
			// Thousands grouping with the current culture's separator, so 1234567 becomes
			// 1,234,567. A zero or negative score shows "No Score" instead.
			this.scoreLabel.text = this.score.ToString("###,###,###,##0");
		}
		else {
			this.scoreLabel.text = "No Score";
		} 
	}
	public void SetRank() {
		// Ranks 1 to 3 show the matching medal child and blank the label. A rank of 0 shows only
		// "#" and leaves the medal children as they were.
		if (this.rank > 0) {
			if (this.rank == 1) {
				rankLabel.text = string.Empty;
				NGUITools.SetActive(gameObject.transform.Find("Rank1").gameObject, true);
				NGUITools.SetActive(gameObject.transform.Find("Rank2").gameObject, false);
				NGUITools.SetActive(gameObject.transform.Find("Rank3").gameObject, false);
			}
			else if (rank == 2) {
				rankLabel.text = string.Empty;
				NGUITools.SetActive(gameObject.transform.Find("Rank1").gameObject, false);
				NGUITools.SetActive(gameObject.transform.Find("Rank2").gameObject, true);
				NGUITools.SetActive(gameObject.transform.Find("Rank3").gameObject, false);	
			}
			else if (rank == 3) {
				rankLabel.text = string.Empty;
				NGUITools.SetActive(gameObject.transform.Find("Rank1").gameObject, false);
				NGUITools.SetActive(gameObject.transform.Find("Rank2").gameObject, false);
				NGUITools.SetActive(gameObject.transform.Find("Rank3").gameObject, true);	
			}
			else {
				rankLabel.text = "#"+this.rank.ToString();
				NGUITools.SetActive(gameObject.transform.Find("Rank1").gameObject, false);
				NGUITools.SetActive(gameObject.transform.Find("Rank2").gameObject, false);
				NGUITools.SetActive(gameObject.transform.Find("Rank3").gameObject, false);
			}
		}
		else {
			this.rankLabel.text = "#";
		}
		
	}
	public static bool operator == (Score s1, Score s2) {
		// If both are null, return true.
		if ((System.Object)s2 == null && (System.Object)s1 == null) {
			return true;
		}
		
		// If one is null, but not both, return false.
		if ((System.Object)s2 == null || (System.Object) s1 == null) {
			return false;
		}
		return (s1.name == s2.name)
			&& (s1.score == s2.score)
				&& (s1.uid == s2.uid);
	}
	public static bool operator != (Score s1, Score s2) {
		// If both are null, return false.
		if ((System.Object)s2 == null && (System.Object)s1 == null) {
			return false;
		}
		
		// If one is null, but not both, return true.
		if ((System.Object)s2 == null || (System.Object) s1 == null) {
			return true;
		}
		return (s1.name != s2.name) 
			|| (s1.score != s2.score) 
				|| (s1.uid != s2.uid);
	}
}
