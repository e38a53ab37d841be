// Stand-in for the billing services (IapManager, IapController): the store lists its products'
// prices, but every purchase is refused as unpaid. Only a test's own call (MarkPurchased) can make
// a product count as bought, and then buying it succeeds.
using System;
using System.Collections.Generic;
using com.kleberswf.lib.core;
using UnityEngine;

public class IapManager
{
    public static readonly IapManager instance = new IapManager();

    public const string StarterPackProductId = "com.fentaza.footballsim.diamondsstarterpacknew";

    /// <summary>The store's listing: each product's localized price.</summary>
    private readonly Dictionary<string, string> prices = new Dictionary<string, string>
    {
        { StarterPackProductId, "$4.99" },
        { "com.fentaza.footballsim.footbucks_small", "$0.99" },
    };

    private readonly HashSet<string> purchased = new HashSet<string>();

    public void GetPrice(string productId, Action<string> onPrice)
    {
        if (prices.TryGetValue(productId, out string price)) onPrice(price);
        else Debug.Log("IAP: no product " + productId);
    }

    /// <summary>Refused: the purchase is not paid (unless a test marked it bought).</summary>
    public void BuyIap(string productId, Action onSuccess, Action onFailed, Action onCancelled)
    {
        if (purchased.Contains(productId)) { onSuccess?.Invoke(); return; }
        Debug.Log("IAP: purchase of " + productId + " refused (unpaid)");
        onFailed?.Invoke();
    }

    public bool IsPurchased(string productId) { return purchased.Contains(productId); }

    /// <summary>For a test: the product counts as bought.</summary>
    public void MarkPurchased(string productId) { purchased.Add(productId); }
}

public class IapController : Singleton<IapController>
{
    public static bool IsStarterPackPurchased() { return IapManager.instance.IsPurchased(IapManager.StarterPackProductId); }

    /// <summary>Refused as unpaid, like every purchase.</summary>
    public void BuyIap(object iap)
    {
        Debug.Log("IAP: purchase of " + iap + " refused (unpaid)");
    }
}
