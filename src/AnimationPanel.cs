using UnityEngine;

/// <summary>
/// Slides a panel between a hidden and a shown local position with a two-leg bounce: Show
/// overshoots the show point by bounceOffSet then settles, Hide pulls back by bounceOffSet then
/// leaves.
/// </summary>
public class AnimationPanel : MonoBehaviour {
	public bool isAnimation_editor = false;											// เป็น flag สำหรับโชว์ใน editor เท่านั้น ใช้งานจริงอ้างถึง isAnimation
	public float showX; 															// ตำแหน่ง UI x ที่ active apge 
	public float showY;																// ตำแหน่ง UI y ที่ active 
	public float hideX;																// ตำแหน่ง UI x ที่ disable
	public float hideY;																// ตำแหน่ง UI y ที่ disable
	public GameObject blackOverLay;													// Black Overlay
	private float time1 = 0.025f;													// เวลาของ animation ช่วงแรก
	private float time2 = 0.25f;													// เวลาของ animation ช่วงสอง
	private float bounceOffSet = 70f;												// Bounce offset ระยะเด้ง
	public bool isShow = true;														// สถานของ parent object เป็น true คือ active อยู่  false คือ disable อยู่ 
	public bool isCanDisable = true;												// ถ้าเป็น true panel นี้จะ disable เมื่อ hide เสร็จแล้ว ถ้าเป็น false จะไม่ หรือปิดการทำงาน
	// CALL BACK
	private CallBackMethod callBack;												// call back To external callling class ตอน animation เสร็จ
	// PRIVATE VAR
	private bool isAnimation = false;												// ใช้เช็คเวลา ถ้า true แสดงว่า  panal กำลัง active
	private Vector2 destinationPoint;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Mirrors the private flag into the inspector each frame; nothing reads isAnimation_editor
		// back.
		isAnimation_editor = isAnimation;
	}
	
	public void Active (bool t) {
		if (t){
			Show();
		}else{
			Hide();
		}
	}
	
	public void Active (bool t, CallBackMethod cb) {
		// The callback is stored until the current show or hide finishes and is cleared after one
		// call, so a later Active without a callback leaves the old one in place to fire.
		callBack = cb;
		if (t){
			Show();
		}else{
			Hide();
		}
	}
	
	// parent object panel จะ active บน UI เท่านั้น (อาจจะซ่อนไว้) 
	#region ShowAnimation
	public void Show () {
		// Calling Show mid-animation stops the running tween so the two legs of the old animation
		// don't overlap the new one; the panel then snaps to the hide point.
		if (isAnimation) {
			isAnimation = false;
			iTween.Stop(this.gameObject);
		}
		isShow = true;
		isAnimation = true;
		if (blackOverLay != null) {
			NGUITools.SetActive(blackOverLay, true);
		}
		NGUITools.SetActive(this.gameObject, true);
		// Starts from the hide point every time, so Show always plays the full slide even if the
		// panel was already visible.
		this.gameObject.transform.localPosition = new Vector3(hideX, hideY, this.gameObject.transform.localPosition.z);
		MoveShow(new Vector2(showX, showY));
	}
	private void MoveShow (Vector2 des) {
		destinationPoint = des;
		Vector2 tempPoint;
		float tempY = 0f;	
		// up or down: the overshoot goes past the show point, away from the hide point's side
		if (hideY < 0){
			tempY = des.y + bounceOffSet;			
		}else{
			tempY = des.y - bounceOffSet;
		}
		tempPoint = new Vector3(des.x,tempY, this.gameObject.transform.localPosition.z);	
		// The first leg uses the long time2 (0.25 s) and the settle leg the short time1 (0.025 s);
		// Hide uses them the other way round.
		MoveShow1(tempPoint, time2);		
	}
	
	private void MoveShow1 (Vector2 des, float playtime) {
		// Both legs go through iTween oncomplete by method name on this GameObject, so renaming
		// MoveShow1Complete or MoveShowComplete silently breaks the chain.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", des.x, "y", des.y, "islocal", true, "time", playtime, "easetype", iTween.EaseType.linear, "oncomplete", "MoveShow1Complete", "oncompletetarget", this.gameObject));
	}
	
	private void MoveShow1Complete () {
		MoveShow2(destinationPoint, time1);
	}
	
	private void MoveShow2 (Vector2 des, float playtime) {
		iTween.MoveTo(this.gameObject, iTween.Hash("x", des.x, "y", des.y, "islocal", true, "time", playtime, "easetype", iTween.EaseType.linear, "oncomplete", "MoveShowComplete", "oncompletetarget", this.gameObject));
	}
	
	private void MoveShowComplete () {
		isAnimation = false;
		if (callBack != null) {
			callBack();
			callBack = null;
		}
	}
	#endregion
	#region HideAnimation
	public void Hide () {
		if (isAnimation) {
			isAnimation = false;
			iTween.Stop(this.gameObject);
		}
		isShow = false;
		isAnimation = true;
		// The panel is activated even while hiding, because the tween needs a live object to run
		// on.
		NGUITools.SetActive(this.gameObject, true);
		this.gameObject.transform.localPosition = new Vector3(showX, showY, this.gameObject.transform.localPosition.z);
		MoveHide(new Vector2(hideX, hideY));
	}
	private void MoveHide (Vector2 des) {
		destinationPoint = des;
		Vector2 tempPoint;
		float tempY = 0f;
		// up or down
		if (des.y >= 0){
			// The pull-back goes toward zero from the current (show) position: with a hide point
			// at y 500 and show point at 0, the panel first moves to -70, then out to 500.
			tempY = this.gameObject.transform.localPosition.y - bounceOffSet;			
		}else{
			tempY = this.gameObject.transform.localPosition.y + bounceOffSet;
		}
		tempPoint = new Vector3(this.gameObject.transform.localPosition.x, tempY, this.gameObject.transform.localPosition.z);	
		MoveHide1(tempPoint, time1);		
	}
	
	private void MoveHide1 (Vector2 des, float playtime) {
		iTween.MoveTo(this.gameObject, iTween.Hash("x", des.x, "y", des.y, "islocal", true, "time", playtime, "easetype", iTween.EaseType.linear, "oncomplete", "MoveHide1Complete", "oncompletetarget", this.gameObject));
	}
	
	private void MoveHide1Complete () {
		MoveHide2(destinationPoint, time2);
	}
	
	private void MoveHide2 (Vector2 des, float playtime) {
		iTween.MoveTo(this.gameObject, iTween.Hash("x", des.x, "y", des.y, "islocal", true, "time", playtime, "easetype", iTween.EaseType.linear, "oncomplete", "MoveHideComplete", "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Only after the final leg does the panel deactivate, if isCanDisable, and the overlay always
	/// turns off, before the callback runs.
	/// </summary>
	private void MoveHideComplete () {
		isAnimation = false;	
		if (isCanDisable) {
			NGUITools.SetActive(this.gameObject, false);			
		}
		if (blackOverLay != null) {
			NGUITools.SetActive(blackOverLay, false);
		}
		if (callBack != null) {
			callBack();
			callBack = null;
		}
	}
	#endregion
	
}
