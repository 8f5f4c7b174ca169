/// <summary>Defines the OnPhotonSerializeView method to make it easy to implement correctly for observation.</summary>
/// <remarks>
/// OnPhotonSerializeView is the only member of this interface. It has to be implemented by
/// any script that should be observed by a PhotonView.
/// </remarks>
public interface IPunObservable
{
	/// <summary>
	/// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
	/// </summary>
	/// <remarks>
	/// This method will be called in scripts that are assigned as Observed component of a PhotonView.<br/>
	/// PhotonNetwork.SerializationRate affects how often this method is called.<br/>
	/// PhotonNetwork.sendInterval affects how often packages are sent by this client.
	///
	/// Implementing this method, you can customize which values get synchronized (like x, y, z)
	/// and which fields never get into the package to save some bandwidth.
	///
	/// Find out more about implementing OnPhotonSerializeView in the PUN
	/// <a href="http://doc.exitgamescloud.com/photon-unity-networking/custom-events">online manual on Custom Events and Serialization</a>.
	/// 
	/// While you implement this method, use the stream's <see cref="PhotonStream.isWriting"/> property to determine if your script
	/// is writing (true) or reading (false) the stream. The stream instance provides access
	/// to all methods to read (e.g. stream.ReceiveNext())  or write (e.g. stream.SendNext(a)) data.
	/// </remarks>
	/// <param name="stream">Read and write the stream of PUN data.</param>
	/// <param name="info">Contains the PhotonMessageInfo of the batch that is currently read or written.</param>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
