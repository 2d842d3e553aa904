using UnityEngine;

/// <summary>
/// The panel under a locked truck: its price with a buy button, and the offer to unlock all
/// trucks.
/// </summary>
public class UITruckBuyButton : Menu
{
	public enum TruckBuyButtonType
	{
		InApp,
		Buy
	}
	
	public UIButton buyButton;
	public UIButton unlockAllButton;
	public SpriteText price;
	public SpriteText label;
	
	/// <summary>
	/// Shows the price and hands the buttons their actions: Buy pays the cost in cash, InApp buys
	/// the truck in the store.
	/// </summary>
	public void Set(TruckBuyButtonType type, string price, EZInputDelegate buy, EZInputDelegate unlockAll, float cost)
	{
		this.price.Text = price;
		Language.Update(label, type == TruckBuyButtonType.Buy ? "BUY" : "UNLOCK");
		buyButton.SetInputDelegate(buy);
		unlockAllButton.SetInputDelegate(unlockAll);
	}
}
