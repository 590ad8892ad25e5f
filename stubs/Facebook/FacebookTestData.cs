// Part of the Facebook SDK stand-in (not an SDK type): the test data FB signs in with, read from a
// JSON file: {"user": id, "users": [{"id","name","friends":[ids],"plays"}], "requests":
// [{"id","from","to","data","message"}]}. Requests sent or deleted are written back to the file,
// so a later run as the friend sees them.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Prime31;

internal static class FacebookTestData
{
	static string path;
	static IDictionary data;

	// Reads the file; returns null when it worked, else what went wrong.
	public static string Load(string file) {
		data = null;
		path = file;
		if(string.IsNullOrEmpty(file)) {
			return "no test user data (set GAME_FB_DATA)";
		}
		if(!File.Exists(file)) {
			return "test user data not found: " + file;
		}
		IDictionary read = Json.jsonDecode(File.ReadAllText(file)) as IDictionary;
		if(read == null || !(read["users"] is IList)) {
			return "test user data is not a JSON object with a users list: " + file;
		}
		if(!(read["requests"] is IList)) {
			read["requests"] = new List<object>();
		}
		data = read;
		return null;
	}

	public static string loginUser {
		get { return data["user"] == null ? null : data["user"].ToString(); }
	}

	public static IDictionary FindUser(string id) {
		foreach(IDictionary user in (IList)data["users"]) {
			if(user["id"] != null && user["id"].ToString() == id) {
				return user;
			}
		}
		return null;
	}

	public static string Name(string id) {
		IDictionary user = FindUser(id);
		return user == null || user["name"] == null ? string.Empty : user["name"].ToString();
	}

	public static bool Plays(string id) {
		IDictionary user = FindUser(id);
		return user != null && true.Equals(user["plays"]);
	}

	// The friends' ids of a user (empty for an unknown user).
	public static List<string> Friends(string id) {
		List<string> friends = new List<string>();
		IDictionary user = FindUser(id);
		if(user != null && user["friends"] is IList) {
			foreach(object friend in (IList)user["friends"]) {
				friends.Add(friend.ToString());
			}
		}
		return friends;
	}

	public static IList requests {
		get { return (IList)data["requests"]; }
	}

	// Records one request per recipient; returns the id of the whole request. Each recipient's
	// copy has the id "<request id>_<recipient>".
	public static string AddRequests(string from, List<string> to, string kind, string message) {
		string requestId = NewRequestId();
		foreach(string recipient in to) {
			Dictionary<string, object> request = new Dictionary<string, object>();
			request["id"] = requestId + "_" + recipient;
			request["from"] = from;
			request["to"] = recipient;
			request["data"] = kind;
			request["message"] = message;
			requests.Add(request);
		}
		Save();
		return requestId;
	}

	public static bool RemoveRequest(string id) {
		foreach(IDictionary request in requests) {
			if(request["id"] != null && request["id"].ToString() == id) {
				requests.Remove(request);
				Save();
				return true;
			}
		}
		return false;
	}

	static string NewRequestId() {
		for(int n = 1; ; n++) {
			string id = "r" + n;
			bool used = false;
			foreach(IDictionary request in requests) {
				string other = request["id"] == null ? string.Empty : request["id"].ToString();
				if(other == id || other.StartsWith(id + "_")) {
					used = true;
					break;
				}
			}
			if(!used) {
				return id;
			}
		}
	}

	static void Save() {
		File.WriteAllText(path, Json.jsonEncode(data));
	}
}
