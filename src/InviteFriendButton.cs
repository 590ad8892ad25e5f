/*
 * A MonoBehaviour whose Start and Update methods are empty, holding no state.
 */
using UnityEngine;

public class InviteFriendButton : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
