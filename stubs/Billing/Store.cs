// Stand-in for the app store's billing service. Nothing can be bought here: every purchase is
// answered as cancelled, unless a test itself has called SetPaid(true); a new boot forgets it.
using System;
using StandIn;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        static bool paid;

        static Store()
        {
            Engine.Booted += () => paid = false;
        }

        /// <summary>
        /// For a test alone: the store's answer to the purchases that follow.
        /// </summary>
        public static void SetPaid(bool value)
        {
            paid = value;
        }

        /// <summary>
        /// Asks the store for the product; the answer says whether it was paid.
        /// </summary>
        public static void Purchase(string product, Action<bool> answer)
        {
            Debug.Log("purchase " + product + (paid ? ": paid" : ": cancelled"));
            answer(paid);
        }
    }
}
