// Stand-in for the store's billing. It always answers unpaid: no purchase completes, nothing is granted,
// and one line says so.
using UnityEngine;

namespace Soomla.Store {

	public class VirtualGood {
		public readonly string ItemId;

		public VirtualGood (string itemId) { ItemId = itemId; }
	}

	public static class StoreInventory {
		public static void BuyItem (string itemId) { Engine.Log("billing: " + itemId + " not bought (unpaid)"); }
	}
}

namespace Soomla {

	// The goods of the guns that can be unlocked: gun 1, then gun 2.
	public static class SoomlaTest {
		public static readonly Store.VirtualGood[] goods = { new Store.VirtualGood("gun_1"), new Store.VirtualGood("gun_2") };
	}
}
