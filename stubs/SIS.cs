// Stand-in for Simple IAP System (SIS; IAPListener in src/SIS is the game's own): DBManager keeps
// funds and purchases saved through ES2; IAPManager is the billing service and answers every
// purchase unpaid; ShopManager is the shop screen's selection of purchased items and message box.
using System;
using UnityEngine;

namespace SIS
{
    public static class DBManager
    {
        static string FundsKey(string currency) => "SIS_funds_" + currency;

        public static int GetFunds(string currency) => ES2.Exists(FundsKey(currency)) ? ES2.Load<int>(FundsKey(currency)) : 0;
        public static void SetFunds(string currency, int value) => ES2.Save(value, FundsKey(currency));
        public static void IncreaseFunds(string currency, int value) => SetFunds(currency, GetFunds(currency) + value);
        static string PurchaseKey(string id) => "SIS_purchase_" + id;
        public static void SetPurchase(string id, int value) => ES2.Save(value, PurchaseKey(id));
        internal static bool IsPurchased(string id) => ES2.Exists(PurchaseKey(id)) && ES2.Load<int>(PurchaseKey(id)) > 0;
    }

    public static class IAPManager
    {
        public static event Action<string> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static bool isDebug;

        /// <summary>The billing service's answer: nothing is paid here.</summary>
        public static void PurchaseProduct(string productId) =>
            purchaseFailedEvent?.Invoke("Purchase of " + productId + " was not paid.");

        /// <summary>For a test's own call only (internal, seen by the tests alone): the store records
        /// the product as paid and reports it.</summary>
        internal static void CompletePaidPurchaseForTest(string productId)
        {
            DBManager.SetPurchase(productId, 1);
            purchaseSucceededEvent?.Invoke(productId);
        }
    }

    public class ShopManager : MonoBehaviour
    {
        public static event Action<string> itemSelectedEvent;
        public static event Action<string> itemDeselectedEvent;
        static ShopManager instance;

        void Awake() => instance = this;

        public static ShopManager GetInstance() => instance;
        public static void ShowMessage(string text) => Debug.Log("Shop: " + text);

        public void SelectItem(string id)
        {
            if (DBManager.IsPurchased(id)) itemSelectedEvent?.Invoke(id);
        }
        public void DeselectItem(string id) => itemDeselectedEvent?.Invoke(id);
    }
}
