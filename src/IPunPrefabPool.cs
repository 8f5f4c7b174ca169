using UnityEngine;


/// <summary>
/// Allows customapping of prefabs, for PhotonNetwork.Instantiate.
/// Set via PhotonNetwork.PrefabPool. Implement Instantiate and Destroy.
/// </summary>
public interface IPunPrefabPool
{
	/// <summary>
    /// Called to get an instance of a prefab (can be pooled). Must return gameobject with PhotonView component.
    /// </summary>
    /// <remarks>
    /// Used in PhotonNetwork.Instantiate. PUN requires that you return an inactive instance.
	/// PUN will activate it and set the networked position, rotation and initialization data.
    /// </remarks>
    /// <param name="prefabId">The id for this prefab as passed into PhotonNetwork.Instantiate.</param>
    /// <param name="position">The position PUN would apply after instantiation.</param>
    /// <param name="rotation">The rotation PUN would apply after instantiation.</param>
	/// <returns>The instantiated GameObject (not active) or null.</returns>
	GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

	/// <summary>
	/// Called to destroy (or just return) the instance of a prefab (can be pooled).
	/// </summary>
	/// <remarks>
	/// Used in PhotonNetwork.Destroy. Despite its name, this method does not actually has to Destroy the GameObject.
	/// Fully return it to the pool and PUN will consider it destroyed for all practical purposes.
	/// </remarks>
	/// <param name="gameObject">The instance to destroy (or just return if pooling is used).</param>
	void Destroy(GameObject gameObject);
}
