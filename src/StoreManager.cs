using UnityEngine;

/// <summary>
/// Create spawns one persistent StoreManager. Its Start marks purchases unavailable, subscribes to
/// Unibiller purchase completion and initialises Unibiller. Buying the first product id grants
/// premium. Only LoadedProducts and BillingSupported change state; the other handlers have empty
/// bodies.
/// </summary>
public class StoreManager : MonoBehaviour {
	private static bool initialized = false;

	private static string[] ids = {
        "com.zensazo_entertainment.realracer.disableads"
	};

	private static bool productsLoaded = false;
	private static bool canMakePurchases = true;

	public static void Create () {
		// The static flag keeps repeated Create calls from spawning more instances.
		if (!initialized) {
			CreationHelper.SpawnScriptInstance<StoreManager>(PersistentAnchor.Get());
            initialized = true;
		}
	}

	void Start () {
		// Only BillingSupported sets this back to true.
		canMakePurchases = false;
		ListenForEvents ();
		 InitIAP ();
	 }

	public static void InitIAP () {
		Unibiller.Initialise();
	}

	private static void GetIAP (int itemNum) {
		// itemNum indexes ids, so 0 is the only valid value; any other throws
		// IndexOutOfRangeException.
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(ids[itemNum]), string.Empty);
	}

	public static void GetItem (int itemNum) {
		GetIAP(itemNum);
	}

	public static bool CanRestore () {
		return true;
	}

	public static void Restore () {
		Unibiller.restoreTransactions();
	}

	private void TransactionSuccessful (string id) {
		if (id == ids[0]) {
			// Skips PremiumBought when premium is already set, for example on a repeated
			// completion event for the same product.
			if (!PlayerData.premiumVersion) {
				PlayerData.PremiumBought();
			}
		}
	}

	private void LoadingProducts () {
	}

	private void LoadedProducts () {
		productsLoaded = true;
	}

	private void UserCantMakePayments () {
	}

	private void TransactionCancelled (string id) {
	}

	private void RequestedItemNotFound (string id) {
	}

	private void ListenForEvents () {
		// Compares only the completed item's Id against the known product.
		Unibiller.onPurchaseComplete += item => TransactionSuccessful(item.Id);
	}

	private void BillingSupported () {
		canMakePurchases = true;
	}

	private void QueryInventoryFailed (string reason) {
	}

	private void PurchaseFailed (string reason) {
	}
}
