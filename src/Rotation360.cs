/*
 * Turns the object by negative angles about Z. In step mode it jumps 45° every time seconds,
 * carrying leftover time so the rate holds. Otherwise it turns smoothly at 45/time degrees per
 * second, which is 450 with the default 0.1.
 */
using UnityEngine;

public class Rotation360 : MonoBehaviour {
	
	public bool isStep = true;
	
	
	private float t = 0;
	public float time = 0.1f;
	
	public bool isUpdate = true;
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		if(isStep && isUpdate){
			t += Time.deltaTime;
			if(t >= time){
				gameObject.transform.eulerAngles = gameObject.transform.eulerAngles + new Vector3(0,0,-45);
				t -= time;
			}
		}else{
			t = Time.deltaTime;
			gameObject.transform.eulerAngles = gameObject.transform.eulerAngles + new Vector3(0,0,t*(-45 / time));
		}
	    
		
	}
	
	void OnEnable(){
		isUpdate = true;
	}
	
	void OnDisable(){
		isUpdate = false;
	}
	
}
