// Stand-in for Unity's GameObject: name, tag, layer, active state, components, Find and
// SendMessage. The engine's messages are delivered by Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool keepOnLoad;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			transform = t;
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return activeSelfField; }
		}

		public bool activeInHierarchy {
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfField || destroyed) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelfField = value;
			Host.ActivationChanged(this, was);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(require.type) == null) {
					AddComponent(require.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component[] GetComponents(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList()) {
				foreach (GameObject go in child.gameObject.Hierarchy()) {
					yield return go;
				}
			}
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
		}

		/// <summary>The first object in the active hierarchy with that name.</summary>
		public static GameObject Find(string name)
		{
			// A path such as "Parent/Child" is matched here as one whole name, while Unity walks
			// the hierarchy along it.
			return Host.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Host.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// Calls the named method, public or not, on every script of an active object: with the
		/// argument where it takes one, without it where it takes none. An IEnumerator result runs
		/// as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) {
				if (mb.destroyed) {
					continue;
				}
				MethodInfo[] methods = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName).ToArray();
				MethodInfo withArg = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
				MethodInfo noArg = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (value != null && withArg != null) {
					Host.Invoke(mb, withArg, new object[] { value });
				} else if (noArg != null) {
					Host.Invoke(mb, noArg, null);
				} else if (withArg != null) {
					Host.Invoke(mb, withArg, new object[] { null });
				} else {
					continue;
				}
				received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public Renderer renderer {
			get { return GetComponent(typeof(Renderer)) as Renderer; }
		}

		public AudioSource audio {
			get { return GetComponent(typeof(AudioSource)) as AudioSource; }
		}

		public Collider collider {
			get { return GetComponent(typeof(Collider)) as Collider; }
		}

		internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfField = source.activeSelfField;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
				Component copy = (Component)c.CloneRaw();
				copy.gameObject = go;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) {
					mb.awoken = false;
					mb.started = false;
				}
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			}
			if (source.transform.parent == null || !map.ContainsKey(source.transform.parent)) {
				go.name = source.name + "(Clone)";
				foreach (Component copy in go.Hierarchy().SelectMany(g => g.components).Where(c => !(c is Transform))) {
					RemapReferences(copy, map);
				}
				foreach (Component copy in go.Hierarchy().SelectMany(g => g.components)) {
					Host.ComponentAdded(copy);
				}
			}
			return go;
		}

		/// <summary>References into the copied hierarchy point at the copies, as Unity's do.</summary>
		private static void RemapReferences(Component copy, Dictionary<object, object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(copy);
					Array array = value as Array;
					if (value != null && map.ContainsKey(value)) {
						f.SetValue(copy, map[value]);
					} else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
						Array remapped = (Array)array.Clone();
						for (int i = 0; i < remapped.Length; i++) {
							object element = remapped.GetValue(i);
							if (element != null && map.ContainsKey(element)) {
								remapped.SetValue(map[element], i);
							}
						}
						f.SetValue(copy, remapped);
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren(type, includeInactive);
		}

		/// <summary>
		/// Always requires a receiver; Unity's overload taking SendMessageOptions is absent here.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public AudioSource audio {
			get { return gameObject.audio; }
		}

		public Collider collider {
			get { return gameObject.collider; }
		}
	}

	public class Behaviour : Component
	{
		private bool enabledField = true;

		public bool enabled {
			get { return enabledField; }
			set {
				if (value == enabledField) {
					return;
				}
				enabledField = value;
				Host.EnabledChanged(this);
			}
		}
	}
}
