/*
 * Drives one gun-skin button. Awake reads ownership from PlayerPrefs, wires the button to
 * CheckPurchase, and reselects the skin if its sku was saved as the current choice. CheckPurchase
 * hands the skin to GunSelection and passes purchaseSkin as the buy action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    [Space(10f)]
    [Header("Gun Type")]
    public GunName Name;

    [Space(10f)]
    [Header("Skin Properties")]
    public Sprite image;
    public Texture texture;
    public string price;
    public string sku;
    public bool locked;
    private GunSelection gunSelection;

    private void Awake()
    {
        this.gunSelection = FindObjectOfType<GunSelection>();
        base.GetComponent<Button>().onClick.AddListener(this.CheckPurchase);
        if (this.sku != "0")
        {
            // A sku of "0" skips this lookup, so locked keeps its inspector value; otherwise a
            // missing or zero flag under gunname_sku means locked.
            this.locked = PlayerPrefs.GetInt(this.Name.ToString().ToLower() + "_" + this.sku, 0) == 0;
        }
        // sku must hold integer text here, since Convert.ToInt32 throws on anything else.
        if (PlayerPrefs.GetInt("cs_" + this.Name.ToString()) == Convert.ToInt32(this.sku))
        {
            this.CheckPurchase();
        }
        base.Invoke("getLocalizePrize", 5f);
    }

    private void getLocalizePrize()
    {
        // Runs five seconds after Awake; a store price replaces the inspector price only when it
        // is not "0".
        if (IntegrationManager.Instance && this.sku != "0" && IntegrationManager.Instance.GetLocalizedPrice(this.Name.ToString().ToLower() + "_" + this.sku) != "0")
        {
            this.price = IntegrationManager.Instance.GetLocalizedPrice(this.Name.ToString().ToLower() + "_" + this.sku);
        }
    }

    public void CheckPurchase()
    {
        if (this.locked)
        {
            this.gunSelection.SelectGun(this.Name, this.image, this.texture, this.locked, this.price.ToString(), this.purchaseSkin);
        }
        else
        {
            // Only unlocked skins are saved as the current choice and passed to SetGun; locked
            // ones are just previewed.
            PlayerPrefs.SetInt("cs_" + this.Name.ToString().ToLower(), Convert.ToInt32(this.sku));
            this.gunSelection.SetGun(this.Name, this);
            this.gunSelection.SelectGun(this.Name, this.image, this.texture, this.locked, this.price.ToString(), this.purchaseSkin);
        }
    }

    public void purchaseSkin()
    {
        // The success callback records ownership, recomputes locked and re-runs CheckPurchase so
        // the selection refreshes.
        IntegrationManager.Instance.PurchaseProduct(this.Name.ToString().ToLower() + "_" + this.sku, delegate ()
        {
            PlayerPrefs.SetInt(this.Name.ToString() + "_" + this.sku, 1);
            this.locked = PlayerPrefs.GetInt(this.Name.ToString().ToLower() + "_" + this.sku, 0) == 0;
            this.CheckPurchase();
        });
    }
}
