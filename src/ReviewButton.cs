using UnityEngine;

public class ReviewButton : MonoBehaviour {

	public GameObject reviewController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs reviewController set in the inspector and carrying a ReviewController.
	/// </summary>
	void OnClick(){
		reviewController.GetComponent<ReviewController>().OpenReview();
	}
}
