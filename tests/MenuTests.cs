/*
 * Tests each menu job on a fresh scene: xUnit makes a new instance per test, whose constructor
 * wipes saved prefs and rebuilds the scene. Buttons are pressed by invoking onClick, and time
 * moves only through PlayerLoop.Advance, so delayed effects are checked just before and at their
 * due time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scene; one class, as the engine stand-in is static.
/// </summary>
public class MenuTests
{
    private MenuScene scene;

    public MenuTests()
    {
        // Must come before building the scene, as the scene reads saved skins when it loads and
        // the prefs dictionary is static and outlives each test.
        PlayerPrefs.DeleteAll();
        scene = new MenuScene();
    }

    /// <summary>
    /// Takes any component, so a SkinItem can be clicked through the Button on its own object.
    /// </summary>
    private static void Click(Component button) => button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

    [Fact]
    public void ZoneRaisesForPlayerOnly()
    {
        // Enter adds 1 and exit 10, so one total tells which events fired: the enemy must leave it
        // at 0, and the player must bring it to 11.
        int raised = 0;
        scene.zone.OnEnter.AddListener(() => raised += 1);
        scene.zone.OnExit.AddListener(() => raised += 10);
        foreach (Collider other in new[] { scene.enemy, scene.player })
        {
            scene.zone.gameObject.SendMessage("OnTriggerEnter", other);
            scene.zone.gameObject.SendMessage("OnTriggerExit", other);
            Assert.Equal(other == scene.player ? 11 : 0, raised);
        }
    }

    [Fact]
    public void PricesAtStart()
    {
        Store store = scene.store;
        // Only pack 2's price, "3.49", is in the stub's catalogue.
        Assert.Equal(new[] { "1.99", "3.49", "9.99" }, new[] { store.price_Pack1.text, store.price_Pack2.text, store.price_Pack3.text });
    }

    [Fact]
    public void WatchAdsUnlocksPack()
    {
        MainMenuController menu = scene.menu;
        Click(scene.watchAd[0]);
        Click(menu.yesButton);
        // Pack 1 starts with two videos; one view leaves "1" and grants nothing yet.
        Assert.Equal("1", scene.store.remainingVids1.text);
        Assert.Equal(0, PlayerPrefs.GetInt("pistolAmmo"));
        Click(scene.watchAd[0]);
        Click(menu.yesButton);
        Assert.Equal("Purchased", scene.store.txt_price[0].text);
        Assert.Equal(new[] { 30, 20, 100 }, new[] { PlayerPrefs.GetInt("pistolAmmo"), PlayerPrefs.GetInt("shotgunAmmo"), PlayerPrefs.GetInt("PlayerHealth") });
    }

    [Fact]
    public void WatchAdsWithNoneLeftOrNoVideo()
    {
        MainMenuController menu = scene.menu;
        // Pack 3 has no videos left, so the popup must stay hidden.
        Click(scene.watchAd[2]);
        Assert.False(menu.popUp.activeSelf);
        scene.integration.videoReady = false;
        Click(scene.watchAd[1]);
        Click(menu.yesButton);
        // The apology is expected one second after Yes: hidden at 0.9 seconds, shown at 1.0.
        PlayerLoop.Advance(0.9f);
        Assert.False(menu.oneButtonPopUp.activeSelf);
        PlayerLoop.Advance(0.1f);
        Assert.Equal("Sorry, AD not available right now.", menu.oneButtonPopUpText.text);
        Assert.True(menu.oneButtonPopUp.activeSelf);
    }

    [Fact]
    public void BuyPackOnlyWhenPaid()
    {
        Click(scene.buyAmmo[0]);
        // Unpaid, the stub never calls onSuccess; once paid, pack 1 is expected to add 300 m4
        // ammo.
        Assert.Equal(0, PlayerPrefs.GetInt("m4Ammo"));
        scene.integration.paid.Add("ammo_pack_1");
        Click(scene.buyAmmo[0]);
        Assert.Equal(300, PlayerPrefs.GetInt("m4Ammo"));
    }

    [Fact]
    public void BackShowsGunSelection()
    {
        Click(scene.back);
        CanvasGroup store = scene.store.GetComponent<CanvasGroup>();
        CanvasGroup panel = scene.gunSelection.GetComponent<CanvasGroup>();
        Assert.Equal((0f, false, 1f, true), (store.alpha, store.blocksRaycasts, panel.alpha, panel.blocksRaycasts));
    }

    [Fact]
    public void StartGameOpensLoading()
    {
        Click(scene.startGame);
        Assert.True(scene.levelSelect.loadingScreen.activeSelf);
    }

    [Fact]
    public void ClickUnlockedSkinEquipsAndSaves()
    {
        // Saved before rebuilding, because the scene made by the constructor has already read the
        // prefs.
        PlayerPrefs.SetInt("ak47_1", 1);
        scene = new MenuScene();
        SkinItem skin = scene.skins[2];
        Click(skin);
        Assert.Same(skin.texture, scene.gunSelection.shownTexture);
        Assert.False(scene.gunSelection.buyButton.gameObject.activeSelf);
        Assert.Same(skin, scene.gunSelection.equipped[GunName.ak47]);
        Assert.Equal(1, PlayerPrefs.GetInt("cs_ak47"));
    }

    [Fact]
    public void ClickLockedSkinOnlyPreviews()
    {
        GunSelection panel = scene.gunSelection;
        Click(scene.skins[2]);
        Assert.Equal("0.99", panel.priceText.text);
        Assert.True(panel.buyButton.gameObject.activeSelf);
        // The default ak47 skin stays equipped, and the -1 default shows the key was never
        // written.
        Assert.Same(scene.skins[1], panel.equipped[GunName.ak47]);
        Assert.Equal(0, PlayerPrefs.GetInt("cs_ak47", -1));
    }

    [Fact]
    public void RestoresSavedSkinOnLoad()
    {
        Assert.Same(scene.skins[0], scene.gunSelection.equipped[GunName.m4]);
        // Skin "2" unlocked and chosen in prefs, so the reloaded scene must equip skins[3] and
        // show its image.
        PlayerPrefs.SetInt("ak47_2", 1);
        PlayerPrefs.SetInt("cs_ak47", 2);
        scene = new MenuScene();
        Assert.Same(scene.skins[3].image, scene.gunSelection.gunImage.sprite);
        Assert.Same(scene.skins[3], scene.gunSelection.equipped[GunName.ak47]);
    }

    [Fact]
    public void BuySkinOnlyWhenPaid()
    {
        SkinItem skin = scene.skins[2];
        Click(skin);
        Click(scene.gunSelection.buyButton);
        Assert.True(skin.locked);
        // Only after the sku is marked paid does the second Buy unlock and equip the skin.
        scene.integration.paid.Add("ak47_1");
        Click(scene.gunSelection.buyButton);
        Assert.False(skin.locked);
        Assert.Same(skin, scene.gunSelection.equipped[GunName.ak47]);
    }

    [Fact]
    public void SkinTakesStorePriceAfterFiveSeconds()
    {
        // The clock is at zero after construction, so at 4.9 seconds the price is unchanged; at
        // 5.0 skin "2" takes the catalogue's "0.49" and skin "1" keeps its own "0.99".
        PlayerLoop.Advance(4.9f);
        Assert.Equal("1.99", scene.skins[3].price);
        PlayerLoop.Advance(0.1f);
        Assert.Equal(("0.99", "0.49"), (scene.skins[2].price, scene.skins[3].price));
    }
}
