/*
 * Survives scene loads and, on Start, copies the inspector's product identifiers into a static
 * array.
 */
using UnityEngine;

public class PaymentManager : MonoBehaviour
{
    static string[] _appProductIdentifiers;
    public string[] appProductIdentifiers = new string[] { "diamond_20" };

    void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }
    // Use this for initialization
    void Start()
    {
        _appProductIdentifiers = appProductIdentifiers;
    }
}
