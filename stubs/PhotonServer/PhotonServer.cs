// Stand-in for the Photon game server: rooms, players and their properties, events relayed over loopback TCP, one JSON object a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

internal class GameRoom
{
    public string Name;
    public int MaxPlayers, PlayerTtl, Master, NextActor = 1;
    public bool IsOpen = true;
    public JsonObject Properties = new JsonObject();
    public List<Peer> Players = new List<Peer>();
}

internal class Peer
{
    public int Actor;
    public bool Active = true;
    public GameRoom Room;
    public JsonObject Properties = new JsonObject();
    public StreamWriter Writer;

    public void Send(JsonObject message)
    {
        try
        {
            Writer.WriteLine(message.ToJsonString());
        }
        catch (Exception)
        {
            // A closed connection is noticed by its reading thread.
        }
    }
}

public static class PhotonServer
{
    private static readonly object gate = new object();
    private static readonly List<GameRoom> rooms = new List<GameRoom>();
    private static int roomCount;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5055;
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    private static void Serve(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        StreamReader reader = new StreamReader(stream);
        Peer peer = new Peer { Writer = new StreamWriter(stream) { AutoFlush = true } };
        peer.Send(new JsonObject { ["op"] = "welcome" });
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (gate)
                {
                    Handle(peer, JsonNode.Parse(line).AsObject());
                }
            }
        }
        catch (Exception)
        {
            // The connection dropped; closing it is how a player leaves (Disconnect or its program ending).
        }
        lock (gate)
        {
            Leave(peer);
        }
        client.Close();
    }

    private static void Handle(Peer peer, JsonObject message)
    {
        string op = (string)message["op"];
        GameRoom room = peer.Room;
        // Only join and create put a player in a room; there is no rejoin into a slot kept for
        // PlayerTtl and no leaving a room while staying connected, both of which Photon offers.
        if (op == "join" || op == "create")
        {
            if (room != null) return;
            peer.Properties = message["props"]?.DeepClone().AsObject() ?? new JsonObject();
            if (op == "join")
            {
                room = rooms.FirstOrDefault(r => r.IsOpen && r.Players.Count < r.MaxPlayers);
                if (room == null)
                {
                    peer.Send(new JsonObject { ["op"] = "joinfailed" });
                    return;
                }
            }
            else
            {
                // A name already in use still gives a second room here, whereas Photon refuses to
                // create a room whose name exists.
                room = new GameRoom
                {
                    Name = (string)message["name"] ?? "room" + ++roomCount,
                    MaxPlayers = (int)message["max"],
                    PlayerTtl = (int)message["ttl"]
                };
                rooms.Add(room);
            }
            peer.Room = room;
            peer.Actor = room.NextActor++;
            if (op == "create") room.Master = peer.Actor;
            room.Players.Add(peer);
            JsonArray players = new JsonArray();
            foreach (Peer p in room.Players)
            {
                players.Add(new JsonObject { ["actor"] = p.Actor, ["props"] = p.Properties.DeepClone() });
            }
            peer.Send(new JsonObject
            {
                ["op"] = op == "join" ? "joined" : "created", ["actor"] = peer.Actor, ["name"] = room.Name,
                ["max"] = room.MaxPlayers, ["open"] = room.IsOpen, ["master"] = room.Master,
                ["props"] = room.Properties.DeepClone(), ["players"] = players
            });
            Relay(room, peer, new JsonObject { ["op"] = "join", ["actor"] = peer.Actor, ["props"] = peer.Properties.DeepClone() });
        }
        else if (room == null)
        {
            return;
        }
        else if (op == "props")
        {
            Merge(peer.Properties, message["props"].AsObject());
            Relay(room, peer, new JsonObject { ["op"] = "props", ["actor"] = peer.Actor, ["props"] = message["props"].DeepClone() });
        }
        else if (op == "room")
        {
            if (message["open"] != null) room.IsOpen = (bool)message["open"];
            if (message["props"] != null) Merge(room.Properties, message["props"].AsObject());
            Relay(room, peer, message);
        }
        else if (op == "event")
        {
            Relay(room, peer, new JsonObject { ["op"] = "event", ["actor"] = peer.Actor, ["data"] = message["data"]?.DeepClone() });
        }
    }

    private static void Merge(JsonObject into, JsonObject from)
    {
        foreach (KeyValuePair<string, JsonNode> pair in from)
        {
            into[pair.Key] = pair.Value?.DeepClone();
        }
    }

    private static void Relay(GameRoom room, Peer from, JsonObject message)
    {
        foreach (Peer p in room.Players)
        {
            if (p != from && p.Active) p.Send(message);
        }
    }

    // The slot is kept for the room's PlayerTtl, then the player is dropped and the others are told.
    private static void Leave(Peer peer)
    {
        GameRoom room = peer.Room;
        if (room == null) return;
        peer.Room = null;
        peer.Active = false;
        Task.Delay(room.PlayerTtl).ContinueWith(_ =>
        {
            lock (gate)
            {
                room.Players.Remove(peer);
                if (room.Players.Count == 0)
                {
                    rooms.Remove(room);
                    return;
                }
                if (room.Master == peer.Actor) room.Master = room.Players.Min(p => p.Actor);
                Relay(room, null, new JsonObject { ["op"] = "left", ["actor"] = peer.Actor, ["master"] = room.Master });
            }
        });
    }
}
