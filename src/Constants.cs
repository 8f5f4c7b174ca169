using ExitGames.Client.Photon;
using UnityEngine;


/// <summary>
/// Types of lobbies.
/// </summary>
public enum LobbyType : byte 
{
	/// <summary>Default is a normal lobby. This is what you want.</summary>
	Default = 0, 
	/// <summary>Matchmaking based on SQL-where clauses.</summary>
	SqlLobby = 2, 
	/// <summary>
	/// The lobby does not send lists of games or chat messages. 
	/// It just counts the number of games and players online.
	/// </summary>
	AsyncRandomLobby = 3
}; 

/// <summary>
/// This container is used in OpJoinRandom to define the matchmaking scope.
/// </summary>
public enum MatchmakingMode : byte
{
	/// <summary>
	/// Fills up rooms (oldest first) to get players together as fast as possible. Default.
	/// </summary>
	FillRoom = 0,

	/// <summary>
	/// Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms get players evenly distributed.
	/// </summary>
	SerialMatching = 1,

	/// <summary>
	/// Joins a (fully) random room. Expected MaxPlayers field in the matchmaking filter to be set. No room-options are used to create rooms if they don't exist!
	/// </summary>
	RandomMatching = 2
};

/// <summary>
/// Optional join parameters can be used for special join-filtering, but most games can just use default values.
/// </summary>
public enum JoinMode : byte
{
	/// <summary>Used when a player joins a room normally. No special filtering going on here.</summary>
	Default,

	/// <summary>
	/// Creates the room if it doesn't exist yet.
	/// </summary>
	CreateIfNotExists = 1,

	/// <summary>
	/// Makes the server find a player's inactive actor in a room to activate that actor (and with it the player).
	/// This can be used to rejoin games where players can't easily expect to re-enter within a timeout.
	/// </summary>
	JoinOrRejoin = 2,

	/// <summary>
	/// Used when a player re-joins a room (after getting disconnected and returning). 
	/// Same as plain RE-JOIN, but prevents to create a new room if the room to join can't be found (which fails the request).
	/// </summary>
	RejoinOnly = 3

};

/// <summary>
/// Kinds of operations used to enter a room.
/// </summary>
internal enum JoinType
{
	/// <summary>
	/// Implicit values 0 to 3 in declaration order.
	/// </summary>
	CreateRoom,
	JoinRoom,
	JoinRandomRoom,
	JoinOrCreateRoom
}

/// <summary>
/// Values are implicit, 0 to 4. Unity stores enum fields as integers, so inserting or reordering
/// members changes what existing inspector settings mean.
/// </summary>
public enum OnSerializeTransform
{
	/// <summary>
	/// Only sends the position (less bytes than all), can be used for instantiated GameObjects that keep the same rotation and scale.
	/// Set this to OnlyPosition in the editor and to sync position only via scripting.
	/// </summary>
	OnlyPosition,
	/// <summary>
	/// Only sends the rotation, can be used for instantiated GameObjects that keep the same position and scale.
	/// Set this to OnlyRotation in the editor and to sync rotation only via scripting.
	/// </summary>
	OnlyRotation,
	/// <summary>
	/// Only sends the scale, can be used for instantiated GameObjects that keep the same position and rotation.
	/// Set this to OnlyScale in the editor and to sync scale only via scripting.
	/// </summary>
	OnlyScale,
	/// <summary>Sends position and rotation.</summary>
	PositionAndRotation,
	/// <summary>
	/// All is 4. New members go after it to keep stored values stable.
	/// </summary>
	All
}

/// <summary>
/// These are plain values, not flags: All is 2, not OnlyVelocity | OnlyAngularVelocity. Compare
/// with equality.
/// </summary>
public enum OnSerializeRigidBody
{
	/// <summary>Synchronize only the rigidbody's velocity</summary>
	OnlyVelocity,
	/// <summary>Synchronize only the rigidbody's angular velocity</summary>
	OnlyAngularVelocity,
	/// <summary>Synchronize both the rigidbody's velocity and angular velocity</summary>
	All
}

/// <summary>
/// Note: Typically, on of those flags is needed - not both (they are different representations of the same info).
/// </summary>
[System.FlagsAttribute]
public enum PropertyTypeFlag : byte
{
	/// <summary>
	/// None is 0, so HasFlag(None) is true for every value. Test for "no flags" by comparing with
	/// None.
	/// </summary>
	None = 0x00,
	Game = 0x01,
	Actor = 0x02,
	/// <summary>
	/// GameAndActor equals Game | Actor (1 | 2 = 3), so it matches a flag test for either one.
	/// </summary>
	GameAndActor = 0x03,
};

/// <summary>
/// Enumeration of RaiseEvent targets, these are for interaction between clients within a room.
/// This is used by RaiseEvent (option ReceiverGroup) and PhotonView.RPC()  (argument "targets", nullable).
/// </summary>
public enum ReceiverGroup : byte
{
	/// <summary>
	/// Default value (not use). Messages go to "Others".
	/// </summary>
	Others = 0,

	/// <summary>
	/// Send to all clients in the same room, including this client.
	/// </summary>
	All = 1,

	/// <summary>
	/// Send to MasterClient only.
	/// </summary>
	MasterClient = 2,
};

/// <summary>
/// Types of servers a client can be connected to.
/// </summary>
public enum ServerConnection
{
	/// <summary>The main server which provides typed lobbies.</summary>
	MasterServer,

	/// <summary>The game server which hosts a room and actual game logic.</summary>
	GameServer,

	/// <summary>
	/// NameServer has the implicit value 2.
	/// </summary>
	NameServer
};

/// <summary>Synchronization modes of a PhotonView.</summary>
public enum ViewSynchronization
{
	/// <summary>Turns off sending and receiving of data (or disables it in editor).</summary>
	Off,

	/// <summary>Optimized for state synchronization. Sends all data as soon as they are updated, delta-compressed and in a slower frequency.</summary>
	ReliableDeltaCompressed,

	/// <summary>Optimized for continuous changes of data. High frequency updates with unsequenced, unreliable transfer mode</summary>
	Unreliable,

	/// <summary>Optimized for continuous changes of data. High frequency updates with unsequenced, unreliable transfer mode. When data gets not updated, nothing is being sent</summary>
	UnreliableOnChange
}

/// <summary>
/// Options of how ownership of a PhotonView can be transferred.
/// </summary>
public enum OwnershipOption
{
	/// <summary>Ownership is fixed and can't be transferred.</summary>
	Fixed,

	/// <summary>Ownership can be taken over without the current owner's consent.</summary>
	Takeover,

	/// <summary>Ownership has to be requested and confirmed by the current owner.</summary>
	Request
};

/// <summary>
/// Options for optional "logging" of debug output of the PUN classes.
/// </summary>
public enum PhotonLogLevel
{
	/// <summary>Only errors are output to the log.</summary>
	ErrorsOnly,
	/// <summary>Informational messages and all errors are output to the log.</summary>
	Informational,
	/// <summary>Full logging, including all operations, events and errors.</summary>
	Full
}
