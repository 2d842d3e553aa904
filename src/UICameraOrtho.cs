using UnityEngine;

/// <summary>
/// The orthographic camera the 2D screens are drawn with.
/// </summary>
public class UICameraOrtho : MonoBehaviour
{
	private static UICameraOrtho instance;
	
	public static UICameraOrtho Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (UICameraOrtho)FindObjectOfType(typeof(UICameraOrtho));
			}
			return instance;
		}
	}
}
