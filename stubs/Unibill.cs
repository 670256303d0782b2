// Stand-in for the Unibill in-app billing plug-in: a store that answers unpaid (purchases fail, restore finds nothing).
using System;
using System.Collections.Generic;

public enum UnibillState { SUCCESS }

public class PurchasableItem {
	public readonly string Id;

	public PurchasableItem(string id) {
		Id = id;
	}
}

public static class Unibiller {
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	public static void Initialise() {
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	// The same object for the same id.
	public static PurchasableItem GetPurchasableItemById(string id) {
		PurchasableItem item;
		if (!items.TryGetValue(id, out item)) items[id] = item = new PurchasableItem(id);
		return item;
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload) {
		if (onPurchaseFailed != null) onPurchaseFailed(new Unibill.PurchaseFailedEvent(item));
	}

	// The restore runs and restores nothing.
	public static void restoreTransactions() {
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}
}

namespace Unibill {
	public class PurchaseFailedEvent {
		public readonly PurchasableItem PurchasedItem;

		public PurchaseFailedEvent(PurchasableItem item) {
			PurchasedItem = item;
		}
	}
}
