/*
 * Publishes prefab and effect references assigned in the inspector through static fields, copied
 * in Awake so other code can reach them without a reference to this component. The statics stay
 * null until an instance wakes, and the last instance to run Awake sets their values.
 */
using UnityEngine;


public class ITEMS : MonoBehaviour {

	public static Object COIN;
	public Object coin;
	
	public static Object GEM;
	public Object gem;

	public static Object STAR;
	public Object star;
	
	public static Object FXPICKUP;
	public Object fxPickup;
	 
	public static Object FXGEMGLOW;
	public Object fxGemGlow;

	public static Object FXBONK;
	public Object fxBonk;

	//magnet shared asset
	public static Object pMAGNET;
	public Object pMagnet;

	public static Object FXPULLUP;
	public Object fxPullUp;

	 
	public enum ITEMTYPE
	{
		COIN,
		GEM,
		STAR
		
		
	}
	
	public enum POWERUP_TYPE
	{
		TWO_X,
		MAGNET,
		BLAST,
		FREEZE,
		FLY

	}





	// Use this for initialization
	void Awake () {
	
		COIN = coin;
		GEM = gem;
		STAR = star;

		FXPICKUP = fxPickup;
		FXBONK = fxBonk;
		FXGEMGLOW = fxGemGlow;
		FXPULLUP = fxPullUp;
		pMAGNET = pMagnet;
		


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
