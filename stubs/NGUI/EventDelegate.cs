// Stand-in for NGUI's EventDelegate: a callback kept in a list and run with it.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback cb) { callback = cb; }

	public void Execute() { callback?.Invoke(); }

	public static void Add(List<EventDelegate> list, Callback cb)
	{
		if (list == null || cb == null) return;
		foreach (EventDelegate d in list) if (Equals(d.callback, cb)) return;
		list.Add(new EventDelegate(cb));
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
