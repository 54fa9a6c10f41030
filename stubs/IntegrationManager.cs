// Stand-in of the app store's billing and the ad network, under the name the scripts call. It answers
// unpaid: only a test's own call marks a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;

    /// <summary>
    /// Prices by sku, as the store answers them; the host fills it.
    /// </summary>
    public Dictionary<string, string> catalogue = new Dictionary<string, string>();
    public HashSet<string> paid = new HashSet<string>();
    public bool videoReady = true;

    private void Awake() => Instance = this;

    /// <summary>
    /// "0" for a product that the catalogue does not know, as when the store is not reached.
    /// </summary>
    public string GetLocalizedPrice(string sku) => this.catalogue.TryGetValue(sku, out string price) ? price : "0";

    public void PurchaseProduct(string sku, Action onSuccess)
    {
        if (this.paid.Contains(sku))
        {
            onSuccess();
        }
    }

    public bool HasRewardedVideo() => this.videoReady;

    /// <summary>
    /// The video plays at once and completes.
    /// </summary>
    public void ShowRewardedVideo(Action onComplete) => onComplete();
}
