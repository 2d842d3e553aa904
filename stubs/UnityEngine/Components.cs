// Stand-in for Unity's rendering and physics components (Renderer, MeshRenderer, MeshFilter,
// Collider and kinds, Rigidbody, Light): they only store their values; not the engine.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material currentMaterial;

		public bool enabled = true;
		public bool castShadows;
		public bool receiveShadows;

		/// <summary>
		/// Never null: a renderer without a material gets a fresh one on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if (currentMaterial is null)
				{
					currentMaterial = new Material();
				}
				return currentMaterial;
			}
			set
			{
				currentMaterial = value;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				return material;
			}
			set
			{
				currentMaterial = value;
			}
		}

		public Material[] materials
		{
			get
			{
				return new Material[] { material };
			}
			set
			{
				currentMaterial = value != null && value.Length > 0 ? value[0] : null;
			}
		}

		public Material[] sharedMaterials
		{
			get
			{
				return materials;
			}
			set
			{
				materials = value;
			}
		}

		public bool isVisible
		{
			get
			{
				return enabled && gameObject.activeInHierarchy;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		public Mesh sharedMesh
		{
			get
			{
				return mesh;
			}
			set
			{
				mesh = value;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;

		public void Sleep()
		{
		}

		public void WakeUp()
		{
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
	}
}
