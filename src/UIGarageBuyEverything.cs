/// <summary>
/// The garage panel that offers every product at once: buy asks the store for it, close leaves.
/// </summary>
public class UIGarageBuyEverything : Menu
{
	public SpriteText inappPrice;
	public SpriteText description;
	public UIButton buy;
	public UIButton close;
	
	public override void Awake()
	{
		base.Awake();
		buy.SetInputDelegate(Buy);
		close.SetInputDelegate(Close);
	}
	
	private void Buy(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_EVERYTHING, Purchased);
		}
	}
	
	private void Purchased(Store.StoreResultEnum result, string message, GenericStoreTransaction transaction)
	{
		Visibility = false;
		if (result == Store.StoreResultEnum.Failed)
		{
			Generator.UI.Confirm(null, "Failed Transaction", message, "OK");
		}
	}
	
	private void Close(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			Visibility = false;
		}
	}
}
