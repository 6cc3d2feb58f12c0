/*
 * Test lobby built on Unity's legacy Network and MasterServer. The first screen has Connect, which
 * switches to the host list, and Start Server. The host list screen polls the master server on
 * every OnGUI call and draws one row per host with its name, player count, addresses, comment and
 * a Connect button.
 */
using UnityEngine;

public class Client : MonoBehaviour
{
	private bool viewHosts;
	private float buttonWidth = Screen.width/2f;
	private float buttonHeight = Screen.height*0.1f;
	
	void Awake ()
	{
	}
	
	void OnGUI ()
	{
		if (!viewHosts) {
			if (GUI.Button (new Rect (10, buttonHeight * 0, buttonWidth, buttonHeight), "Connect")) {
				MasterServer.RequestHostList ("MyUniqueGameType");
				viewHosts = true;
			}
			if (GUI.Button (new Rect (10, buttonHeight * 1, buttonWidth, buttonHeight), "Start Server")) {

				// Allows up to 32 connections on port 25002 and turns on NAT when the device has
				// no public address.
				Network.InitializeServer (32, 25002, !Network.HavePublicAddress ());
				MasterServer.RegisterHost ("MyUniqueGameType", "JohnDoes game", "l33t game for all");
			}
		} else {
			HostData[] hostData = MasterServer.PollHostList ();
			foreach (HostData element in hostData) {
				GUILayout.BeginHorizontal ();
				string hostInfo;
				hostInfo = element.gameName + " " + element.connectedPlayers + " / " + element.playerLimit;
				GUILayout.Label (hostInfo);
				GUILayout.Space (5);
				string hostIp = "[";
				// Joins every address of a host into one bracketed string, each address with the
				// host's port appended.
				foreach (string ip in element.ip) {
					hostIp = hostIp + ip + ":" + element.port + " ";
				}
				hostIp = hostIp + "]";
				GUILayout.Label (hostIp);
				GUILayout.Space (5);
				GUILayout.Label (element.comment);
				GUILayout.Space (5);
				GUILayout.FlexibleSpace ();
				if (GUILayout.Button ("Connect")) {
					Network.Connect (element);
				}
				GUILayout.EndHorizontal ();
			}
		}
	}
}
