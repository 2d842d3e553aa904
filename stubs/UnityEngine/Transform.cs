// Stand-in for Unity's Transform: a real parent/child tree of local position, rotation and scale
// composed into world poses; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable
	{
		private Vector3 localPos = Vector3.zero;
		private Quaternion localRot = Quaternion.identity;
		private Vector3 localScl = Vector3.one;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		#region local pose

		public Vector3 localPosition
		{
			get
			{
				return localPos;
			}
			set
			{
				localPos = value;
			}
		}

		public Quaternion localRotation
		{
			get
			{
				return localRot;
			}
			set
			{
				localRot = value.normalized;
			}
		}

		public Vector3 localScale
		{
			get
			{
				return localScl;
			}
			set
			{
				localScl = value;
			}
		}

		#endregion

		#region world pose

		public Vector3 position
		{
			get
			{
				return parentTransform is null ? localPos : parentTransform.TransformPoint(localPos);
			}
			set
			{
				localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
			}
		}

		public Quaternion rotation
		{
			get
			{
				return parentTransform is null ? localRot : parentTransform.rotation * localRot;
			}
			set
			{
				localRot = parentTransform is null ? value.normalized : (Quaternion.Inverse(parentTransform.rotation) * value).normalized;
			}
		}

		public Vector3 eulerAngles
		{
			get
			{
				return rotation.eulerAngles;
			}
			set
			{
				rotation = Quaternion.Euler(value);
			}
		}

		/// <summary>
		/// The product of the scales up the tree (rotation between levels is not taken into account).
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				return parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);
			}
		}

		public Vector3 right
		{
			get
			{
				return rotation * Vector3.right;
			}
			set
			{
				rotation = Quaternion.FromToRotation(Vector3.right, value);
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform is null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform is null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 unrotated = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(SafeDivide(unrotated.x, localScl.x), SafeDivide(unrotated.y, localScl.y), SafeDivide(unrotated.z, localScl.z));
		}

		private static float SafeDivide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		#endregion

		#region moving

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
			{
				localRotation = localRot * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		/// <summary>
		/// Turns the transform so its +z axis points at the world position.
		/// </summary>
		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude < 1e-12f)
			{
				return;
			}
			rotation = Quaternion.LookRotation(direction, worldUp);
		}

		#endregion

		#region hierarchy

		/// <summary>
		/// Setting the parent keeps the world position, rotation and (roughly) scale.
		/// </summary>
		public Transform parent
		{
			get
			{
				return parentTransform;
			}
			set
			{
				SetParent(value, true);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, parentTransform))
			{
				return;
			}
			for (Transform t = newParent; !(t is null); t = t.parentTransform)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make " + name + " a child of itself or of one of its children.");
					return;
				}
			}

			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;

			if (!(parentTransform is null))
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (!(newParent is null))
			{
				newParent.children.Add(this);
			}

			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				if (newParent is null)
				{
					localScl = worldScale;
				}
				else
				{
					Vector3 p = newParent.lossyScale;
					localScl = new Vector3(SafeDivide(worldScale.x, p.x), SafeDivide(worldScale.y, p.y), SafeDivide(worldScale.z, p.z));
				}
			}

			if (!(gameObject is null))
			{
				Engine.RefreshActivation(gameObject);
			}
		}

		/// <summary>
		/// Detaches without touching poses or activation; used when the object is destroyed.
		/// </summary>
		internal void Unlink()
		{
			if (!(parentTransform is null))
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!(t.parentTransform is null))
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		/// <summary>
		/// A direct child by name, or a path "a/b" walked through children; inactive children count.
		/// </summary>
		public Transform Find(string name)
		{
			if (name is null)
			{
				return null;
			}
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next is null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Enumerates the direct children (a snapshot, so the loop may reparent them).
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Unity's enumerator instead reads the children by index as it goes, so reparenting
			// inside the loop can skip children there.
			return children.ToArray().GetEnumerator();
		}

		#endregion
	}
}
