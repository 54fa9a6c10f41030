using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gun selection panel. It previews one skin at a time and keeps the equipped skin of each gun. The
/// price and the Buy button show only for a locked skin.
/// </summary>
public class GunSelection : MonoBehaviour
{
    public Image gunImage;
    public Text priceText;
    public Button buyButton;

    public GunName shownGun;
    public Texture shownTexture;
    public Dictionary<GunName, SkinItem> equipped = new Dictionary<GunName, SkinItem>();

    private Action purchase;

    private void Awake()
    {
        this.buyButton.onClick.AddListener(delegate () { this.purchase(); });
    }

    public void SelectGun(GunName name, Sprite image, Texture texture, bool locked, string price, Action purchase)
    {
        this.gunImage.sprite = image;
        this.shownGun = name;
        this.shownTexture = texture;
        this.priceText.text = price;
        this.priceText.gameObject.SetActive(locked);
        this.buyButton.gameObject.SetActive(locked);
        this.purchase = purchase;
    }

    public void SetGun(GunName name, SkinItem skin)
    {
        this.equipped[name] = skin;
    }
}
