/*
 * Moves every UIListItemContainer found under this object into the scroll list when the object
 * wakes.
 */
using UnityEngine;

public class UICredits : MonoBehaviour 
{
	[SerializeField]
	UIScrollList list;

	void Awake()
	{
		UIListItemContainer[] creditsItems = GetComponentsInChildren<UIListItemContainer>();
		foreach (UIListItemContainer item in creditsItems)
		{
			list.AddItem(item);
		}
	}
}
