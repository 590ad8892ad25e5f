/*
 * Runs one web request from a SocketPackage as a coroutine and routes the reply either to the
 * package's callback or to global Socket handlers. Connection waits for the request, decodes the
 * body as JSON, and sorts it by its "error" object. It then calls one of three report methods,
 * each of which logs instead when the package has no callback. Error codes 101 and 105 go to
 * Socket handlers, so the package callback is not called for them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Prime31;

public class SocketConnection : MonoBehaviour
{
    /// <summary>
    /// Returns the current UTC time in the sortable "s" pattern, to the second with no zone, so it
    /// changes from one second to the next.
    /// </summary>
    public string publicKey
    {
        get
        {
            return System.DateTime.UtcNow.ToString("s");
        }
    }

    /*
     * 	Function for check error status from middle-layer server
     */
    public static string getErrorMessage(IDictionary json)
    {
        // Returns error.message as text, or an empty string when either the error object or its
        // message is null.
        if (json["error"] != null)
        {
            IDictionary er = (IDictionary)json["error"];
            if (er["message"] != null)
            {
                return er["message"].ToString();
            }
        }
        return string.Empty;
    }


    public static bool isSuccessful(IDictionary json)
    {
        // A reply counts as successful whenever its "error" entry is null, whatever else it holds.
        if (json["error"] == null)
        {
            return true;
        }
        return false;
    }

    private bool isErrorCode(IDictionary json, int code)
    {
        // When an error object exists, its code must be present and parse as an integer, or the
        // comparison throws.
        if (json["error"] != null)
        {
            IDictionary er = (IDictionary)json["error"];
            if (int.Parse(er["code"].ToString()) == code)
            {
                return true;
            }
        }
        return false;
    }

    private bool isMaintenance(IDictionary json)
    {
        return isErrorCode(json, 101);
    }

    private bool isConnectServerError(IDictionary json)
    {
        return isErrorCode(json, 102);
    }

    private bool isNoMore(IDictionary json)
    {
        return isErrorCode(json, 104);
    }

    private bool isOutOfDate(IDictionary json)
    {
        return isErrorCode(json, 105);
    }

    void OnConnectionSuccessful(SocketPackage package)
    {
        if (package.onConnectionCompleted != null)
        {
            package.onConnectionCompleted(ConnectionStatus.Success, package.www.text);
        }
        else
        {
            Debug.Log("Result for " + package.www.url);
            Debug.Log(ConnectionStatus.Success + " : " + package.www.text);
        }
    }

    void OnConnectionError(SocketPackage package, string message = null)
    {
        // The body is decoded again so the server's own message can be used; a message passed by
        // the caller takes precedence.
        IDictionary dict = (IDictionary)Prime31.Json.jsonDecode(package.www.text);
        string text = message != null ? message : SocketConnection.getErrorMessage(dict);
        if (package.onConnectionCompleted != null)
        {
            package.onConnectionCompleted(ConnectionStatus.Error, text);
        }
        else
        {
            Debug.Log("Result for " + package.www.url);
            Debug.Log(ConnectionStatus.Error + " : " + text);
        }
    }

    void OnConnectionFailed(SocketPackage package)
    {
        // Reports the transport error text of the request rather than the response body.
        if (package.onConnectionCompleted != null)
        {
            package.onConnectionCompleted(ConnectionStatus.Failed, package.www.error);
        }
        else
        {
            Debug.Log("Result for " + package.www.url);
            Debug.Log(ConnectionStatus.Failed + " : " + package.www.error);
        }
    }

	void Awake()
	{
		// Keeps this object, and any coroutine running on it, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	
    public IEnumerator Connection(SocketPackage package)
    {

        // Suspends the coroutine until the request finishes downloading.
        yield return package.www;

        // A null error means only that the transport succeeded; the body may still carry a server
        // error.
        if (package.www.error == null)
        {
            IDictionary json = (IDictionary)Prime31.Json.jsonDecode(package.www.text);
			
            // Order matters: a body that is not JSON is an error, success is tested next, and 101
            // and 105 go to global Socket handlers instead of the package callback.
            if (json == null)
            {
                OnConnectionError(package, "Unknown Problem.");
            }
            else if (isSuccessful(json))
            {
                OnConnectionSuccessful(package);
            }
            else if (isConnectServerError(json))
            {
                // Passes null so the server's own message for code 102 reaches the callback.
                OnConnectionError(package, null);
            }
            else if (isMaintenance(json))
            {
                Socket.OnServerMaintenance(SocketConnection.getErrorMessage(json));
            }
            else if (isOutOfDate(json))
            {
                Socket.OnAPIOutOfDate(SocketConnection.getErrorMessage(json));
            }
            else
            {
                // Any other error code is reported with the generic text.
                OnConnectionError(package, "Unknown Problem.");
            }
        }
        else
        {
            OnConnectionFailed(package);
        }

        // ลบ connection ออก เมื่อรับค่าเสร็จแล้ว
        package.www.Dispose();
    }
}
