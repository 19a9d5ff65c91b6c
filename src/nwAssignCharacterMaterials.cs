/*
 * Applies the material array to the renderer at start, then removes itself.
 */
using UnityEngine;

public class nwAssignCharacterMaterials : MonoBehaviour
{
	public Material[] materials;

	public Renderer meshRender;

	private void Start()
	{
		meshRender.materials = materials;
		Object.Destroy(this);
	}
}
