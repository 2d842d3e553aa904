using UnityEngine;

/// <summary>
/// The truck's chassis. It turns see-through so the parts inside it can be seen.
/// </summary>
public class TruckChassis : MonoBehaviour
{
	private float alpha = 1f;
	private float targetAlpha = 1f;
	private float alphaSpeed;
	
	public void ChangeLayer(int layer)
	{
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.layer = layer;
		}
	}
	
	public void ChangeToTransparent()
	{
		SetShader("Transparent/Diffuse");
	}
	
	public void ChangeToOpaque()
	{
		SetShader("Diffuse");
	}
	
	/// <summary>
	/// Fades the chassis to alpha over seconds.
	/// </summary>
	public void AnimateAlpha(float alpha, float seconds)
	{
		targetAlpha = alpha;
		alphaSpeed = seconds > 0f ? Mathf.Abs(alpha - this.alpha) / seconds : float.MaxValue;
	}
	
	private void Update()
	{
		if (alpha != targetAlpha)
		{
			alpha = Mathf.MoveTowards(alpha, targetAlpha, alphaSpeed * Time.deltaTime);
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			{
				Color c = r.material.color;
				c.a = alpha;
				r.material.color = c;
			}
		}
	}
	
	private void SetShader(string shader)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.material.shader = Shader.Find(shader);
		}
	}
}
