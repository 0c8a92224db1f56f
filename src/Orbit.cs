using UnityEngine;

/// <summary>
/// Marks an alien that the player can target and circle: the player flies to the shell at radius and
/// circles it once in orbitTime seconds.
/// </summary>
public class Orbit : MonoBehaviour {
	public float radius = 2; //in world units
	public float orbitTime = 3; //in seconds
	public bool horizontal;
	public bool walkOnSurface;
	public bool requiresCouple;
}
