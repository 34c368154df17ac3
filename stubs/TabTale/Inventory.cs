// Stand-in for the publisher SDK's billing inventory (TabTale store): the products the platform store says were bought. It answers unpaid; only a test's own RecordPurchase call adds a product.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale
{
    public class Inventory
    {
        const string Key = "TabTale.Inventory";

        public static event Action<string> purchaseSucceededEvent;

        static Inventory()
        {
            Player.OnReset += () => purchaseSucceededEvent = null;
        }

        public static void RecordPurchase(string productId)
        {
            List<string> owned = Owned();
            owned.Add(productId);
            PlayerPrefs.SetString(Key, string.Join("\n", owned.ToArray()));
            PlayerPrefs.Save();
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
        }

        public bool HasPurchase(string productId)
        {
            return Owned().Contains(productId);
        }

        public int ItemsCount()
        {
            return Owned().Count;
        }

        static List<string> Owned()
        {
            string saved = PlayerPrefs.GetString(Key, string.Empty);
            return saved.Length == 0 ? new List<string>() : new List<string>(saved.Split('\n'));
        }
    }
}
