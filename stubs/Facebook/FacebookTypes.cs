// Stand-in for the Facebook SDK's small types: the Graph HTTP method and the callback delegates.
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public delegate void InitDelegate();
	public delegate void FacebookDelegate(FBResult result);
	public delegate void HideUnityDelegate(bool isUnityShown);
}
