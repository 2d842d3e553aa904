// Stand-in for Unity's GameObject: a named node with a Transform, a component list, activation,
// layer and tag, and Find over the live scene; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private readonly Transform ownTransform;
		private bool active = true;
		private int objectLayer;
		private string objectTag = "Untagged";

		/// <summary>
		/// True while the object is part of the scene: it is found by Find* and gets messages.
		/// </summary>
		internal bool inScene;

		/// <summary>
		/// Set while OnDisable/OnDestroy run for it, so a second destroy does nothing.
		/// </summary>
		internal bool destroying;

		/// <summary>
		/// For a template loaded by Resources.Load: the view it was read from.
		/// </summary>
		internal ViewBuilder.View view;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool joinScene)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.Bind(this);
			components.Add(ownTransform);
			if (joinScene)
			{
				Engine.Register(this);
			}
		}

		public Transform transform
		{
			get
			{
				return ownTransform;
			}
		}

		public GameObject gameObject
		{
			get
			{
				return this;
			}
		}

		public int layer
		{
			get
			{
				return objectLayer;
			}
			set
			{
				objectLayer = value;
			}
		}

		public string tag
		{
			get
			{
				return objectTag;
			}
			set
			{
				objectTag = value ?? "Untagged";
			}
		}

		#region activation

		public bool activeSelf
		{
			get
			{
				return active;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed)
				{
					return false;
				}
				Transform parent = ownTransform.parent;
				return parent is null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			Engine.RefreshActivation(this);
		}

		#endregion

		#region components

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType, true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsAssignableFrom(c.GetType()))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// Searches this object, then its descendants depth-first in child order.
		/// </summary>
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (Component c in Engine.ComponentsInChildren(this, type, includeInactive))
			{
				return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return new List<Component>(Engine.ComponentsInChildren(this, type, includeInactive)).ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return ToTyped<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		internal static T[] ToTyped<T>(Component[] found)
		{
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++)
			{
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		#endregion

		#region find

		/// <summary>
		/// An active object by name; a name holding '/' is a path walked from a root object.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in Engine.LiveObjects())
				{
					if (go.name == name && go.activeInHierarchy)
					{
						return go;
					}
				}
				return null;
			}

			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject root in Engine.LiveObjects())
			{
				if (!(root.transform.parent is null) || root.name != parts[0] || !root.activeInHierarchy)
				{
					continue;
				}
				Transform t = root.transform;
				for (int i = 1; i < parts.Length && !(t is null); i++)
				{
					Transform next = null;
					foreach (Transform child in t.children)
					{
						if (child.name == parts[i] && child.gameObject.activeInHierarchy)
						{
							next = child;
							break;
						}
					}
					t = next;
				}
				if (!(t is null))
				{
					return t.gameObject;
				}
			}
			return null;
		}

		#endregion
	}
}
