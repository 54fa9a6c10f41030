/*
 * Builds each component of the menu as a loaded scene would: it is added to an inactive object,
 * its fields are filled, and activation then runs its Awake. A final zero-second advance runs
 * every queued Start once all objects exist. The store's Inspector-wired buttons are made here as
 * plain buttons whose onClick calls the store. Helpers differ only in whether the object starts
 * active.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The menu scene, built in code as the engine would load it: each object's Inspector fields are set
/// while it is inactive, then it is activated, and the first frame runs Start.
/// </summary>
public class MenuScene
{
    public IntegrationManager integration;
    public MainMenuController menu;
    public GunSelection gunSelection;
    public Store store;
    public LevelSelectManager levelSelect;
    public SkinItem[] skins;
    public ZoneChanger zone;
    public Collider player;
    public Collider enemy;

    /// <summary>
    /// The store's buttons, wired as their Inspector events are.
    /// </summary>
    public Button[] watchAd = new Button[3];
    public Button[] buyAmmo = new Button[3];
    public Button back;
    public Button startGame;

    public MenuScene()
    {
        // Clearing first drops any earlier scene's objects, queued Starts and pending calls, and
        // resets the clock to zero, which lets a second MenuScene be built in one run; PlayerPrefs
        // are not touched.
        PlayerLoop.Clear();
        // Loaded first, so its Awake has set Instance before any later component wakes. Only these
        // two skus are priced; the stub answers "0" for every other one.
        this.integration = Load<IntegrationManager>(i =>
        {
            i.catalogue["ammo_pack_2"] = "3.49";
            i.catalogue["ak47_2"] = "0.49";
        });
        // MainMenuController's Awake adds listeners to these buttons, so they must be assigned
        // here, before Load activates the object; assigned later, Awake would read null fields.
        this.menu = Load<MainMenuController>(m =>
        {
            m.popUp = Hidden();
            m.popUpText = Make<Text>();
            m.yesButton = Make<Button>();
            m.noButton = Make<Button>();
            m.oneButtonPopUp = Hidden();
            m.oneButtonPopUpText = Make<Text>();
            m.oneButtonText = Make<Text>();
            m.oneButton = Make<Button>();
        });
        this.gunSelection = Load<GunSelection>(g =>
        {
            // The panel starts hidden and ignores clicks; the tests expect the store's Back to
            // raise it to alpha 1 with raycasts on.
            CanvasGroup group = g.gameObject.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            group.blocksRaycasts = false;
            g.gunImage = Make<Image>();
            g.priceText = Make<Text>();
            g.buyButton = Make<Button>();
        });
        this.store = Load<Store>(s =>
        {
            s.gameObject.AddComponent<CanvasGroup>();
            s.txt_price = new[] { Label("Buy"), Label("Buy"), Label("Buy") };
            s.price_Pack1 = Label(null);
            s.price_Pack2 = Label(null);
            s.price_Pack3 = Label(null);
            // Each label must match the count set below: pack 1 has two videos, pack 2 three and
            // pack 3 none.
            s.remainingVids1 = Label("2");
            s.remainingVids2 = Label("3");
            s.remainingVids3 = Label("0");
            s.adsRemaining1 = 2;
            s.adsRemaining2 = 3;
            s.adsRemaining3 = 0;
            s.pack_ids = new[] { "ammo_pack_1", "ammo_pack_2", "ammo_pack_3" };
        });
        for (int i = 0; i < 3; i++)
        {
            // A copy per pass is needed: the for variable is one variable shared by every pass, so
            // lambdas capturing i would all see 3 and ask for pack 4.
            int pack = i + 1;
            this.watchAd[i] = Wire(() => this.store.WatchRewardedAdd(pack));
            this.buyAmmo[i] = Wire(() => this.store.BuyAmmo(pack));
        }
        // The method group binds to the store loaded above, so these lines must come after
        // Load<Store>.
        this.back = Wire(this.store.Back);
        this.startGame = Wire(this.store.StartGame);
        this.levelSelect = Load<LevelSelectManager>(l => l.loadingScreen = Hidden());
        // Index 0 is the m4; indexes 1 to 3 are ak47 skins "0", "1" and "2", the tests using index
        // 2 as the locked 0.99 skin.
        this.skins = new[] { Skin(GunName.m4, "0", "0"), Skin(GunName.ak47, "0", "0"), Skin(GunName.ak47, "1", "0.99"), Skin(GunName.ak47, "2", "1.99") };
        this.zone = Load<ZoneChanger>(z =>
        {
            // Unity's serializer would create these events; here they would stay null.
            z.OnEnter = new UnityEvent();
            z.OnExit = new UnityEvent();
        });
        this.player = Make<Collider>();
        this.player.gameObject.tag = "Player";
        this.enemy = Make<Collider>();
        this.enemy.gameObject.tag = "Enemy";
        // Runs Start on each component activated above, plus calls scheduled with no delay;
        // anything with a longer delay waits for the host to advance the clock.
        PlayerLoop.Advance(0f);
    }

    private static T Load<T>(Action<T> inspector) where T : Component, new()
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();
        // The object is still inactive, so AddComponent has not run Awake yet; SetActive(true)
        // runs it after these fields are set.
        inspector(component);
        gameObject.SetActive(true);
        return component;
    }

    private static T Make<T>() where T : Component, new()
    {
        // The object is active, so the component wakes at once and joins the Start queue.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    private static GameObject Hidden()
    {
        GameObject gameObject = new GameObject("Hidden");
        gameObject.SetActive(false);
        return gameObject;
    }

    private static Text Label(string text)
    {
        Text label = Make<Text>();
        label.text = text;
        return label;
    }

    private static Button Wire(UnityAction onClick)
    {
        Button button = Make<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    private static SkinItem Skin(GunName gun, string sku, string price)
    {
        return Load<SkinItem>(s =>
        {
            // Added inside the callback so the Button already exists when the item wakes.
            s.gameObject.AddComponent<Button>();
            s.Name = gun;
            s.sku = sku;
            s.price = price;
            s.image = new Sprite();
            s.texture = new Texture();
        });
    }
}
