/*
 * Checks the main-menu shop's purchase flow. With AllLevelsUnlocked already set, the level
 * purchase and rewarded video are hidden, while the remove-ads and do-both offers stay. From a
 * fresh start, pressing the buy buttons grants nothing. Each PurchaseSuccessful call with a
 * product id then sets that product's pref and hides its offer.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void StoreGrantsNothingUnpaidAndEachPurchaseUnlocksItsPart()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
		PurchaseCoins shop = Scenes.MainMenu();
		Engine.Frame(0.02f);
		Assert.False(shop.UnlockAllLevelsPurchase.activeSelf || shop.RewardedVideoButton.activeSelf);
		Assert.True(shop.RemoveAdds.activeSelf && shop.Doboth.activeSelf);

		PlayerPrefs.DeleteAll();
		shop = Scenes.MainMenu();
		Engine.Frame(0.02f);
		// These calls only start a purchase, so ShowAds keeps the GetInt default of 0 until a
		// success is reported.
		shop.RemoveAdsPermanent();
		shop.BothUnlock();
		Assert.True(shop.RemoveAdds.activeSelf && shop.Doboth.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds"));

		shop.PurchaseSuccessful(shop.RemoveAdds_ID);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
		Assert.True(!shop.RemoveAdds.activeSelf && shop.UnlockAllLevelsPurchase.activeSelf);
		shop.PurchaseSuccessful(shop.UnlockedAllLevelsId);
		Assert.Equal(1, PlayerPrefs.GetInt("AllLevelsUnlocked"));
		Assert.False(shop.UnlockAllLevelsPurchase.activeSelf || shop.RewardedVideoButton.activeSelf);
		// Unlocking all levels also hides every lock the MainMenuController holds.
		Assert.All(Object.FindObjectOfType<MainMenuController>().levelLocks, levelLock => Assert.False(levelLock.activeSelf));
		shop.PurchaseSuccessful(shop.Both);
		Assert.Equal(1, PlayerPrefs.GetInt("DidBoth"));
		Assert.False(shop.Doboth.activeSelf);
	}
}
