// The engine's frame loop, which Unity itself would run, and the hooks the host program (example/
// and tests/) drives it with: register scenes, run frames, reset, press a key, set the mouse, tap
// an object, and a trigger enter from the Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class PendingInvoke
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float due;
		}

		/// <summary>Simulated seconds a frame.</summary>
		public const float frameStep = 0.02f;
		private const float epsilon = 0.0001f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		private static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		private static int building;
		private static bool inEndOfFrame;
		internal static float time, deltaTime, realTime, levelLoadTime, timeScale = 1f;
		internal static int frameCount;
		private static string[] scenes = new string[0];
		private static Action<string> sceneBuilder;
		internal static int pendingLoad = -1;
		internal static AsyncOperation pendingAsync;
		internal static int loadedLevel = -1;
		internal static readonly List<KeyCode> keysDown = new List<KeyCode>();
		private static readonly List<KeyCode> keysQueued = new List<KeyCode>();

		/// <summary>Raised by Reset, so that stand-ins holding static state can clear it.</summary>
		public static event Action Resetting;

		/// <summary>Scene names in build order, and what builds a scene from its name.</summary>
		public static void RegisterScenes(Action<string> builder, params string[] names)
		{
			sceneBuilder = builder;
			scenes = names;
		}

		internal static int SceneIndex(string name)
		{
			int index = Array.IndexOf(scenes, name);
			if (index < 0) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			}
			return index;
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < scenes.Length ? scenes[index] : string.Empty;
		}

		/// <summary>Forgets every object, pref, routine, scene and setting: a new start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			later.Clear();
			destroyQueue.Clear();
			deferred.Clear();
			building = 0;
			time = deltaTime = realTime = levelLoadTime = 0f;
			timeScale = 1f;
			frameCount = 0;
			scenes = new string[0];
			sceneBuilder = null;
			pendingLoad = -1;
			pendingAsync = null;
			loadedLevel = -1;
			keysDown.Clear();
			keysQueued.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Random.Reseed();
			Screen.Reset();
			RenderSettings.ambientLight = Color.black;
			QualitySettings.shadowDistance = 150f;
			Application.ResetRecords();
			if (Resetting != null) {
				Resetting();
			}
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			frameCount++;
			realTime += frameStep;
			// Each frame advances time by a fixed 0.02 seconds times timeScale, whereas Unity
			// measures the real time the last frame took, so deltaTime is the same on every frame
			// here.
			deltaTime = frameStep * timeScale;
			time += deltaTime;
			keysDown.Clear();
			keysDown.AddRange(keysQueued);
			keysQueued.Clear();
			List<MonoBehaviour> scripts = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour mb in scripts) {
				if (mb.live && !mb.started) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			// FixedUpdate is sent exactly once per frame, just ahead of Update, whereas Unity runs
			// it on its own fixed timestep, which can mean zero or several calls in one frame.
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour mb in scripts) {
					if (mb.live && mb.started) {
						Send(mb, message);
					}
				}
			}
			foreach (Coroutine c in routines.ToList()) {
				if (Ready(c)) {
					Step(c);
				}
			}
			foreach (PendingInvoke i in invokes.Where(i => i.due <= time + epsilon).ToList()) {
				invokes.Remove(i);
				if (!i.owner.destroyed) {
					Send(i.owner, i.methodName);
				}
			}
			foreach (KeyValuePair<float, Action> due in later.Where(l => l.Key <= realTime + epsilon).ToList()) {
				later.Remove(due);
				due.Value();
			}
			foreach (MonoBehaviour mb in scripts) {
				if (mb.live && mb.started) {
					Send(mb, "LateUpdate");
				}
			}
			inEndOfFrame = true;
			foreach (Coroutine c in routines.ToList()) {
				if (!c.done && c.atEndOfFrame && frameCount >= c.resumeFrame) {
					Step(c);
				}
			}
			inEndOfFrame = false;
			routines.RemoveAll(c => c.done);
			ProcessDestroys();
			LoadPending();
		}

		/// <summary>Frames for that many simulated seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / frameStep); i++) {
				Frame();
			}
		}

		/// <summary>The key reads as pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysQueued.Add(key);
		}

		public static void SetMouse(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		/// <summary>What NGUI's camera sends on a touch: OnPress(true), a frame, OnPress(false), OnClick.</summary>
		public static void Tap(GameObject target)
		{
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Frame();
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			Frame();
		}

		/// <summary>What physics sends when the object tagged Player enters the target's trigger.</summary>
		public static void TriggerEnter(GameObject target)
		{
			Collider own = target.GetComponent(typeof(Collider)) as Collider;
			if (own != null && !own.enabled) {
				return;
			}
			GameObject player = GameObject.FindWithTag("Player");
			target.SendMessage("OnTriggerEnter", player.GetComponent(typeof(Collider)), SendMessageOptions.DontRequireReceiver);
			Frame();
		}

		/// <summary>For the stand-ins of outside services: runs the action that many real seconds later.</summary>
		internal static void After(float seconds, Action action)
		{
			later.Add(new KeyValuePair<float, Action>(realTime + seconds, action));
		}

		internal static GameObject Build(Func<GameObject> make)
		{
			building++;
			try {
				return make();
			} finally {
				building--;
				if (building == 0) {
					List<MonoBehaviour> woken = deferred.ToList();
					deferred.Clear();
					foreach (MonoBehaviour mb in woken) {
						Refresh(mb);
					}
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) {
				return;
			}
			if (building > 0) {
				deferred.Add(mb);
			} else {
				Refresh(mb);
			}
		}

		/// <summary>Awake the first time the object is active; OnEnable and OnDisable as it goes live or not.</summary>
		private static void Refresh(MonoBehaviour mb)
		{
			if (mb.destroyed) {
				return;
			}
			if (!mb.awoken && mb.gameObject.activeInHierarchy) {
				mb.awoken = true;
				Send(mb, "Awake");
			}
			bool live = !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
			if (live && !mb.live) {
				mb.live = true;
				Send(mb, "OnEnable");
			} else if (!live && mb.live) {
				mb.live = false;
				Send(mb, "OnDisable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (building > 0 || go.activeInHierarchy == wasActive) {
				return;
			}
			foreach (MonoBehaviour mb in go.Hierarchy().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
				Refresh(mb);
				if (!go.activeInHierarchy) {
					StopRoutines(mb);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && building == 0) {
				Refresh(mb);
			}
		}

		internal static void Send(MonoBehaviour mb, string methodName)
		{
			string key = mb.GetType().FullName + "." + methodName;
			MethodInfo method;
			if (!methodCache.TryGetValue(key, out method)) {
				for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methodCache[key] = method;
			}
			if (method != null) {
				Invoke(mb, method, null);
			}
		}

		/// <summary>An exception in one script is logged, as Unity does, and the frame goes on.</summary>
		internal static void Invoke(MonoBehaviour mb, MethodInfo method, object[] args)
		{
			try {
				IEnumerator routine = method.Invoke(mb, args) as IEnumerator;
				if (routine != null) {
					mb.StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in routines.Where(r => r.owner == owner)) {
				c.done = true;
			}
		}

		private static bool Ready(Coroutine c)
		{
			if (c.done || c.atEndOfFrame || frameCount < c.resumeFrame) {
				return false;
			}
			if (c.waitingOn is WaitForSeconds) {
				return time + epsilon >= c.resumeAt;
			}
			if (c.waitingOn is Coroutine) {
				return ((Coroutine)c.waitingOn).done;
			}
			if (c.waitingOn is AsyncOperation) {
				return ((AsyncOperation)c.waitingOn).isDone;
			}
			return true;
		}

		private static void Step(Coroutine c)
		{
			if (c.done) {
				return;
			}
			if (c.owner.destroyed) {
				c.done = true;
				return;
			}
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				c.done = true;
				return;
			}
			object yielded = c.routine.Current;
			c.waitingOn = yielded;
			c.resumeFrame = frameCount + 1;
			c.atEndOfFrame = yielded is WaitForEndOfFrame;
			if (c.atEndOfFrame && !inEndOfFrame) {
				c.resumeFrame = frameCount;
			}
			if (yielded is WaitForSeconds) {
				c.resumeAt = time + ((WaitForSeconds)yielded).seconds;
			}
			if (yielded is WWW) {
				// The request completes before the next frame, so runs are repeatable.
				((WWW)yielded).Wait();
			}
		}

		internal static void QueueDestroy(Object o)
		{
			destroyQueue.Add(o);
		}

		private static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0) {
				List<Object> queued = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in queued) {
					DestroyNow(o);
				}
			}
		}

		private static void DestroyNow(Object o)
		{
			// Destroying a Transform is ignored without a word here, whereas Unity also refuses it
			// but logs an error saying to destroy the game object instead.
			if (o.destroyed || o is Transform) {
				return;
			}
			GameObject go = o as GameObject;
			List<Component> gone = go != null ? go.Hierarchy().SelectMany(g => g.components).ToList() : new List<Component> { o as Component };
			if (gone[0] == null) {
				o.destroyed = true;
				return;
			}
			foreach (MonoBehaviour mb in gone.OfType<MonoBehaviour>().Where(mb => mb.live)) {
				mb.live = false;
				Send(mb, "OnDisable");
			}
			foreach (MonoBehaviour mb in gone.OfType<MonoBehaviour>().Where(mb => mb.awoken)) {
				Send(mb, "OnDestroy");
			}
			foreach (Component c in gone) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					StopRoutines(mb);
					invokes.RemoveAll(i => i.owner == mb);
				}
			}
			if (go != null) {
				foreach (GameObject g in go.Hierarchy().ToList()) {
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.Detach();
			}
		}

		private static void LoadPending()
		{
			int index = pendingLoad;
			AsyncOperation op = pendingAsync;
			if (index < 0 && op != null && op.allowSceneActivation) {
				index = op.sceneIndex;
			} else {
				op = null;
			}
			if (index < 0) {
				return;
			}
			pendingLoad = -1;
			if (op != null) {
				pendingAsync = null;
			}
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) {
				DestroyNow(root);
			}
			loadedLevel = index;
			levelLoadTime = time;
			Build(() => {
				sceneBuilder(scenes[index]);
				return null;
			});
			if (op != null) {
				op.isDone = true;
			}
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
