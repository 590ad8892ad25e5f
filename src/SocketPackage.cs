using UnityEngine;

/// <summary>
/// packed instance for getting Connection WWW object.
/// </summary>
public class SocketPackage
{
    public WWW www;
    public Socket.SocketCallback onConnectionCompleted;
    public SocketPackage(WWW www, Socket.SocketCallback onConnectionCompleted)
    {
        this.www = www;
        // += on a null field just stores the callback.
        this.onConnectionCompleted += onConnectionCompleted;
    }
}
