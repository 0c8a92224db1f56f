using UnityEngine;

//Seals Update as an empty method for derived classes
public class NoUpdateMB : VirtualUpdateMB {
	/// <summary>
	/// Sealed, so subclasses cannot give themselves a per-frame Update.
	/// </summary>
	public sealed override void Update(){}
}
