/*
 * Tilts a character's antenna when something is just above it and lets it spring back when it is
 * free. checkIfUnder sets isUnder and times each change; callers must invoke it for the state to
 * update. LateUpdate then rotates the antenna root's local y for 3 seconds after each change. It
 * removes itself once the level ends or a needed reference is gone.
 */
using UnityEngine;

public class nwAntennaCollider : MonoBehaviour
{
	[System.NonSerialized]
	public GameObject antennaEnd;

	[System.NonSerialized]
	public GameObject antennaRoot;

	[System.NonSerialized]
	public bool isUnder;

	[System.NonSerialized]
	public nwCharacter charScript;

	private LayerMask defMask = 1;

	private Vector3 currentAngle = Vector3.zero;

	private nwMAIN mainScript;

	private float changeTime;

	private float releaseTime;

	private RaycastHit hit;

	private float angle;

	private bool doStuff;

	private void Awake()
	{
		antennaRoot = GameObject.Find("Antenna1");
		antennaEnd = GameObject.Find("Antenna_E");
		mainScript = GameObject.Find("_MAIN SCRIPT").GetComponent(typeof(nwMAIN)) as nwMAIN;
		// Layer 8 lies outside defMask (layer 0 only), so the sphere cast in checkIfUnder cannot
		// hit this object.
		base.transform.gameObject.layer = 8;
	}

	public void checkIfUnder()
	{
		// The cast starts half a unit below the antenna root with radius 0.3 and reaches 0.5
		// upward, testing only the Default layer.
		if (Physics.SphereCast(antennaRoot.transform.position - Vector3.up / 2f, 0.3f, Vector3.up, out hit, 0.5f, defMask))
		{
			// Early returns mean changeTime is set only when isUnder actually flips, not on every
			// call.
			if (isUnder)
			{
				return;
			}
			// Starts the blend from the current angle so the bend has no jump.
			angle = antennaRoot.transform.localEulerAngles.y;
			isUnder = true;
		}
		else
		{
			if (!isUnder)
			{
				return;
			}
			isUnder = false;
			releaseTime = Time.time;
		}
		changeTime = Time.time;
	}

	private void LateUpdate()
	{
		if (mainScript.LEVEL_FINISHED || charScript == null || charScript.antennaAnim == null || antennaRoot == null)
		{
			Object.Destroy(this);
		}
		else if (Time.time - changeTime < 3f)
		{
			// When blocked, the angle eases toward -70 degrees; when free, it eases toward the
			// current angle plus antennaAnim evaluated since release, scaled by 65, for a wobble.
			if (isUnder)
			{
				angle = Mathf.LerpAngle(angle, -70f, Time.deltaTime * 21f);
			}
			else
			{
				currentAngle = antennaRoot.transform.localEulerAngles;
				angle = Mathf.LerpAngle(angle, antennaRoot.transform.localEulerAngles.y + charScript.antennaAnim.Evaluate(Time.time - releaseTime) * 65f, Time.deltaTime * 25f);
			}
			currentAngle.y = angle;
			antennaRoot.transform.localEulerAngles = currentAngle;
		}
	}
}
