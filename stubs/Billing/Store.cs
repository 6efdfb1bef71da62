// Stand-in for the app store's billing service: no store can be reached here, so every purchase
// answers unpaid. Only a test's own call may make it answer paid.
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        static bool paid;

        public static bool Purchase(string productId)
        {
            Debug.Log("[Store] " + productId + (paid ? " paid" : " not paid"));
            return paid;
        }

        /// <summary>For tests only.</summary>
        public static void AnswerPaidForTests(bool value) => paid = value;
    }
}
