/*
 * In-app purchases. The product list (inspector) is the store's catalogue: each product's id,
 * price text and what it grants. getPrice gives the store's price text of a product, or null for
 * one it does not sell. BuyProductID buys through the store; a paid purchase grants the product's
 * gems, remove_ads, gear (shown in the menu's reward popup, or the battle's sale popup) and calls
 * its MenuControl handler (a VIP tier, a random wing, ...). An unpaid purchase grants nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IapControl : MonoBehaviour
{
    [Serializable]
    public class GearGift
    {
        public int type;
        public int index;
    }

    [Serializable]
    public class Product
    {
        public string id;
        public string price;
        public float gem;
        public int removeAds;
        public GearGift[] gear;
        public string menuCall;
    }

    public static IapControl Instance;
    public Product[] products;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        List<KeyValuePair<string, string>> catalogue = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < products.Length; i++)
        {
            catalogue.Add(new KeyValuePair<string, string>(products[i].id, products[i].price));
        }
        Billing.Store.Initialize(catalogue);
    }

    public string getPrice(string productId)
    {
        return Billing.Store.PriceOf(productId);
    }

    public void BuyProductID(string productId)
    {
        Billing.Store.Purchase(productId, OnPurchase);
    }

    void OnPurchase(string productId, bool paid)
    {
        if (!paid)
        {
            AndroidAgent.log("unity::iap::" + productId + "::not paid, nothing granted");
            return;
        }
        Product p = Array.Find(products, x => x.id == productId);
        List<int> items = new List<int>();
        List<float> counts = new List<float>();
        if (p.gem > 0)
        {
            PlayerPrefs.SetFloat("gem", PlayerPrefs.GetFloat("gem") + p.gem);
            items.Add(1);
            counts.Add(p.gem);
        }
        if (p.removeAds == 1)
        {
            PlayerPrefs.SetInt("remove_ads", 1);
        }
        GearBase[] gears = new GearBase[p.gear.Length];
        for (int i = 0; i < gears.Length; i++)
        {
            gears[i] = CreateGearControl.Instance.CreateGear(p.gear[i].index, p.gear[i].type);
            AddGearControl.AddGear(gears[i]);
            counts.Add(1);
        }
        if (MenuControl.Instance != null)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem");
            if (counts.Count > 0)
            {
                MenuControl.Instance.ShowAll(items.ToArray(), gears, counts.ToArray());
            }
            if (p.menuCall != string.Empty)
            {
                MenuControl.Instance.SendMessage(p.menuCall);
            }
        }
        else if (gears.Length > 0)
        {
            SaleInventoryIngame.Instance.showInventory(gears[0], 1);
        }
    }
}
