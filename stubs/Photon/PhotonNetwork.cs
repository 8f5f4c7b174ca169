// Stand-in for Photon PUN's PhotonNetwork: talks to the game server stand-in (stubs/PhotonServer) and hands its messages to the game in a frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;

public class ServerSettings : UnityEngine.Object
{
    public string ServerAddress = "127.0.0.1";
    public int ServerPort = 5055;
}

public static class PhotonNetwork
{
    private class Connection
    {
        public TcpClient Client;
        public StreamWriter Writer;
    }

    private static readonly ConcurrentQueue<KeyValuePair<Connection, JsonObject>> inbox = new ConcurrentQueue<KeyValuePair<Connection, JsonObject>>();
    private static Connection connection;
    private static GameObject handler;

    public static PhotonPlayer player { get; } = new PhotonPlayer(true, -1);
    public static Room room { get; private set; }
    public static bool isMasterClient { get { return player.IsMasterClient; } }

    public static ServerSettings PhotonServerSettings
    {
        get { return Resources.Load("PhotonServerSettings") as ServerSettings; }
    }

    /// <summary>
    /// The gameVersion argument is ignored and the TCP connect blocks for up to 3000 ms, where PUN
    /// connects asynchronously and keeps players of different game versions apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        ServerSettings settings = PhotonServerSettings;
        if (connection != null || settings == null) return false;
        TcpClient client = new TcpClient();
        try
        {
            if (!client.ConnectAsync(settings.ServerAddress, settings.ServerPort).Wait(3000)) throw new TimeoutException();
        }
        catch (Exception)
        {
            client.Dispose();
            return false;
        }
        Connection c = new Connection { Client = client, Writer = new StreamWriter(client.GetStream()) { AutoFlush = true } };
        connection = c;
        // Network input is read off the main thread and handled in a frame by this object's Update.
        new Thread(() => Receive(c)) { IsBackground = true }.Start();
        if (handler == null)
        {
            handler = new GameObject("PhotonMono");
            handler.AddComponent<PhotonHandler>();
        }
        return true;
    }

    public static bool JoinRandomRoom()
    {
        return Send(new JsonObject { ["op"] = "join", ["props"] = Encode(player.CustomProperties) });
    }

    /// <summary>
    /// The typedLobby argument is ignored here, where PUN creates the room in that lobby.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        roomOptions = roomOptions ?? new RoomOptions();
        return Send(new JsonObject
        {
            ["op"] = "create", ["name"] = roomName, ["max"] = roomOptions.MaxPlayers,
            ["ttl"] = roomOptions.PlayerTtl, ["props"] = Encode(player.CustomProperties)
        });
    }

    /// <summary>
    /// No callback follows here, where PUN raises OnDisconnectedFromPhoton.
    /// </summary>
    public static void Disconnect()
    {
        if (connection == null) return;
        connection.Client.Close();
        connection = null;
        room = null;
    }

    internal static bool Send(JsonObject message)
    {
        if (connection == null) return false;
        try
        {
            connection.Writer.WriteLine(message.ToJsonString());
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static void Receive(Connection c)
    {
        try
        {
            StreamReader reader = new StreamReader(c.Client.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                inbox.Enqueue(new KeyValuePair<Connection, JsonObject>(c, JsonNode.Parse(line).AsObject()));
            }
        }
        catch (Exception)
        {
            // Closed by Disconnect or by the server.
        }
        inbox.Enqueue(new KeyValuePair<Connection, JsonObject>(c, new JsonObject { ["op"] = "closed" }));
    }

    internal static void Dispatch()
    {
        while (inbox.TryDequeue(out KeyValuePair<Connection, JsonObject> item))
        {
            // Messages of a connection closed by Disconnect are dropped.
            if (item.Key == connection) Handle(item.Value);
        }
    }

    private static void Handle(JsonObject m)
    {
        string op = (string)m["op"];
        PhotonPlayer sender = room?.Find((int?)m["actor"] ?? -1);
        if (op == "welcome")
        {
            Call(b => b.OnConnectedToMaster());
        }
        else if (op == "joinfailed")
        {
            Call(b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }));
        }
        else if (op == "created" || op == "joined")
        {
            player.ID = (int)m["actor"];
            room = new Room((string)m["name"], (int)m["max"], (bool)m["open"], (int)m["master"]);
            Merge(room.CustomProperties, m["props"]);
            foreach (JsonNode p in m["players"].AsArray())
            {
                room.Add((int)p["actor"] == player.ID ? player : new PhotonPlayer(false, (int)p["actor"]), p["props"]);
            }
            if (op == "created") Call(b => b.OnCreatedRoom());
            Call(b => b.OnJoinedRoom());
        }
        else if (op == "join")
        {
            PhotonPlayer newPlayer = room.Add(new PhotonPlayer(false, (int)m["actor"]), m["props"]);
            Call(b => b.OnPhotonPlayerConnected(newPlayer));
        }
        else if (op == "props" && sender != null)
        {
            Merge(sender.CustomProperties, m["props"]);
        }
        else if (op == "room" && room != null)
        {
            if (m["open"] != null) room.isOpen = (bool)m["open"];
            Merge(room.CustomProperties, m["props"]);
            if (m["props"]?["Turn"] != null) PunTurnManager.TurnBegun((int)m["props"]["Turn"]);
        }
        else if (op == "event" && sender != null)
        {
            JsonNode data = m["data"];
            PunTurnManager.Moved(sender, (int)data["turn"], Decode(data["move"]), (bool)data["finished"]);
        }
        else if (op == "left" && room != null)
        {
            room.Remove((int)m["actor"], (int)m["master"]);
        }
        else if (op == "closed")
        {
            // The connection is dropped without any callback, where PUN reports the loss to its
            // callbacks.
            connection = null;
            room = null;
        }
    }

    /// <summary>
    /// Only PunBehaviour components are called, where PUN sends its callbacks to any MonoBehaviour
    /// that has the method.
    /// </summary>
    private static void Call(Action<Photon.PunBehaviour> callback)
    {
        foreach (Photon.PunBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>())
        {
            callback(behaviour);
        }
    }

    internal static JsonObject Encode(Hashtable table)
    {
        JsonObject o = new JsonObject();
        foreach (KeyValuePair<object, object> pair in table)
        {
            o[pair.Key.ToString()] = JsonSerializer.SerializeToNode(pair.Value);
        }
        return o;
    }

    internal static void Merge(Hashtable table, JsonNode properties)
    {
        if (properties == null) return;
        foreach (KeyValuePair<string, JsonNode> pair in properties.AsObject())
        {
            table[pair.Key] = Decode(pair.Value);
        }
    }

    // Numbers come back as int (or double), arrays of numbers as int[], as the game's moves need.
    internal static object Decode(JsonNode node)
    {
        if (node is JsonArray array)
        {
            object[] items = array.Select(Decode).ToArray();
            return items.All(i => i is int) ? items.Cast<int>().ToArray() : items;
        }
        if (node == null) return null;
        switch (node.GetValueKind())
        {
            case JsonValueKind.Number: return node.AsValue().TryGetValue(out int i) ? (object)i : (double)node;
            case JsonValueKind.String: return (string)node;
            default: return (bool)node;
        }
    }
}

public class PhotonHandler : MonoBehaviour
{
    private void Update()
    {
        PhotonNetwork.Dispatch();
    }
}
