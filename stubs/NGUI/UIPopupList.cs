// Stand-in for NGUI's UIPopupList: holds items and value; a changed value runs onChange
// (while enabled) with current set to this list. A click picks the next item (wrapping), standing
// in for the player's choice from the opened list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	static UIPopupList() { Host.Resetting += () => current = null; }

	void OnClick()
	{
		if (items.Count > 0) value = items[(items.IndexOf(mValue) + 1) % items.Count];
	}

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (!enabled) return;
			UIPopupList prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}
