// Stand-in for the Soomla store plug-in (billing): no store is reached, and it answers unpaid:
// BuyItem buys nothing and RestoreTransactions restores nothing. Only a test's own call sets
// paying; then a purchase, and each purchase again on restoring, is raised through
// StoreEvents.OnMarketPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualGood
	{
		internal static List<VirtualGood> all = new List<VirtualGood> ();
		public string ItemId;

		public VirtualGood (string itemId) { ItemId = itemId; all.Add (this); }
	}

	public static class StoreEvents
	{
		public static Action<VirtualGood> OnMarketPurchase = delegate {};
	}

	public static class StoreInventory
	{
		public static void BuyItem (string itemId)
		{
			Engine.Print ("Store: buy " + itemId + (SoomlaStore.paying ? "" : ", unpaid"));
			if (SoomlaStore.paying) {
				VirtualGood good = VirtualGood.all.Find (g => g.ItemId == itemId);
				SoomlaStore.bought.Add (good);
				StoreEvents.OnMarketPurchase (good);
			}
		}
	}

	public static class SoomlaStore
	{
		public static bool paying;
		internal static List<VirtualGood> bought = new List<VirtualGood> ();

		public static void RestoreTransactions ()
		{
			Engine.Print ("Store: restore" + (paying ? "" : ", unpaid"));
			if (paying)
				foreach (VirtualGood good in bought)
					StoreEvents.OnMarketPurchase (good);
		}
	}
}
