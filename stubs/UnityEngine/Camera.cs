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

		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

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

		public Rect pixelRect
		{
			get
			{
				return new Rect(0f, 0f, Screen.width, Screen.height);
			}
		}

		public float aspect
		{
			get
			{
				return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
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

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Object o in Engine.FindLive(typeof(Camera)))
				{
					if (((Camera)o).enabled)
					{
						cameras.Add((Camera)o);
					}
				}
				return cameras.ToArray();
			}
		}

		public static int allCamerasCount
		{
			get
			{
				return allCameras.Length;
			}
		}

		[Obsolete("DoClear is not supported")]
		public void DoClear()
		{
		}

		public void Render()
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

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = pixelHeight / 2f;
			float extent = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfViewDegrees * Math.PI / 360.0);
			if (extent == 0f)
			{
				return new Vector3(pixelWidth / 2f, halfHeight, local.z);
			}
			return new Vector3(local.x / extent * halfHeight + pixelWidth / 2f, local.y / extent * halfHeight + halfHeight, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		}
	}
}
