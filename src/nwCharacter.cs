/*
 * Keeps the character's movement flags and its references, and links the antenna collider back to
 * the character at Start. Each frame it follows an attached transform and calls the antenna's
 * checkIfUnder. crumbledIntoLava blocks movement, plays "fall" and reloads the level after one
 * second.
 */
using UnityEngine;
using System.Collections;

public class nwCharacter : MonoBehaviour
{
	public int stepID;
	public bool isMoving;
	public float dontUpdateCharTime;
	public bool cantMove;
	public LayerMask defaultMask;
	public bool fallAnimPlaying;
	public SphereCollider charBoxCollider;
	public CharacterController mainCharController;
	public Animation charAnimations;
	public AnimationCurve antennaAnim;
	public bool isAttached;
	public float extraY;
	public Transform attachedTransform;
	public bool inFinish;
	public bool inAir;
	public bool justRespawned;
	public bool skipMove;
	public Material characterBodyMaterial;
	public Material characterFaceMaterial;
	public nwAntennaCollider antennaCollider;

	private void Start()
	{
		// The antenna has no other way to find the character.
		if (antennaCollider != null) {
			antennaCollider.charScript = this;
		}
	}

	private void Update()
	{
		if (isAttached && attachedTransform != null) {
			// While attached, the character is pinned extraY above the attached transform every
			// frame, overriding any other move made before this Update.
			transform.position = attachedTransform.position + Vector3.up * extraY;
		}
		if (antennaCollider != null) {
			antennaCollider.checkIfUnder();
		}
	}

	public void startIdle()
	{
		charAnimations.Play("idle");
	}

	public IEnumerator crumbledIntoLava()
	{
		cantMove = true;
		charAnimations.Play("fall");
		yield return new WaitForSeconds(1f);
		(Object.FindObjectOfType(typeof(GAMEMANAGER)) as GAMEMANAGER).reloadLevel();
	}
}
