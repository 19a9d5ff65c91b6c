/*
 * Implements a four-arrow pad. While it is pressed, Update picks an arrow from the pointer's
 * quadrant around xCenter's screen position. On release, the pad plays that arrow's scale tween,
 * calls the matching nwGUI move, and dims the arrow again.
 */
using UnityEngine;

public class nwDpad : MonoBehaviour {
	public nwGUI nwUI;
	public GameObject xCenter;
	
	public	Camera	CAM2D;			//  for translation from 3d to 2d space		< -------  do dpad
	public	UISprite [] arrows;
	private	Vector3 gizmoCenter = Vector3.zero;
	private	Color disabledColor = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
	void Start () {
		// The centre is projected through CAM2D once, at Start.
		gizmoCenter = CAM2D.WorldToScreenPoint( xCenter.transform.position );
		for ( int i = 0 ; i < 4 ; i++ ) {
			arrows[i].color = disabledColor;
		}
	}
	private int _activeArrow;
	/// <summary>
	/// Only one arrow is lit at a time. Setting the same value again does nothing while it is lit.
	/// </summary>
	private	int	activeArrow {
		get {
			return _activeArrow;
		} set {
			if ( _activeArrow == value && arrows[value].color == Color.white ) return;
			for ( int i = 0 ; i < 4 ; i++ ) {
				arrows[_activeArrow].color = disabledColor;
			}
			arrows[value].color = Color.white;
			_activeArrow = value;
		}
	}
	void Update () {
		if ( pressed ) {
			// Above the centre and left gives 0, above and right gives 1, below and left gives 2,
			// below and right gives 3.
			if ( Input.mousePosition.y > gizmoCenter.y ) { //gizmo
				if ( Input.mousePosition.x < gizmoCenter.x ) { //gizmo
					activeArrow = 0;
				} else {
					activeArrow = 1;
				}
			} else {
				if ( Input.mousePosition.x < gizmoCenter.x ) { //gizmo
					activeArrow = 2;
				} else {
					activeArrow = 3;
				}
			}
		}

	}
	private bool pressed = false;
	void OnPress ( bool down ) {
		
		if ( down ){
			// arrowDown tells nwGUI that the pad is held.
			nwUI.arrowDown = true;
			
		}
		else {
			
			nwUI.arrowDown = false;
			TweenScale tween = arrows[activeArrow].GetComponent ( typeof ( TweenScale ) ) as TweenScale;
			tween.Reset ();
			tween.enabled = true;
			tween.Play ();
			
		
			// Arrows 0 to 3 map to moveTL2, moveTR2, moveBL2 and moveBR2.
			switch ( activeArrow ) {
			case 0:
				nwUI.moveTL2 (  );
				break;
			case 1:
				nwUI.moveTR2 ( );
				break;
			case 2:
				nwUI.moveBL2 (  );
				break;
			case 3:
				nwUI.moveBR2 ( );
				break;
			}
			arrows[activeArrow].color = disabledColor;
		}
		// Set after the release handling, so Update tracks the pointer only while the pad is held.
		pressed = down;
	}
}
