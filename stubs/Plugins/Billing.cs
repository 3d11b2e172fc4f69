// Stand-in for the in-app billing SDK (what IapControl calls): a store that holds the product
// catalogue it is given (ids and price texts) and answers every purchase unpaid. Only test code
// (the Game.Tests assembly) may switch it to paid.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Billing
{
    public static class Store
    {
        private static Dictionary<string, string> catalogue = new Dictionary<string, string>();

        /// <summary>Purchases are paid only when a test sets this.</summary>
        internal static bool paid;

        /// <summary>Registers the products (id and price text) the store sells.</summary>
        public static void Initialize(IEnumerable<KeyValuePair<string, string>> products)
        {
            catalogue = new Dictionary<string, string>();
            foreach (var p in products) catalogue[p.Key] = p.Value;
        }

        /// <summary>The price text of a product in the catalogue, else null.</summary>
        public static string PriceOf(string productId)
            => productId != null && catalogue.TryGetValue(productId, out var price) ? price : null;

        /// <summary>Buys a product: onResult gets the id and whether it was paid.</summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            bool ok = paid && PriceOf(productId) != null;
            Debug.Log("[Billing] purchase " + productId + ": " + (ok ? "paid" : PriceOf(productId) == null ? "unknown product" : "unpaid"));
            onResult(productId, ok);
        }
    }
}
