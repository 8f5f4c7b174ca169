/// <summary>
/// No member has an explicit value, so the values follow declaration order, 0 to 4.
/// InitializingApplication is 4 even though it comes first in the lifecycle. Reordering members
/// changes every stored or compared number.
/// </summary>
public enum ConnectionState
{
	/// <summary>
	/// We are not connected. This can be read as: at the moment we are not trying to connect but we did.
	/// Your game logic should Connect to a server first. Set the UserID first if you want to.
	/// </summary>
	Disconnected, 

	/// <summary>
	/// The state after Connect was called but before the client is connected. When Connect is called,
	/// this is the state that immediately follows "Disconnected". 
	/// The client will Authenticate that the current user may use the server.
	/// Also, network addresses will have to be resolved and ports are attempted to connect (in order of prioritization).
	/// </summary>
	Connecting,

	/// <summary>
	/// The client is connected to a server. This means: the connection is established and authenticated (where needed).
	/// Now you can (depending on used server and your game) auto-join a lobby, if available and needed.
	/// You can join/create a room and start your own game logic.
	/// </summary>
	Connected,

	/// <summary>
	/// When you call Disconnect, the client switches to "Disconnecting" and will tell the server that it closes the connection
	/// properly. This state is intermediate to Disconnected and optional to read.
	/// </summary>
	Disconnecting, 

	/// <summary>
	/// Only set once in the client's connection lifecycle: When Connect is called, it initializes the internals of the 
	/// client to empower your application to function.
	/// </summary>
	InitializingApplication
}
