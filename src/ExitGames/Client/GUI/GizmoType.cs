namespace ExitGames.Client.GUI
{
	/// <summary>
	/// Shapes a gizmo can be drawn with.
	/// </summary>
	public enum GizmoType
	{
		/// <summary>
		/// Implicit values 0 to 3 in declaration order.
		/// </summary>
		WireSphere,
		Sphere,
		WireCube,
		Cube
	}
}
