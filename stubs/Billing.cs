// Stand-in for the Android in-app billing plug-in: the store answers unpaid, so no purchase is ever
// reported to the listener.
using UnityEngine;

namespace GSSAndroidInApp
{
	public interface IinAppPurchaseEvents
	{
		void PurchaseSuccessful(string id);
	}

	public static class AndroidInAppPurchases
	{
		public static void PurchaseItem(string id, IinAppPurchaseEvents listener)
		{
			Debug.Log("Store: " + id + " was not purchased (unpaid)");
		}
	}
}
