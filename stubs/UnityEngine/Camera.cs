// Stand-in for Unity's Camera: stores its settings, reports the screen size and maps screen points
// to the world with a plain projection; nothing is rendered; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		[Obsolete("Use CameraClearFlags.SolidColor")]
		Color = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		private float fieldOfViewDegrees = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float fieldOfView
		{
			get
			{
				return fieldOfViewDegrees;
			}
			set
			{
				fieldOfViewDegrees = value;
			}
		}

		[Obsolete("use Camera.fieldOfView instead.")]
		public float fov
		{
			get
			{
				return fieldOfViewDegrees;
			}
			set
			{
				fieldOfViewDegrees = value;
			}
		}

		public float pixelWidth
		{
			get
			{
				return Screen.width;
			}
		}

		public float pixelHeight
		{
			get
			{
				return Screen.height;
			}
		}

		/// <summary>
		/// The first enabled camera on an active object, in creation order.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindLive(typeof(Camera)))
				{
					if (((Camera)o).enabled)
					{
						return (Camera)o;
					}
				}
				return null;
			}
		}

		[Obsolete("use Camera.main instead.")]
		public static Camera mainCamera
		{
			get
			{
				return main;
			}
		}

		[Obsolete("DoClear is not supported")]
		public void DoClear()
		{
		}

		/// <summary>
		/// A screen point (pixels, z = distance in front of the camera) in world space.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = pixelHeight / 2f;
			float nx = (position.x - pixelWidth / 2f) / halfHeight;
			float ny = (position.y - halfHeight) / halfHeight;
			float extent = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfViewDegrees * Math.PI / 360.0);
			Vector3 local = new Vector3(nx * extent, ny * extent, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
