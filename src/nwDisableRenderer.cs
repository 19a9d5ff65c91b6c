using UnityEngine;

/// <summary>
/// Hides rend once at startup, then removes itself.
/// </summary>
public class nwDisableRenderer : MonoBehaviour
// Usuwanie renderingu z obiektu
{
	public Renderer rend;
	void Start () {
		rend.enabled = false;
		Destroy( this );
	}
}
