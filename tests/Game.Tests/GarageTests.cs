/*
 * Checks the garage screens through taps on a fresh profile: EnterGarage buys the first truck,
 * sets cash, optionally marks a store product, then opens the garage. Part reads tier buttons in
 * child order. Asserts compare shown texts and visibility with the profile cash and with
 * Store.editorPurchaseResult, which starts as Failed in every test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The garage's jobs, entered from the main menu with the first truck bought.
/// </summary>
public class GarageTests : GameTest
{
	static void EnterGarage(int cash, int ownedProduct = -1)
	{
		StartGame();
		Tap("buy");
		Tap("yes");
		// Cash is set after the truck purchase, so the exact amounts asserted later are not
		// reduced by it.
		Database.Profile.cash = cash;
		if (ownedProduct >= 0)
		{
			// The product is marked before the garage opens, so its cheat menu already reflects
			// it.
			Database.SetIAPAvailable(ownedProduct);
		}
		Tap("main_garage");
	}

	static TruckPartButton Part(int index)
	{
		// The index follows GetComponentsInChildren order, so index 0 is the first tier button.
		return MenuGarage.Instance.GetComponentsInChildren<TruckPartButton>()[index];
	}

	[Fact]
	public void OpeningShowsFittedPartsAndPower()
	{
		EnterGarage(0);
		Assert.IsType<GameModeGarage>(GameModeMachine.Instance.Mode);
		Assert.True(MenuGarage.Instance.menu.Visibility);
		Assert.Equal("650", MenuGarage.Instance.power.GetComponent<SpriteText>().Text);
		Assert.True(MenuGarage.Instance.fullPowerUpgrade.gameObject.activeSelf);
		Assert.True(MenuGarage.Instance.cheats.gameObject.activeSelf);
	}

	[Fact]
	public void PickingATypeShowsItsTiers()
	{
		EnterGarage(0);
		Tap("engine");
		Assert.True(MenuGarage.Instance.upgradeMenu.Visibility);
		Assert.Equal("EQUIPPED", Part(0).cashText.Text);
		// Tier 1 shows a price, while tier 2 hides it and has no findable control.
		Assert.False(Part(1).cashText.IsHidden());
		Assert.True(Part(2).cashText.IsHidden());
		Assert.Null(UIManager.FindControl("part_2"));
		Assert.NotNull(UIManager.FindControl("part_1"));
	}

	[Fact]
	public void BuyingAPartTakesCashAndFitsIt()
	{
		EnterGarage(100000);
		Tap("engine");
		Tap("part_1");
		Assert.True(MenuGarage.Instance.buyInfo.Visibility);
		Tap("buy_part");
		// Tier 1 engine costs 100000 − 48500 = 51500.
		Assert.Equal(48500, Database.Profile.cash);
		Assert.Equal("EQUIPPED", Part(1).cashText.Text);
		// Buying tier 2 leads to a confirm offering Full Power instead.
		Tap("part_2");
		Tap("buy_part");
		Assert.Equal("Purchase Full Power", GameObject.Find("ui_confirm").transform.Find("yes/label").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void FittingAnOwnedPartIsFree()
	{
		EnterGarage(100000);
		Tap("engine");
		Tap("part_1");
		Tap("buy_part");
		// Refitting tier 0 leaves cash at 48500.
		Tap("part_0");
		Assert.Equal("EQUIPPED", Part(0).cashText.Text);
		Assert.Equal(48500, Database.Profile.cash);
	}

	[Fact]
	public void CheatMenuShowsOwnedAndNotAvailable()
	{
		EnterGarage(0, (int)Store.PRODUCT_ID.UNLOCK_EVERYTHING);
		Tap("cheats");
		Assert.True(MenuGarage.Instance.cheatMenu.Visibility);
		Assert.Equal("N/A", MenuGarage.Instance.cheatMenus[0].price.Text);
		Assert.Equal("OWNED", MenuGarage.Instance.cheatMenus[4].price.Text);
	}

	[Fact]
	public void FullPowerInstallsEveryTopPart()
	{
		EnterGarage(0);
		Tap("full_power");
		Assert.True(MenuGarage.Instance.buyInfo.Visibility);
		// The purchase result is switched to Success before tapping, so the in-app buy completes.
		Store.editorPurchaseResult = Store.StoreResultEnum.Success;
		Tap("inapp_buy");
		Assert.False(MenuGarage.Instance.fullPowerUpgrade.gameObject.activeSelf);
		Assert.Equal(1f, MenuGarage.Instance.horsepowerProgress.Value);
	}

	[Fact]
	public void BackLeavesThePartViewThenTheGarage()
	{
		EnterGarage(0);
		Tap("engine");
		// Back leaves the part view for the garage menu, and Escape then leaves the garage.
		Tap("back");
		Assert.True(MenuGarage.Instance.menu.Visibility);
		Key(KeyCode.Escape);
		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
	}
}
