// Stand-in for the Unibill billing plug-in: a plain stand-in that answers unpaid. Nothing is ever
// bought through it; its events are raised only by the host, and a completed purchase only by a
// test's own call.
using System;
using UnityEngine;

public class PurchasableItem
{
	public bool AvailableToPurchase;
	public string localizedPriceString;
	public string isoCurrencySymbol;
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem;
}

public static class Unibiller
{
	public static Action<PurchasableItem> onPurchaseFailed, onPurchaseCancelled;
	public static Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static Action<bool> onTransactionsRestored;

	public static void Initialise() { Debug.Log("Unibill: initialised, no store here"); }
}
