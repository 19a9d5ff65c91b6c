using UnityEngine;

/// <summary>
/// At Start, reparents this object under transformToFollow so it moves with it.
/// </summary>
public class nwFollowObject : MonoBehaviour {
	public Transform transformToFollow;
	void Start () {
		transform.parent = transformToFollow;
	}
}
