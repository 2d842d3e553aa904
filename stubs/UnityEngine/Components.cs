// Stand-in for Unity's rendering and physics components (Renderer, MeshRenderer, Collider,
// BoxCollider, Rigidbody): they only store their values; not the engine.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material currentMaterial;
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
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}
}
