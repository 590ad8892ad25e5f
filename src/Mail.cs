/*
 * Base for one mailbox entry. Subclasses instantiate the row in CreateGameObject, fill its labels
 * through SetName and SetMessage, wire its button in SetButton and remove the row in
 * CompleteAction. SetName cuts sender names of 18 characters or more to 18.
 */
using UnityEngine;

public abstract class Mail {
	public GameObject gameObject;
	protected UILabel _nameLabel;
	protected UILabel _messageLabel;
	protected FacebookImageController fbImage;
	protected GameObject buttonObject;
	
	public string rid;
	public string fid;
	protected string fromName;
	protected string message;
	public string type;
	
	protected string real_rid;

	public void SetName(){
		int limit = 18;
		if (fromName.Length >= limit) {
			_nameLabel.text = fromName.Substring(0,limit);
		}else{
			_nameLabel.text = fromName;
		}
	}
	
	public void SetMessage(){
		_messageLabel.text = message;
	}

	public abstract void SetButton();

	public abstract void CreateGameObject(string new_name);

	public abstract void CompleteAction(bool isComplete);
}
