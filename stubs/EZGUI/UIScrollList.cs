// Replacement for EZGUI's UIScrollList: keeps its items in the order they were added. Nothing
// scrolls; the items stay where they are in the hierarchy.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	private readonly List<IUIListObject> items = new List<IUIListObject>();

	public int Count
	{
		get { return items.Count; }
	}

	public void AddItem(IUIListObject item)
	{
		item.Index = items.Count;
		items.Add(item);
	}

	public IUIListObject GetItem(int index)
	{
		return items[index];
	}
}
