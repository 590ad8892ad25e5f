// Stand-in for the Facebook SDK's FBComponentFactory: finds (or adds) a component on the SDK's one
// kept-alive game object.
using UnityEngine;

namespace Facebook
{
	public enum IfNotExist
	{
		AddNew,
		ReturnNull
	}

	public static class FBComponentFactory
	{
		const string objectName = "UnityFacebookSDKPlugin";

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour {
			GameObject go = GameObject.Find(objectName);
			if(go == null) {
				go = new GameObject(objectName);
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			T component = go.GetComponent<T>();
			if(component == null && ifNotExist == IfNotExist.AddNew) {
				component = go.AddComponent<T>();
			}
			return component;
		}
	}
}
