/*
 * Draws a two-column debug panel of buttons. The buttons fire Socket requests and print player and
 * Facebook state to the log. Start subscribes to two Socket events, so a promotion turns into a
 * payment request and a reward turns into a reward request. Replies go to small handlers that only
 * log the status and the response text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public class SocketGUI : MonoBehaviourGUI
{
    private static string regularExpressionFormat = "to%5B.*%5D=";

	void Start()
	{
        Socket.onPlayHavenPromotion += delegate(string productIdentifier, int quantity)
        {
            // The product and quantity from the promotion event are passed straight through, and
            // the result is logged by OnPaymentCompleted.
            Socket.RequestPayment(productIdentifier, quantity, OnPaymentCompleted);
        };

        Socket.onPlayHavenReward += delegate(int energy, int coin, int diamond)
        {
            // Passes null, so no callback receives the result of the reward request.
            Socket.RequestGetReward(energy, coin, diamond, null);
        };
	}
	void OnAuthenticationCompleted(ConnectionStatus status, string respond)
	{
        Debug.Log("Authentication : " + status + ", " + respond);
	}

    void OnGUI()
    {
		// Changes the shared skin's label alignment, which affects every label drawn afterward
		// with that skin.
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        // beginColumn and endColumn come from the base class; the buttons up to endColumn(true)
        // are grouped apart from those after it.
        beginColumn();
        if (GUILayout.Button("Socket Init"))
        {
            // Authentication results arrive at OnAuthenticationCompleted, which only logs them.
            Socket.Init(OnAuthenticationCompleted);
        }
        if (GUILayout.Button("Socket Identifier"))
        {
            Debug.Log(PlayerManager.identifierID);
        }
        if (GUILayout.Button("Facebook Login"))
        {
            Socket.LoginFacebook();
        }
        if (GUILayout.Button("Identifier Type"))
        {
            Debug.Log(PlayerManager.identifierType);
        }
        if (GUILayout.Button("deviceUniqueIdentifier"))
        {
            Debug.Log(PlayerManager.deviceUniqueIdentifier);
        }
		if (GUILayout.Button("Share Hige Score"))
		{
			Socket.RequestShareScore(500);
		}
        if (GUILayout.Button("Open Graph Send Energy"))
        {
            Socket.RequestSendEnergyOpenGraph();
        }
		if (GUILayout.Button("Open Graph Powerups"))
		{
			// Each of the four comma-separated powerup ids triggers its own Open Graph request.
			string powerupList = "powerup_hint,powerup_extendtime,powerup_claws,powerup_double";
			string[] powerups = powerupList.Split(',');
			foreach(string str in powerups)
			{
				Socket.RequestTriggerPowerupOpenGraph(str);
			}
		}

        endColumn(true);

        if (GUILayout.Button("Facebook Logout"))
        {
            Socket.LogoutFacebook();
        }
        if (GUILayout.Button("Debug Facebook"))
        {
            // Logs the Facebook login state and token next to the Socket identifier, so the two
            // can be compared.
            Debug.Log("FB IsLoggedIn Indentifier : " + FB.IsLoggedIn);
            Debug.Log("FB Access Token  :  " + FB.AccessToken);
            Debug.Log("Socket Indentifier : "+PlayerManager.identifierID);
        }
        if (GUILayout.Button("Request Get Info"))
        {
            Socket.RequestGetInfo();
        }
        if (GUILayout.Button("Request Play Game"))
        {
            Socket.RequestPlayGame(0, 0, string.Empty, true);
        }
        if (GUILayout.Button("Request Send Score"))
        {
            Socket.RequestSendScore(500, 1, 2, 100);
        }

        if (GUILayout.Button("Request Request List"))
        {
            Socket.RequestGetRequestList();
        }
        if (GUILayout.Button("Request Send Energy : 1000000001,1000000002"))
        {
            // The friend ids are passed as one comma-separated string, not as a list.
            Socket.RequestSendEnergy("1000000001,1000000002", OnSendEnergyCompleted);
        }

        if (GUILayout.Button("Ask for Energy"))
        {
            Socket.RequestAskForEnergy(OnAskForEnergyCompleted);
        }

        if (GUILayout.Button("Ask for Energy : 1000000001,1000000002"))
        {
            // Same request as the button above, but aimed at the two listed friend ids.
            Socket.RequestAskForEnergy("1000000001,1000000002", OnAskForEnergyCompleted);
        }
        endColumn();
    }

	void OnPaymentCompleted(ConnectionStatus status, string respond)
   	{
        Debug.Log("Payment : " + status + ", " + respond);
   	}
	
	void OnAskForEnergyCompleted(ConnectionStatus status, string respond)
	{
        Debug.Log("OnSendEnergyCompleted : " + status + ", " + respond);
    }

    void OnSendEnergyCompleted(ConnectionStatus status, string respond)
    {
        Debug.Log("OnSendEnergyCompleted : " + status + ", " + respond);
    }
}
