using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every screen. Visibility shows or hides the screen's object; the texts are found by
/// their path from a root object and filled through Language when the screen starts.
/// </summary>
public class Menu : MonoBehaviour
{
	/// <summary>
	/// Every screen that has woken, so IsActive can find one by name.
	/// </summary>
	private static List<Menu> menus = new List<Menu>();
	
	public bool Visibility
	{
		get
		{
			return gameObject.activeSelf;
		}
		
		set
		{
			gameObject.SetActive(value);
		}
	}
	
	/// <summary>
	/// True when a screen with that object name is showing.
	/// </summary>
	public static bool IsActive(string name)
	{
		menus.RemoveAll(m => m == null);
		return menus.Exists(m => m.name == name && m.gameObject.activeInHierarchy);
	}
	
	public virtual void Awake()
	{
		menus.Add(this);
	}
	
	public virtual void Start()
	{
		OnUpdateLanguage();
	}
	
	public virtual void OnDestroy()
	{
		menus.Remove(this);
	}
	
	/// <summary>
	/// Fills the screen's texts in the current language; screens with texts override it.
	/// </summary>
	public virtual void OnUpdateLanguage()
	{
	}
	
	/// <summary>
	/// The text at a path such as "ui_controls/controls/back", whose first name is a root object.
	/// </summary>
	public SpriteText GetText(string path)
	{
		int slash = path.IndexOf('/');
		string rootName = slash < 0 ? path : path.Substring(0, slash);
		Transform root = transform.root.name == rootName ? transform.root : null;
		if (root == null)
		{
			GameObject found = GameObject.Find(rootName);
			root = found == null ? null : found.transform;
		}
		
		if (root != null && slash >= 0)
		{
			root = root.Find(path.Substring(slash + 1));
		}
		
		return root == null ? null : root.GetComponent<SpriteText>();
	}
}
