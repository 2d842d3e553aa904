// Stand-in for Unity's UnityEngine.Object: names, instance ids, Destroy/Instantiate/Find and the
// "a destroyed object equals null" comparison; not the engine.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		private static int nextInstanceId;

		private readonly int instanceId;
		private string objectName = string.Empty;

		/// <summary>
		/// Set once the object has been destroyed; from then on it compares equal to null.
		/// </summary>
		internal bool destroyed;

		public Object()
		{
			instanceId = Interlocked.Increment(ref nextInstanceId);
		}

		public string name
		{
			get
			{
				return GetName();
			}
			set
			{
				SetName(value);
			}
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value ?? string.Empty;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>
		/// Equal to the same object, and to null once destroyed. Two distinct objects are never equal,
		/// so the hash code (the instance id) stays consistent.
		/// </summary>
		public override bool Equals(object other)
		{
			if (other is null)
			{
				return destroyed;
			}
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		private static bool IsNull(Object o)
		{
			return o is null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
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
			return !IsNull(o);
		}

		#region destroy

		/// <summary>
		/// Destroys the object at the end of the current frame (after t seconds of scaled time if t > 0).
		/// A GameObject takes its children with it; a component is removed from its GameObject.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			Engine.DestroyNow(obj);
		}

		#endregion

		#region instantiate

		/// <summary>
		/// Builds a live copy of a view loaded by Resources.Load with its root at the given world pose.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ViewBuilder.Instantiate(original, true, position, rotation);
		}

		#endregion

		#region find

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindLive(type))
			{
				return o;
			}
			return null;
		}

		/// <summary>
		/// Every live object of the type on an active GameObject, in creation order, in an array whose
		/// element type is the requested type (so casts such as (Pausable[]) hold).
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(Engine.FindLive(type));
			// An interface cannot type an Object[] array, so those get a plain Object[].
			Type elementType = typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
			Array array = Array.CreateInstance(elementType, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				array.SetValue(found[i], i);
			}
			return (Object[])array;
		}

		#endregion
	}
}
