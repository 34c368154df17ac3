/*
 * Purchase state comes from the platform Inventory through IsPurchased, which looks up the item's
 * product key in the injected config and then walks the bundles from GetSlot; each successful
 * purchase is passed on as the injected update signal.
 */
using System.Collections.Generic;
using Game;
using TabTale;

namespace ZenmeNia
{
    /// <summary>
    /// Answers whether a store item is bought, from the platform inventory; a bought bundle covers
    /// the items GetSlot lists for it.
    /// </summary>
    public class TallenorStoreControl
    {
        public static TallenorStoreControl Instance
        {
            get { return TallenorRoot.GetInstance<TallenorStoreControl>(); }
        }

        public Inventory m_Inventory = new Inventory();

        [Inject]
        public ITallenorStoreConfigData storeConfigData { get; set; }

        [Inject]
        public TallenorStoreUpdateStateSignal storeUpdateStateSignal { get; set; }

        public TallenorStoreControl()
        {
            Inventory.purchaseSucceededEvent += OnPurchaseSucceeded;
        }

        void OnPurchaseSucceeded(string pProductId)
        {
            storeUpdateStateSignal.Dispatch();
        }

        public bool IsPurchased(TallenorStoreID pID)
        {
            if (m_Inventory.HasPurchase(storeConfigData.GetStoreKey(pID)))
            {
                return true;
            }

            foreach (KeyValuePair<TallenorStoreID, List<TallenorStoreID>> _slot in storeConfigData.GetSlot())
            {
                // The recursion follows nested bundles: if GetSlot maps A to [B] and B to [C],
                // IsPurchased(C) checks C's own key, then asks about B, which asks about A, so
                // buying A alone makes C count as bought.
                if (_slot.Value.Contains(pID) && IsPurchased(_slot.Key))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
