/*
 * Picks the sprite-sheet tile from the normalized time of the introAnim clip instead of a timer,
 * using the same offset formula as nwCharacterFaceAnimator. Start removes the component.
 */
using UnityEngine;

public class nwCharacterFaceAnimatorIntro : MonoBehaviour
{
	public Material targetMaterial;
	public int columns = 2;

	public int rows = 2;
	public float framesPerSecond = 10.0f;
	public	float	delay;
	public	bool	stopAtLastFrame;
	public	Animation	introAnim;
	int		index;
	void Start () {
		Destroy( this );
	}
	int lastIndex;
	void Update () {
	
		float second = introAnim["introAnim" ].time / introAnim["introAnim"].length  ;
		
		
		float newIndex = second * ( rows * columns );
		
		// Scaling by 1.3 reaches the last tile at about 77% of the clip. With 4 tiles, time 0.5
		// gives 0.5 × 4 × 1.3 = 2.6, which rounds to 3.
		newIndex *= 1.3f;
		index = Mathf.RoundToInt( newIndex );
		if ( index == lastIndex )
			return;
		lastIndex = index;
		
		
		if ( index > ( rows * columns ) ) {
			if ( stopAtLastFrame ) {
				return;
			}
			index = 1;
		}
		// lastIndex keeps the value from before this increment, so the tile shown is one ahead of
		// the rounded index.
		index++;
		int reverse_index = ( rows * columns ) - index  ;
		
		Vector2 offset = new Vector2 ( 1.0f - ( reverse_index + 1.0f )  / columns   + ( reverse_index ) / columns , ( reverse_index / columns ) / (float)rows );
		
		targetMaterial.SetTextureOffset("_MainTex", offset);
	}
}
