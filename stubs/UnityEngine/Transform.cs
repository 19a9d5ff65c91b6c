// Stand-in for Unity's Transform: parent and children in order; world position is the parent's
// position plus the local one (no rotation or scale is composed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 position {
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return parentField; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentField != null) {
				parentField.children.Remove(this);
			}
			parentField = value;
			if (value != null) {
				value.children.Add(this);
			}
			if (worldPositionStays) {
				position = world;
			}
			Host.ActivationChanged(gameObject, was);
		}

		internal void Detach()
		{
			if (parentField != null) {
				parentField.children.Remove(this);
			}
			parentField = null;
		}

		public Transform root {
			get { return parentField == null ? this : parentField.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// The direction comes back unchanged, whereas Unity turns it by the inverse of the
		/// transform's world rotation, so the two agree only for transforms that are not rotated.
		/// </summary>
		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return direction;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
