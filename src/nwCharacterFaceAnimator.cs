/*
 * Plays frame ranges from a sprite sheet on targetMaterial by moving its main texture offset one
 * tile per step. After `delay`, Start sets the texture scale to one tile, and startPlayer selects
 * the idle range and starts a coroutine that advances `index` at framesPerSecond. setAnimation
 * switches the range by name, using the four entries Awake fills, so Awake must run before any
 * call to it. When a range marked idleAfter ends, it hands back to idle; any other range loops.
 */
using UnityEngine;
using System.Collections;

public class nwCharacterFaceAnimator : MonoBehaviour
// Animacja twarzy na układzie wsp. 2d (tile)
{
	public Material targetMaterial;
	public int columns = 2;

	public int rows = 2;
	public float framesPerSecond = 10.0f;
	public	float	delay;
	public	bool	stopAtLastFrame;
	[System.Serializable]
	public class faceAnimation {
		public string animationName = string.Empty;
		public int startFrame;
		public int endFrame = 10;
		public bool idleAfter;
		public faceAnimation() {}
		
		public faceAnimation ( string anim , int start , int end , bool idle ) {
			animationName = anim;
			startFrame = start;
			endFrame = end;
			idleAfter = idle;
		}
	}
	faceAnimation[] faceAnims = new faceAnimation[4];
	int startFrame;		//  for the current animation
	int endFrame;		//  for the current animation
	faceAnimation currentAnim;
	Animation	characterAnimation;
	int		index;
	int		reverse_index;
	void Awake () {
		faceAnims[0] = new faceAnimation( "idle", 1, 64, false );
		
		faceAnims[1] = new faceAnimation( "idle_look", 70, 96, true );
		faceAnims[2] = new faceAnimation( "end" , 90 , 160 , true );
		faceAnims[3] = new faceAnimation( "end2" , 110 , 160 , true );	
	}
	public void setAnimation ( string animName ) {
		for ( int a = 0 ; a < faceAnims.Length ; a++ ) {
			if ( faceAnims[a].animationName == animName ) {
				currentAnim = faceAnims[a];
				// `index` is the frame shown next. A name that matches no entry leaves all current
				// state unchanged.
				index = currentAnim.startFrame;
				startFrame = currentAnim.startFrame;
				endFrame = currentAnim.endFrame;
				break;
			}
		}
		
	}
	IEnumerator Start () {
		yield return new WaitForSeconds ( delay );
		//  calculate the size of the tiles
		Vector2 size = new Vector2(1.0f / columns, 1.0f / rows);
		

		targetMaterial.SetTextureScale("_MainTex", size);
		
		startPlayer();
	}
	

	public void	startPlayer (){
		setAnimation( "idle" );
		playFrame();
		StopCoroutine ( "updateTiling" );
		StartCoroutine( updateTiling() );
	}
	IEnumerator updateTiling () {
		while ( true ) {
			// Overrunning a range either restarts idle or wraps to the range's start, so `index`
			// stays within startFrame..endFrame when playFrame runs.
			if ( index > endFrame ) {
				if ( currentAnim.idleAfter )
					setAnimation( "idle" );
				else
					index = startFrame;
			}
			
			playFrame();
			index++;
			yield return new WaitForSeconds( 1.0f / framesPerSecond );
		}
	}
	void playFrame () {
		reverse_index = ( rows * columns ) - index  ;
		// With 2 columns and 2 rows, index 1 gives reverse_index 3 and offset (1 - 2 + 1, 1/2) =
		// (0, 0.5). Index 2 gives (0.5, 0.5), index 3 gives (0, 0) and index 4 gives (0.5, 0).
		// This depends on integer division in reverse_index / columns.
		Vector2 offset = new Vector2 ( 1.0f - ( reverse_index + 1.0f )  / columns   + ( reverse_index ) / columns , ( reverse_index / columns ) / (float)rows );
		
		targetMaterial.SetTextureOffset("_MainTex", offset);
	}
}
