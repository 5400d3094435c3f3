// Unity engine stand-in: a scene object with a name, tag, active flag, a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = (Transform)Attach(typeof(Transform));
			if (inScene)
			{
				EngineHost.objects.Add(this);
			}
		}

		public Transform transform { get; private set; }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Turning an object off sends no OnDisable in this stub, unlike Unity, which calls it on
		/// enabled behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			var wasActive = activeInHierarchy;
			active = value;
			if (!wasActive)
			{
				Activate();
			}
		}

		internal void Activate()
		{
			if (!inScene || !activeInHierarchy)
			{
				return;
			}
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				Enable(behaviour);
			}
			foreach (var child in transform.children.ToArray())
			{
				child.gameObject.Activate();
			}
		}

		static void Enable(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake", null);
			}
			if (behaviour.enabled)
			{
				Send(behaviour, "OnEnable", null);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var component = Attach(type);
			if (component is MonoBehaviour && inScene && activeInHierarchy)
			{
				Enable((MonoBehaviour)component);
			}
			return component;
		}

		internal Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			return component;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (var child in transform.children)
				{
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// A message that no behaviour handles is skipped silently here; by default Unity logs an
		/// error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				Send(behaviour, methodName, value);
			}
		}

		internal static void Send(MonoBehaviour target, string methodName, object value)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == methodName).OrderByDescending(m => m.GetParameters().Length).ToArray();
				foreach (var method in methods)
				{
					var parameters = method.GetParameters();
					if (parameters.Length == 1 && value != null && parameters[0].ParameterType.IsInstanceOfType(value))
					{
						method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
						return;
					}
					if (parameters.Length == 0)
					{
						method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
						return;
					}
				}
			}
		}

		/// <summary>
		/// A name containing a slash is compared whole here, whereas Unity reads it as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return EngineHost.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
