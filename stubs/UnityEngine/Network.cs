/*
 * Plain stand-in for the Unity engine: the legacy Network and MasterServer, in memory. A server
 * runs on this machine, the master server lists the hosts registered here when asked, and no
 * traffic leaves the process.
 */
using System.Collections.Generic;

namespace UnityEngine {

public class HostData {
	public string gameName, comment;
	public int connectedPlayers, playerLimit, port;
	public string[] ip;
	internal string gameType;
}

public static class Network {
	internal static int serverPort, serverConnections;
	internal static List<HostData> joined = new List<HostData>();

	public static void InitializeServer(int connections, int listenPort, bool useNat) {
		serverConnections = connections;
		serverPort = listenPort;
	}

	public static bool HavePublicAddress() { return false; }

	// Joining a host counts one more player on it, once.
	public static void Connect(HostData host) {
		if (joined.Contains(host)) return;
		joined.Add(host);
		host.connectedPlayers++;
	}
}

public static class MasterServer {
	internal static List<HostData> hosts = new List<HostData>();
	internal static HostData[] received = new HostData[0];

	// Lists the server running here, once; the server itself is its first player.
	public static void RegisterHost(string gameTypeName, string gameName, string comment) {
		hosts.RemoveAll(h => h.port == Network.serverPort);
		hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, comment = comment,
			connectedPlayers = 1, playerLimit = Network.serverConnections, port = Network.serverPort,
			ip = new[] { "127.0.0.1" } });
	}

	// The master server answers at once with the hosts of that game type.
	public static void RequestHostList(string gameTypeName) {
		received = hosts.FindAll(h => h.gameType == gameTypeName).ToArray();
	}

	// The list that the last request received.
	public static HostData[] PollHostList() { return received; }
}
}
