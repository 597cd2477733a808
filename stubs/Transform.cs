// Stand-in for the Unity engine: a transform keeps its place relative to its parent, so a child
// keeps its offset and follows the parent.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position here ignores the parent's localScale, unlike Unity, where a scaled parent
	/// also scales a child's offset and so its world position.
	/// </summary>
	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root => _parent == null ? this : _parent.root;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

		internal IEnumerable<Transform> Hierarchy ()
		{
			yield return this;
			foreach (var child in children)
				foreach (var t in child.Hierarchy())
					yield return t;
		}
	}
}
