/*
 * Gives components an empty Update that subclasses can override as the per-frame hook.
 */
using UnityEngine;

public class VirtualUpdateMB : MonoBehaviour {
	public virtual void Update() {}
}
