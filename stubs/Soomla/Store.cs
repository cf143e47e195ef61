// Stand-in for the Soomla store (billing service). It is always unpaid: no balance, and BuyItem
// buys nothing. Only a test may raise StoreEvents.OnItemPurchased itself, as a paid purchase.
using System;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets { }

    public class PurchasableVirtualItem
    {
        public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
        public string ItemId { get; }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets assets)
        {
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }

        internal static void Reset()
        {
            Initialized = false;
            StoreEvents.OnSoomlaStoreInitialized = null;
            StoreEvents.OnItemPurchased = null;
        }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) => 0;
        public static void BuyItem(string itemId) => Debug.Log("BuyItem " + itemId + ": not paid");
    }
}
