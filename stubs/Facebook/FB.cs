// Stand-in for the Facebook SDK's FB class: sign-in can't be had here, so Login signs in as the
// test user named in the data file given by the environment variable GAME_FB_DATA, and the
// Graph calls, app requests and feed posts are answered from that data at once.
using System;
using System.Collections.Generic;
using Facebook;
using Prime31;
using UnityEngine;

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = string.Empty;
	public static string AccessToken { get; private set; } = string.Empty;

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }
	}

	/// <summary>
	/// Unlike the SDK, which sets up its platform component before calling back, this calls
	/// onInitComplete at once and ignores onHideUnity and authResponse.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
		Debug.Log("Facebook init");
		if(onInitComplete != null) {
			onInitComplete();
		}
	}

	/// <summary>
	/// scope is ignored here; the SDK requests these permissions when logging in.
	/// </summary>
	public static void Login(string scope = "", FacebookDelegate callback = null) {
		string error = FacebookTestData.Load(Environment.GetEnvironmentVariable("GAME_FB_DATA"));
		string id = null;
		if(error == null) {
			id = FacebookTestData.loginUser;
			if(id == null || FacebookTestData.FindUser(id) == null) {
				error = "the test user " + id + " is not among the users";
			}
		}
		if(error != null) {
			Debug.Log("Facebook login failed: " + error);
			Call(callback, new FBResult("{\"is_logged_in\":false}", error));
			return;
		}
		IsLoggedIn = true;
		UserId = id;
		AccessToken = "token-" + id;
		Debug.Log("Facebook login as " + id + " (" + FacebookTestData.Name(id) + ")");
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["is_logged_in"] = true;
		answer["user_id"] = UserId;
		answer["access_token"] = AccessToken;
		Call(callback, new FBResult(Json.jsonEncode(answer)));
	}

	public static void Logout() {
		Debug.Log("Facebook logout " + UserId);
		IsLoggedIn = false;
		UserId = string.Empty;
		AccessToken = string.Empty;
	}

	public static void PublishInstall(FacebookDelegate callback = null) {
		Debug.Log("Facebook publish install");
		Call(callback, new FBResult("true"));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) {
		Call(callback, FacebookGraph.Answer(query, method, formData));
	}

	// There is no friend picker: with no recipients given, every friend is picked.
	public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null) {
		if(!IsLoggedIn) {
			Call(callback, FacebookGraph.Fail("Not logged in"));
			return;
		}
		IEnumerable<string> candidates = to != null ? to : FacebookTestData.Friends(UserId);
		List<string> recipients = new List<string>();
		foreach(string uid in candidates) {
			if(maxRecipients.HasValue && recipients.Count >= maxRecipients.Value) {
				break;
			}
			bool excluded = excludeIds != null && Array.IndexOf(excludeIds, uid) >= 0;
			if(!excluded && !recipients.Contains(uid) && FacebookTestData.FindUser(uid) != null) {
				recipients.Add(uid);
			}
		}
		if(recipients.Count == 0) {
			Debug.Log("Facebook request \"" + title + "\" went to no one");
			Call(callback, new FBResult("{\"cancelled\":true}"));
			return;
		}
		string requestId = FacebookTestData.AddRequests(UserId, recipients, data, message);
		Debug.Log("Facebook request " + requestId + " \"" + title + "\" (" + data + ") from " + UserId + " to " + string.Join(",", recipients) + ": " + message);
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["request"] = requestId;
		answer["to"] = new List<object>(recipients);
		Call(callback, new FBResult(Json.jsonEncode(answer)));
	}

	/// <summary>
	/// Only link, linkCaption and linkDescription reach the log; toId and the other arguments are
	/// ignored, while the SDK's feed dialog posts to the toId profile.
	/// </summary>
	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null) {
		if(!IsLoggedIn) {
			Call(callback, FacebookGraph.Fail("Not logged in"));
			return;
		}
		Debug.Log("Facebook feed post by " + UserId + ": " + linkCaption + " - " + linkDescription + " (" + link + ")");
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["id"] = FacebookGraph.NewPostId();
		Call(callback, new FBResult(Json.jsonEncode(answer)));
	}

	static void Call(FacebookDelegate callback, FBResult result) {
		if(callback != null) {
			callback(result);
		}
	}
}
