// A plain stand-in for the Unibill billing library. Its catalogue is the game's coinpacks.txt. It answers unpaid:
// every purchase fails, and only a test's own call (Purchased) makes one go through.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace Unibill.Impl {
	public static class Util {
		public static string ReadAllText(string path) {
			return File.ReadAllText(path);
		}
	}
}

namespace Uniject {
}

public enum UnibillState {
	SUCCESS
}

public class PurchasableItem {
	public string Id;
	public string name;
}

public class PurchaseEvent {
	public PurchasableItem PurchasedItem;
	public string Receipt;
}

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
	public static event Action<PurchasableItem, string> onDownloadFailedEvent;
	public static event Action<PurchasableItem, string> onDownloadCompletedEventString;

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	// Each line of the catalogue: the item's id, a tab, its name.
	public static void Initialise() {
		AllPurchasableItems = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "coinpacks.txt"))
			.Select(l => l.Split('\t')).Select(f => new PurchasableItem { Id = f[0], name = f[1] }).ToArray();
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string id, string developerPayload) {
		onPurchaseFailed?.Invoke(AllPurchasableItems.First(i => i.Id == id));
	}

	public static int GetPurchaseCount(PurchasableItem item) {
		return purchases.Count(i => i == item);
	}

	static List<PurchasableItem> purchases = new List<PurchasableItem>();

	// A new game session: the last one's listeners and purchases dropped.
	internal static void Reset() {
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseCancelled = null;
		onPurchaseFailed = null;
		onPurchaseCompleteEvent = null;
		onDownloadProgressedEvent = null;
		onDownloadFailedEvent = null;
		onDownloadCompletedEventString = null;
		purchases.Clear();
	}

	// For tests alone: a purchase that the store accepted.
	internal static void Purchased(PurchasableItem item) {
		purchases.Add(item);
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = "test" });
	}
}
