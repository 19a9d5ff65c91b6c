// Stand-in for Unibill's Unibiller, plain and unpaid: the product list comes from billing.json
// beside the game's code; every purchase attempt is answered as failed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Unibill;

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled, onPurchaseFailed, onPurchaseComplete, onPurchaseRefunded;

	public static bool Initialised { get; private set; }
	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];
	static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

	static Unibiller()
	{
		UnityEngine.Host.Resetting += () => {
			onBillerReady = null;
			onTransactionsRestored = null;
			onPurchaseRefunded = onPurchaseCancelled = onPurchaseComplete = onPurchaseFailed = null;
			Initialised = false;
			AllPurchasableItems = new PurchasableItem[0];
			purchases.Clear();
		};
	}

	/// <summary>
	/// The path argument is ignored; a missing or malformed billing.json leaves Initialised false.
	/// </summary>
	public static void Initialise(string path = null)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "billing.json"))))
				AllPurchasableItems = doc.RootElement.EnumerateArray().Select(e => new PurchasableItem {
					Id = e.GetProperty("id").GetString(), name = e.GetProperty("name").GetString() }).ToArray();
			Initialised = true;
		}
		catch (Exception) { }
		// Raised synchronously within this call, so only handlers subscribed beforehand hear it;
		// real Unibill reports readiness once the store answers.
		onBillerReady?.Invoke(Initialised ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR);
	}

	public static PurchasableItem GetPurchasableItemById(string id) { return AllPurchasableItems.FirstOrDefault(i => i.Id == id); }

	public static int GetPurchaseCount(string id)
	{
		int n;
		return id != null && purchases.TryGetValue(id, out n) ? n : 0;
	}

	public static void initiatePurchase(string id, string developerPayload) { onPurchaseFailed?.Invoke(GetPurchasableItemById(id)); }
	public static void restoreTransactions() { onTransactionsRestored?.Invoke(true); }
	public static void clearTransactions() { purchases.Clear(); }

	// Test-facing only: a test's own call records a purchase. Nothing in the stand-ins calls it.
	public static void RecordPurchase(string id) { purchases[id] = GetPurchaseCount(id) + 1; }
}
