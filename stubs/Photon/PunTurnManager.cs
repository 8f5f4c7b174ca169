// Stand-in for Photon PUN's PunTurnManager: the room's turn (room property "Turn"), moves sent to all and who finished the turn.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public interface IPunTurnManagerCallbacks
{
    void OnTurnBegins(int turn);
    void OnTurnCompleted(int turn);
    void OnPlayerMove(PhotonPlayer player, int turn, object move);
    void OnPlayerFinished(PhotonPlayer player, int turn, object move);
    void OnTurnTimeEnds(int turn);
}

public class PunTurnManager : MonoBehaviour
{
    public IPunTurnManagerCallbacks TurnManagerListener;

    public int Turn
    {
        get { return PhotonNetwork.room?.CustomProperties["Turn"] as int? ?? 0; }
    }

    public bool IsCompletedByAll
    {
        get { return PhotonNetwork.room != null && Turn > 0 && PhotonNetwork.room.finished.Count == PhotonNetwork.room.PlayerCount; }
    }

    public bool GetPlayerFinishedTurn(PhotonPlayer player)
    {
        return player != null && PhotonNetwork.room != null && PhotonNetwork.room.finished.Contains(player.ID);
    }

    // Takes effect here at once; the server passes it on before any later move of this player.
    public void BeginTurn()
    {
        if (PhotonNetwork.room == null) return;
        int turn = Turn + 1;
        PhotonNetwork.Send(new JsonObject { ["op"] = "room", ["props"] = new JsonObject { ["Turn"] = turn } });
        TurnBegun(turn);
    }

    public void SendMove(object move, bool finished)
    {
        if (PhotonNetwork.room == null) return;
        JsonObject data = new JsonObject { ["turn"] = Turn, ["move"] = JsonSerializer.SerializeToNode(move), ["finished"] = finished };
        PhotonNetwork.Send(new JsonObject { ["op"] = "event", ["data"] = data });
        Moved(PhotonNetwork.player, Turn, move, finished);
    }

    internal static void TurnBegun(int turn)
    {
        PhotonNetwork.room.CustomProperties["Turn"] = turn;
        PhotonNetwork.room.finished.Clear();
        foreach (IPunTurnManagerCallbacks listener in Listeners())
        {
            listener.OnTurnBegins(turn);
        }
    }

    internal static void Moved(PhotonPlayer player, int turn, object move, bool finished)
    {
        if (finished) PhotonNetwork.room.finished.Add(player.ID);
        bool completed = finished && PhotonNetwork.room.finished.Count == PhotonNetwork.room.PlayerCount;
        foreach (IPunTurnManagerCallbacks listener in Listeners())
        {
            if (finished) listener.OnPlayerFinished(player, turn, move);
            else listener.OnPlayerMove(player, turn, move);
            if (completed) listener.OnTurnCompleted(turn);
        }
    }

    // A scene may hold more than one manager (BoardManager adds one per online game); each listener is told once.
    private static IEnumerable<IPunTurnManagerCallbacks> Listeners()
    {
        return FindObjectsOfType<PunTurnManager>().Select(m => m.TurnManagerListener).Where(l => l != null).Distinct().ToList();
    }
}
