// Stand-in for Unity's Component and Behaviour: a part of a GameObject that forwards name, tag and
// GetComponent* to it, and the enabled switch; not the engine.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject owner;

		/// <summary>
		/// Set while it is being destroyed, so OnDisable/OnDestroy run once.
		/// </summary>
		internal bool dying;

		internal void Bind(GameObject go)
		{
			owner = go;
		}

		public GameObject gameObject
		{
			get
			{
				return owner;
			}
		}

		public Transform transform
		{
			get
			{
				return owner is null ? null : owner.transform;
			}
		}

		internal override string GetName()
		{
			return owner is null ? base.GetName() : owner.name;
		}

		internal override void SetName(string value)
		{
			if (owner is null)
			{
				base.SetName(value);
			}
			else
			{
				owner.name = value;
			}
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		[Obsolete("Use GetComponent<Camera>() instead.")]
		public Camera camera
		{
			get
			{
				return owner.GetComponent<Camera>();
			}
		}

		[Obsolete("Use GetComponent<Renderer>() instead.")]
		public Renderer renderer
		{
			get
			{
				return owner.GetComponent<Renderer>();
			}
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		/// <summary>
		/// A disabled behaviour gets no Update, LateUpdate, FixedUpdate or OnGUI; switching it runs
		/// OnEnable/OnDisable when its object is active.
		/// </summary>
		public bool enabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
