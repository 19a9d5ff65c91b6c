// Stand-in for Unity's Object: a name, destruction at the end of the frame, and a destroyed
// object that compares equal to null and is false as a bool, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		internal Object CloneRaw()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object o)
		{
			if (o != null) {
				Host.QueueDestroy(o);
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = Host.Build(() => GameObject.CloneTree(source, map));
			return component != null ? (Object)map[component] : clone;
		}

		/// <summary>Like Unity, only objects in the active hierarchy are found.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<GameObject> active = Host.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
			if (type == typeof(GameObject)) {
				return active.ToArray();
			}
			return active.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public override bool Equals(object o)
		{
			// This is reference equality only, unlike Unity, whose Equals compares the way its ==
			// operator does, so a destroyed object equals null there; here only == and != treat it
			// as null.
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
