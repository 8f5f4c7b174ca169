// Stand-in for Photon PUN's players, rooms, teams and callbacks: PhotonPlayer, Room, RoomOptions, TypedLobby, PunTeams, PunBehaviour, Hashtable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using UnityEngine;

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public bool IsLocal { get; }
    public Hashtable CustomProperties { get; } = new Hashtable();

    public PhotonPlayer(bool isLocal, int id)
    {
        IsLocal = isLocal;
        ID = id;
    }

    public bool IsMasterClient
    {
        get { return PhotonNetwork.room != null && PhotonNetwork.room.MasterClientId == ID; }
    }

    // The player with the next higher actor number in the room, wrapping round to the lowest.
    public PhotonPlayer GetNext()
    {
        if (PhotonNetwork.room == null) return null;
        IEnumerable<PhotonPlayer> players = PhotonNetwork.room.Players.OrderBy(p => p.ID);
        return players.FirstOrDefault(p => p.ID > ID) ?? players.First();
    }

    // Set here at once; the local player's changes also go to the server and the room's others.
    public void SetCustomProperties(Hashtable properties)
    {
        foreach (KeyValuePair<object, object> pair in properties)
        {
            CustomProperties[pair.Key] = pair.Value;
        }
        // PUN also sends changes made to another player in the room; this stub sends only the
        // local player's.
        if (IsLocal) PhotonNetwork.Send(new JsonObject { ["op"] = "props", ["props"] = PhotonNetwork.Encode(properties) });
    }
}

public class Room
{
    internal bool isOpen;
    internal readonly HashSet<int> finished = new HashSet<int>();

    internal Room(string name, int maxPlayers, bool open, int master)
    {
        Name = name;
        MaxPlayers = maxPlayers;
        isOpen = open;
        MasterClientId = master;
    }

    public string Name { get; }
    public int MaxPlayers { get; }
    public int MasterClientId { get; private set; }
    public List<PhotonPlayer> Players { get; } = new List<PhotonPlayer>();
    public int PlayerCount { get { return Players.Count; } }
    public Hashtable CustomProperties { get; } = new Hashtable();

    public bool IsOpen
    {
        get { return isOpen; }
        set
        {
            isOpen = value;
            PhotonNetwork.Send(new JsonObject { ["op"] = "room", ["open"] = value });
        }
    }

    internal PhotonPlayer Find(int id)
    {
        return Players.FirstOrDefault(p => p.ID == id);
    }

    internal PhotonPlayer Add(PhotonPlayer player, JsonNode properties)
    {
        PhotonNetwork.Merge(player.CustomProperties, properties);
        Players.Add(player);
        return player;
    }

    internal void Remove(int id, int master)
    {
        Players.RemoveAll(p => p.ID == id);
        MasterClientId = master;
    }
}

public class RoomOptions
{
    public int MaxPlayers;
    public int PlayerTtl;
}

public class TypedLobby
{
}

public class PunTeams
{
    public enum Team : byte { none, white, black }
}

public static class TeamExtensions
{
    public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
    {
        player.SetCustomProperties(new Hashtable { { "team", (byte)team } });
    }

    public static PunTeams.Team GetTeam(this PhotonPlayer player)
    {
        object team = player.CustomProperties["team"];
        return team == null ? PunTeams.Team.none : (PunTeams.Team)Convert.ToByte(team);
    }
}

public class PhotonStream
{
}

public class PhotonMessageInfo
{
}

namespace Photon
{
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
    }
}

namespace ExitGames.Client.Photon
{
    // Missing keys read as null, as with Photon's Hashtable.
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { return TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }
    }
}
