// Stand-in for NGUI's UIToggle: holds its value, which a click flips.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;

	void OnClick() { value = !value; }
}
