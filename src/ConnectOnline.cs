using UnityEngine;

public class ConnectOnline : Photon.PunBehaviour {

    public void TryConnecting()
    {
        print("result = " + PhotonNetwork.ConnectUsingSettings("1.0"));
    }

    public override void OnJoinedLobby()
    {
        OnConnectedToMaster();
    }

    public override void OnConnectedToMaster()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    public override void OnJoinedRoom()
    {
        // Set teams (the rest of the script does nothing about teams except stop them from moving in].
        if (PhotonNetwork.player.IsMasterClient)
        {
            // The master client picks white or black at random, with black included in the range
            // through the +1.
            PhotonNetwork.player.SetTeam((PunTeams.Team)Random.Range((int)PunTeams.Team.white, (int)PunTeams.Team.black + 1));
        }
        
        // Check if the team of the other master player has been set, if it has, then it will assume the rest
        // If not it should wait for the master to set the Teams
        if (PhotonNetwork.room.PlayerCount == PhotonNetwork.room.MaxPlayers && PhotonNetwork.player.IsMasterClient == false)
        {
            // ternary operator syntax:
            //     condition ? lhs : rhs
            //     returns lhs if the condition is true [?], or returns rhs if the condition is false [:]
            PhotonNetwork.player.SetTeam((PhotonNetwork.player.GetNext().GetTeam() == PunTeams.Team.black) ? 
                                                        (PunTeams.Team.white) : (PunTeams.Team.black));

            BoardManager.Instance.ConnectSuccessful();
        }
       
    }

    // if there are no rooms, create one for a random player to join
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        // Two-player room; PlayerTtl keeps a disconnected player's slot for 2000 ms.
        RoomOptions options = new RoomOptions()
        {
            MaxPlayers = 2,
            PlayerTtl = 2000
        };
        // Default Options with 2 Players
        PhotonNetwork.CreateRoom(null, options, null);
    }

    // this is called by the master client when creating a room
    public override void OnCreatedRoom()
    {
        //Display a Connection Label      
        BoardManager.Instance.connecting.SetActive(true);
    }

    // if a player connected to the server, but now after the room is full
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (PhotonNetwork.room.PlayerCount == PhotonNetwork.room.MaxPlayers)
        {
            BoardManager.Instance.connecting.SetActive(false);
            BoardManager.Instance.ConnectSuccessful();
            
            // The room is closed once full, so no third player can join.
            PhotonNetwork.room.IsOpen = false;
        }
    }

    
}
