// Stand-in for the app store's billing: every purchase request is answered unpaid, so nothing is granted; only a test's own AnswerPaidForTest call makes the next request for that product answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        private static readonly List<string> paidForTest = new List<string>();

        public static void AnswerPaidForTest(string productId)
        {
            paidForTest.Add(productId);
        }

        public static void RequestPurchase(string productId, Action<string> onPaid)
        {
            if (!paidForTest.Remove(productId))
            {
                Debug.Log("Store: purchase of " + productId + " not paid");
                return;
            }

            onPaid(productId);
        }

        public static string GetPriceText(string productId)
        {
            return null;
        }
    }
}
