// Part of the Facebook SDK stand-in (not an SDK type): answers the Graph API calls the game makes
// (FB.API) from the test data, as JSON text shaped like Facebook's answers.
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Prime31;
using UnityEngine;

internal static class FacebookGraph
{
	static int posts;

	public static FBResult Answer(string query, HttpMethod method, Dictionary<string, string> formData) {
		if(!FB.IsLoggedIn) {
			return Fail("An active access token must be used to query " + query);
		}
		string path = query;
		Dictionary<string, string> args = new Dictionary<string, string>();
		int mark = query.IndexOf('?');
		if(mark >= 0) {
			path = query.Substring(0, mark);
			// Of the query arguments only q is read, so a fields argument does not narrow or widen
			// an answer as it does in the Graph API.
			args = ParseQuery(query.Substring(mark + 1));
		}
		string[] parts = path.Trim('/').Split('/');
		string id = parts[0] == "me" ? FB.UserId : parts[0];
		if(method == HttpMethod.GET && parts.Length == 1 && id == "fql") {
			return Fql(args.ContainsKey("q") ? args["q"] : string.Empty);
		}
		if(method == HttpMethod.GET && parts.Length == 1) {
			return User(id);
		}
		if(method == HttpMethod.GET && parts.Length == 2 && parts[1] == "friends") {
			return Friends(id);
		}
		if(method == HttpMethod.GET && parts.Length == 2 && parts[1] == "apprequests") {
			return Requests(id);
		}
		if(method == HttpMethod.DELETE && parts.Length == 1) {
			return Delete(id);
		}
		if(method == HttpMethod.POST && parts.Length == 2) {
			return Post("/" + id + "/" + parts[1], formData);
		}
		return Fail("Unsupported call " + method + " " + query);
	}

	/// <summary>
	/// The Graph API's error object also carries type and code; this one has only message.
	/// </summary>
	public static FBResult Fail(string message) {
		Dictionary<string, object> error = new Dictionary<string, object>();
		error["message"] = message;
		Dictionary<string, object> body = new Dictionary<string, object>();
		body["error"] = error;
		return new FBResult(Json.jsonEncode(body), message);
	}

	public static string NewPostId() {
		posts++;
		return FB.UserId + "_" + posts;
	}

	static FBResult User(string id) {
		if(FacebookTestData.FindUser(id) == null) {
			return Fail("Unknown user " + id);
		}
		Dictionary<string, object> user = new Dictionary<string, object>();
		user["id"] = id;
		user["name"] = FacebookTestData.Name(id);
		return new FBResult(Json.jsonEncode(user));
	}

	// Only the friends query is known: "... FROM friend WHERE uid1=me() ...", with "is_app_user"
	// keeping the friends who play.
	static FBResult Fql(string q) {
		if(q.IndexOf("FROM friend", StringComparison.OrdinalIgnoreCase) < 0 || q.IndexOf("uid1=me()", StringComparison.OrdinalIgnoreCase) < 0) {
			return Fail("Unsupported FQL query: " + q);
		}
		bool onlyPlayers = q.IndexOf("is_app_user", StringComparison.OrdinalIgnoreCase) >= 0;
		List<object> rows = new List<object>();
		foreach(string friend in FacebookTestData.Friends(FB.UserId)) {
			if(!onlyPlayers || FacebookTestData.Plays(friend)) {
				Dictionary<string, object> row = new Dictionary<string, object>();
				row["uid"] = friend;
				rows.Add(row);
			}
		}
		return Data(rows);
	}

	static FBResult Friends(string id) {
		if(FacebookTestData.FindUser(id) == null) {
			return Fail("Unknown user " + id);
		}
		List<object> rows = new List<object>();
		foreach(string friend in FacebookTestData.Friends(id)) {
			if(FacebookTestData.FindUser(friend) != null) {
				Dictionary<string, object> row = new Dictionary<string, object>();
				row["id"] = friend;
				row["name"] = FacebookTestData.Name(friend);
				rows.Add(row);
			}
		}
		return Data(rows);
	}

	// The requests sent to a user.
	static FBResult Requests(string id) {
		List<object> rows = new List<object>();
		foreach(IDictionary request in FacebookTestData.requests) {
			if(request["to"] == null || request["to"].ToString() != id) {
				continue;
			}
			string from = request["from"] == null ? string.Empty : request["from"].ToString();
			Dictionary<string, object> sender = new Dictionary<string, object>();
			sender["id"] = from;
			sender["name"] = FacebookTestData.Name(from);
			Dictionary<string, object> row = new Dictionary<string, object>();
			row["id"] = request["id"];
			row["from"] = sender;
			row["data"] = request["data"];
			row["message"] = request["message"];
			rows.Add(row);
		}
		return Data(rows);
	}

	static FBResult Delete(string id) {
		if(!FacebookTestData.RemoveRequest(id)) {
			return Fail("Unknown request " + id);
		}
		Debug.Log("Facebook request " + id + " deleted");
		return new FBResult("true");
	}

	// Scores, Open Graph actions and achievements: printed, answered with a new id.
	static FBResult Post(string path, Dictionary<string, string> formData) {
		string fields = string.Empty;
		if(formData != null) {
			foreach(KeyValuePair<string, string> field in formData) {
				fields += " " + field.Key + "=" + field.Value;
			}
		}
		Debug.Log("Facebook post " + path + fields);
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["id"] = NewPostId();
		return new FBResult(Json.jsonEncode(answer));
	}

	/// <summary>
	/// All rows come in one answer with no paging object, where the Graph API may split long lists
	/// into pages.
	/// </summary>
	static FBResult Data(List<object> rows) {
		Dictionary<string, object> body = new Dictionary<string, object>();
		body["data"] = rows;
		return new FBResult(Json.jsonEncode(body));
	}

	static Dictionary<string, string> ParseQuery(string query) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		foreach(string pair in query.Split('&')) {
			int eq = pair.IndexOf('=');
			string key = eq < 0 ? pair : pair.Substring(0, eq);
			string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
			args[Unescape(key)] = Unescape(value);
		}
		return args;
	}

	static string Unescape(string s) {
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}
}
