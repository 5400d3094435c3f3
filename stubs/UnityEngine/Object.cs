// Unity engine stand-in: the base of engine objects, with Unity's "destroyed object equals null" rule.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Compares references only here; Unity's Equals treats a destroyed object as equal to
		/// null.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static Object Instantiate(Object original)
		{
			var component = original as Component;
			var source = component != null ? component.gameObject : (GameObject)original;
			var copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			copy.Activate();
			return component != null ? (Object)copy.components[source.components.IndexOf(component)] : copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (var component in source.components)
			{
				if (component is Transform)
				{
					continue;
				}
				var clone = copy.Attach(component.GetType());
				for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Copies every field as it is, so references to the source's own parts
						// stay on the source, whereas Unity points them at the clone's copies.
						field.SetValue(clone, field.GetValue(component));
					}
				}
				var behaviour = clone as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.awoken = behaviour.started = false;
				}
			}
			foreach (var child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			EngineHost.pendingDestroy.Add(Tuple.Create(obj, Time.time + t));
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent here, unlike Unity.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (!obj)
			{
				return;
			}
			obj.destroyed = true;
			var component = obj as Component;
			if ((object)component != null)
			{
				component.owner.components.Remove(component);
			}
			var go = obj as GameObject;
			if ((object)go != null)
			{
				foreach (var child in go.transform.children.ToArray())
				{
					DestroyImmediate(child.gameObject);
				}
				foreach (var c in go.components)
				{
					c.destroyed = true;
				}
				go.transform.parent = null;
				EngineHost.objects.Remove(go);
			}
		}
	}
}
