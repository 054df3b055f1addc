/*
 * Sells in-app items through GSSAndroidInApp. Each buy method passes a product ID, with this
 * object as the event listener. PurchaseSuccessful matches the reported ID against the configured
 * IDs, stores flags in PlayerPrefs and hides the related buttons. Start reads the same flags, so
 * bought items stay hidden on later launches.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCoins : MonoBehaviour, GSSAndroidInApp.IinAppPurchaseEvents {

	public string RemoveAdds_ID;
	public string Both;
	public string UnlockedAllLevelsId = "android.test.purchased";

	public GameObject UnlockAllLevelsPurchase, RemoveAdds, Doboth, RewardedVideoButton;

	void Start () {
		if (PlayerPrefs.GetInt ("AllLevelsUnlocked") == 1) {
			UnlockAllLevelsPurchase.SetActive (false);
			RewardedVideoButton.SetActive(false);
		}


		if (PlayerPrefs.GetInt ("ShowAds") == 1) {
			RemoveAdds.SetActive (false);
		}

		// This check comes last, so DidBoth hides every purchase button whatever the earlier flags
		// say.
		if(PlayerPrefs.GetInt("DidBoth") == 1){
			Doboth.SetActive (false);
			UnlockAllLevelsPurchase.SetActive (false);
			RemoveAdds.SetActive (false);
			RewardedVideoButton.SetActive(false);
		}
	}

	public void PurchaseSuccessful (string id)
	{
		// Only the first matching branch runs, so if two fields hold the same ID, the later branch
		// is never reached.
		if (id == RemoveAdds_ID) {
			PlayerPrefs.SetInt ("ShowAds", 1);
			RemoveAdds.SetActive (false);
		} else if (id == UnlockedAllLevelsId) {
			// This needs a MainMenuController in the scene, or the call fails with a null
			// reference.
			FindObjectOfType<MainMenuController> ().UnlockedAllLevels ();
			PlayerPrefs.SetInt ("AllLevelsUnlocked", 1);
			UnlockAllLevelsPurchase.SetActive (false);
			RewardedVideoButton.SetActive(false);
		}
		else if (id == Both) {
			FindObjectOfType<MainMenuController> ().UnlockedAllLevels ();
			PlayerPrefs.SetInt ("AllLevelsUnlocked", 1);
			PlayerPrefs.SetInt ("ShowAds", 1);
			PlayerPrefs.SetInt ("DidBoth",1);
			RemoveAdds.SetActive (false);
			Doboth.SetActive (false);
			UnlockAllLevelsPurchase.SetActive (false);
			RewardedVideoButton.SetActive(false);
		}
	}

	public void RestorePurchase()
	{
	}


	public void UnlockedAllLevels()
	{
		GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem (UnlockedAllLevelsId, this);
	}

	public void RemoveAdsPermanent()
	{
		GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem (RemoveAdds_ID, this);
	}

	public void BothUnlock()
	{
		GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem (Both, this);
	}

	
	public void BuyCoins10000()
	{
		// This ID equals the default of UnlockedAllLevelsId. While that field is unchanged, a
		// success here takes the unlock-all-levels branch.
		GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem ("android.test.purchased", this);
	}

	public void BuyCoins3000DUMMY()
	{
		Debug.Log ("han");
		Debug.Log ("bhai");
		GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);

	}

	public void RestoreSuccessful(){
		print ("Restore_Succesf");
	}

	public void transactionSuccessfulEvent(string restoreID){
		print ("Transaction_Succesf");
	}


}
