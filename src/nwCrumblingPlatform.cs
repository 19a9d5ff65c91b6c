/*
 * Animates a platform that sinks when stepped on, shakes, breaks apart, drops and optionally
 * respawns. A Player trigger entry, or a new character step detected in Update near the platform,
 * calls StartFalling. StartFalling accepts each character stepID once and restarts the fall
 * coroutine. That coroutine samples the horizontal distance between the feet and the platform
 * after its waits, and aborts with the block intact if the character has moved more than 0.75
 * away. FixedUpdate applies the sink, shake or drop chosen by the steppedOn, jitter and falling
 * flags. The class reads and writes shared state on nwMAIN (rotation, dragging, canRotate) and
 * nwCharacter (stepID, movement locks, colliders).
 */
using UnityEngine;
using System.Collections;

public class nwCrumblingPlatform : MonoBehaviour {
	// Animacja rozpadającej się platformy
	private bool		updateAnim;
	/// <summary>
	/// When false, the platform's GameObject is destroyed after the drop instead of being reset.
	/// </summary>
	public	bool		respawn = true;
	/// <summary>
	/// Multiplies every wait in fall. With 1, the block sinks for 1 s, shakes for 1.5 s, then drops
	/// once dragging and rotating stop.
	/// </summary>
	public	float		timeMult = 1;
	public	GameObject	fragmentedBlock;		//	Obiekt, który zawiera efekt rozpadnięcia się
	public	BoxCollider	nonFragmented;			//	Obiekt, który zawiera efekt nie rozpadnięcia się
	Vector3	initPos;	
	public	ParticleSystem	smoke;
	nwMAIN mainScript;
	nwCharacter	charScript;
	public bool stepDeform = true;
	/// <summary>
	/// Set in Start from nwMAIN's theme. It swaps the positional shake for a colour flicker on
	/// crumbleObj's first child.
	/// </summary>
	bool tronTheme;
	Color tronFadeColor = Color.white;
	bool _steppedOn;
	/// <summary>
	/// Local target position for crumbleObj, which FixedUpdate lerps toward.
	/// </summary>
	Vector3 sinkOffset;
	public	GameObject	crumbleObj;
	/// <summary>
	/// Flipped on each accepted StartFalling and only stored here.
	/// </summary>
	public	bool	crumbleState {
		get {
			return _crumbleState;
		} set {
			_crumbleState = value;
		}
	}
	private	bool _crumbleState;
	/// <summary>
	/// Every assignment resets the tron colour and sets updateAnim so FixedUpdate moves crumbleObj
	/// toward the new sinkOffset.
	/// </summary>
	private	bool	steppedOn {
		get {
			return _steppedOn;
		} set {
			tronFadeColor = Color.white;
			if ( tronTheme ) crumbleObj.transform.GetChild( 0 ).gameObject.renderer.material.color = tronFadeColor;
			if ( value ) {
				// InverseTransformDirection turns a world-down sink of 1/30 unit into local space,
				// so a rotated platform still sinks downward.
				sinkOffset = transform.InverseTransformDirection( Vector3.down / 30.0f );							
				nonFragmented.size = Vector3.one * 0.98f;
	
			} else {
				nonFragmented.size = Vector3.one;
				sinkOffset = Vector3.zero;
			}
			updateAnim = true;
			_steppedOn = value;
		}
	}
	void Start () {
		initPos = transform.localPosition;
		// Start needs scene objects named "CHARACTER_SYSTEM" and "_MAIN SCRIPT".
		charScript = GameObject.Find( "CHARACTER_SYSTEM" ).GetComponent( typeof ( nwCharacter ) ) as nwCharacter;
		mainScript = GameObject.Find( "_MAIN SCRIPT" ).GetComponent( typeof ( nwMAIN ) ) as nwMAIN;
		if ( mainScript.currentTheme == galaxyThemeManager.galaxyTheme.TRON )
			tronTheme = true;
	}
	void FixedUpdate () {
		// A trigger entry that arrived while the level was rotating is replayed once the rotation
		// ends.
		if ( delayedCol && mainScript.beingRotated == false ) {
			delayedCol = false;
			OnTriggerEnter( delayedCollider );
		}
		// Only the horizontal distance counts. Beyond 0.75 the sink is released and the collider
		// re-enabled.
		if ( steppedOn && collidedWith != null && falling == false ) {			//  żeby się nie rozpadała, jeśli się kości zderzenia oddalą
			feetPos = collidedWith.transform.position;
			platformPos = transform.position;
			
			feetPos.y = 0;
			platformPos.y = 0;

			if ( Vector3.Distance ( feetPos , platformPos ) > 0.75f ) {
				steppedOn = false;
				
				collider.enabled = true;
			}
		}
		// The box is animated with this if statement to give it a nice feel
		if( updateAnim && !jitter )
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step. At 0.02 the factor is 0.4,
			// closing 40% of the remaining gap each step.
			crumbleObj.transform.localPosition = Vector3.Lerp( crumbleObj.transform.localPosition , sinkOffset , Time.deltaTime * 20 );			
			if( Mathf.Approximately( transform.position.y, sinkOffset.y ) )
			{
				updateAnim = false;
			}
		}
		
		// If the box has started to fall, we move it down to separate it from the rest of the level
		if( falling )
		{
			// The step grows with time since fallTime, so the drop speeds up. One second in, the
			// block moves 1 unit per fixed step.
			float time = Time.time - fallTime;
			transform.position -= ( Vector3.up * time );			
		} else if ( jitter ) {
			if ( !tronTheme ) 
				crumbleObj.transform.position = crumbleObj.transform.parent.position - ( Vector3.up * Mathf.Sin ( Time.time * 60 ) / 35 );
			else {
				float time = Time.time - fallingTime;
				// The lerp weight goes from 1 to 0 over 2 s. At t = 0 the colour is steady white,
				// and by t = 2 it is the full sin(50t) flicker. t is measured from fallingTime,
				// which is set whenever `falling` is assigned.
				tronFadeColor = Color.white * Mathf.Lerp( Mathf.Sin ( 50 * time ), Mathf.Clamp01( 1 - time * .5f ), 1 - Mathf.Clamp01( time / 2 ) );
				crumbleObj.transform.GetChild( 0 ).gameObject.renderer.material.color = tronFadeColor;
			}
		}
	}
	private	float collisionTime;
	private	Collider collidedWith;
	int lastStepID;
	private	bool	delayedCol = false;
	private	Collider	delayedCollider;
	private	bool _jitter;
	/// <summary>
	/// Turning jitter on stops the sink lerp. Either value clears sinkOffset, so the block returns
	/// to zero when the sink resumes.
	/// </summary>
	private	bool	jitter {
		get {
			return _jitter;
		} set {
			updateAnim = !value;
			if ( tronTheme ) {
				tronFadeColor = Color.white;
				crumbleObj.transform.GetChild( 0 ).gameObject.renderer.material.color = tronFadeColor;
			}
			sinkOffset = Vector3.zero; 
			_jitter = value;
		}
	}
	void Update () {
		// Fires only for a step newer than the last one handled, with no rotation and the
		// character standing still. The feet point sits 0.5 below the character, must lie within
		// 0.6 in 3D, and within 0.3 horizontally.
		if ( charScript.stepID > lastStepID && mainScript.beingRotated == false && charScript.isMoving == false ) {
			Vector3 charPos = charScript.transform.position;
			charPos = charPos - ( Vector3.up / 2 );
			if ( Vector3.Distance( charPos , transform.position ) < .6f ) {
				Vector3 charPos2 = charPos;
				Vector3 thisPos = transform.position;
				
				charPos2.y = 0;
				thisPos.y = 0;
				if ( Vector3.Distance( charPos2, thisPos ) < 0.3f ) {
					StartFalling();
				}
			}
		}
	}
	
	void OnTriggerEnter ( Collider col )
	{
		// Trigger entries within 0.2 s of the last accepted collision are ignored. During rotation
		// the collider is stored for FixedUpdate instead.
		if ( col != null && col.tag == "Player" && ( Time.time - collisionTime ) > 0.2f && mainScript.beingRotated == false )
		{
			StartFalling();
			collidedWith = col;
		} else if ( mainScript.beingRotated ) {
			delayedCol = true;
			delayedCollider = col;
		}
	}
	private bool _falling;
	private	bool	falling {
		get {
			return _falling;
		} set {
			if ( tronTheme ) {
				tronFadeColor = Color.white;
				crumbleObj.transform.GetChild( 0 ).gameObject.renderer.material.color = tronFadeColor;
			}
			fallingTime = Time.time;
			_falling = value;
		}
	}
	private	float fallingTime;
	private	float fallTime;
	void StartFalling () {
		// A second trigger from the same step is ignored.
		if ( charScript.stepID == lastStepID )  // jeśli nie zmieniło się stepID to się nie twórze
			return;

		
		lastStepID = charScript.stepID;
		collisionTime = Time.time;
		
		steppedOn = true;
		crumbleState = !crumbleState;
		// Because fall is started by name, stopping it by name restarts the whole sequence.
		StopCoroutine ( "fall" );
		StartCoroutine( "fall" );
	}
	private	Vector3 colDist2;
	IEnumerator fall ()
	{		
		collider.enabled = false;
		
		// The lava death below applies only if the character has not taken another step since this
		// point.
		int lavaStepID = charScript.stepID;
		bool lavaBelow = false;
		bool nothingBelow = false;
		falling = false;

		feetPos = charScript.transform.position - ( Vector3.up / 2 );
		
		platformPos = transform.position;
		
		feetPos.y = 0;
		platformPos.y = 0;
		
		yield return new WaitForSeconds( 1 * timeMult );
		feetPos = charScript.transform.position - ( Vector3.up / 2 );
		
		platformPos = transform.position;
		
		feetPos.y = 0;
		platformPos.y = 0;
		
		// If the character has left, the platform stays whole. Clearing jitter also resets
		// sinkOffset.
		if ( Vector3.Distance( feetPos , platformPos ) > 0.75f ) {
			jitter = false;
			yield break;
		}
		
		jitter = true;
		yield return new WaitForSeconds( 1.5f * timeMult );
		
		feetPos = charScript.transform.position - ( Vector3.up / 2 );
		
		platformPos = transform.position;
		
		feetPos.y = 0;
		platformPos.y = 0;
		// Polls every 0.25 s so the platform does not drop mid-drag or mid-rotation.
		while ( mainScript.isDragging || mainScript.beingRotated ) {
			yield return new WaitForSeconds( 0.25f );
		}
		feetPos = charScript.transform.position - ( Vector3.up / 2 );
		
		platformPos = transform.position;
		
		feetPos.y = 0;
		platformPos.y = 0;
		if ( Vector3.Distance( feetPos , platformPos ) > 0.75f ) {
			jitter = false;
			yield break;
		}
		jitter = false;
		
		falling = true;
		
		smoke.gameObject.SetActive( true );
		
		nonFragmented.gameObject.SetActive( false );
		// The fragments are parented to the platform to take its position, then unparented so the
		// drop does not carry them.
		GameObject frag = (GameObject)Instantiate( fragmentedBlock );
		frag.transform.parent = transform;
		
		frag.transform.localPosition = Vector3.zero;
		frag.SetActive( true );
		frag.transform.parent = null;
		
		
		fallTime = Time.time;
		
		collider.enabled = false;
		
		bool fallAnim = true;
	
		Ray lavaRay;
		
		
		
		bool somethingBelow = false;
		// Casts up to three rays down from the character, lowering the start point by 0, 0.6 and
		// 1.2. The first hit ends the loop. A hit counts as lava when texture v < 0.25 and u >
		// 0.85. Any miss before that hit leaves nothingBelow true.
		for ( int j= 0 ; j < 3 ; j++ ) {
			lavaRay = new Ray( charScript.transform.position - ( Vector3.up * 0.6f * j ), Vector3.down );
			RaycastHit lavaHit;
			if ( Physics.Raycast ( lavaRay , out lavaHit , 10 , charScript.defaultMask ) ) {
				if ( lavaHit.textureCoord.y < 0.25f ) {										// lawa w y tile
					if ( lavaHit.textureCoord.x > 0.85f )									// lawa w x tile
						lavaBelow = true;
				}
				break;
			} else
				nothingBelow = true;
		}
		
		
		if ( charScript != null ) {	
			// A standing character with nothing below is locked, with rotation disabled, so the
			// fall animation can play. A moving character never gets the fall animation.
			if ( charScript.isMoving == false ) {
				charScript.dontUpdateCharTime = 0.3f;
				if ( nothingBelow == true ) {
					charScript.cantMove = true;
					mainScript.canRotate = false;
					fallAnim = true;
				
				}
				else 
					fallAnim = false;
			} else 
				fallAnim = false;
		}
		// Restores the full collider size and clears the sink.
		steppedOn = false;
		
		yield return new WaitForSeconds( 0.5f * timeMult );
		
		if ( charScript != null ) {
			// The feetPos to platformPos distance is the sample taken after the drag wait, not the
			// current position.
			if ( lavaBelow && lavaStepID == charScript.stepID )
				StartCoroutine( charScript.crumbledIntoLava() );
			else {
				// Shrinking both character colliders to 0.1 and making one a trigger lets the
				// character drop with the block.
				if ( nothingBelow && fallAnim && Vector3.Distance( feetPos , platformPos ) < 0.5f )
				{
					charScript.fallAnimPlaying = true;
					charScript.cantMove = true;
					mainScript.canRotate = false;
					charScript.charBoxCollider.radius = 0.1f;
					charScript.charBoxCollider.isTrigger = true;
					charScript.mainCharController.radius = 0.1f;
					charScript.mainCharController.height = 0.1f;
					charScript.charAnimations.Play ( "fall" );
				}
			}
		}
		
		jitter = false;
		
		yield return new WaitForSeconds( 1 * timeMult );
		
		
		
		nonFragmented.collider.enabled = false;

		yield return new WaitForSeconds( 2.5f * timeMult );
		
		falling = false;
		
		
		// Movement and rotation are unlocked whatever happened above.
		charScript.cantMove = false;
		mainScript.canRotate = true;
	
		if ( respawn ) {
			transform.localPosition = initPos;
			// Waits until the character is at least 0.85 away before restoring collision, polling
			// every 0.5 × timeMult seconds.
			while ( Vector3.Distance( transform.position , charScript.transform.position ) < 0.85f ) {
				yield return new WaitForSeconds( 0.5f * timeMult );
			}
			
			collider.enabled = true;
			if ( tronTheme ) {
				tronFadeColor = Color.white;
				crumbleObj.transform.GetChild( 0 ).gameObject.renderer.material.color = tronFadeColor;
			}
			crumbleObj.transform.localPosition = Vector3.zero;
			nonFragmented.collider.enabled = true;
			nonFragmented.gameObject.SetActive( true );
		} else {
			
			Destroy ( gameObject );
		}
	}
	
	private Vector3 feetPos = Vector3.zero;
	private Vector3 platformPos = Vector3.zero;
}
