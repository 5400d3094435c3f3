// Unity engine stand-in: position, scale, rotation and the parent/child hierarchy of a GameObject.
// Positions add up along the hierarchy; parent rotation and scale are not applied.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if ((object)parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if ((object)value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Rotate(Vector3 eulerAngles)
		{
			this.eulerAngles = this.eulerAngles + eulerAngles;
		}
	}
}
