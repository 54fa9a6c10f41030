/*
 * Runs each menu job once in a fixed order and prints what changed, pressing buttons by invoking
 * their onClick directly, as the tests do. Steps build on one another: both ad views on pack 1
 * count against the same store, and PlayerPrefs written here outlive the reload near the end,
 * since only the engine's objects are cleared.
 */
using System;
using UnityEngine;

// Does the engine's part: loads the menu scene and plays one player through each job. Lines with ">"
// are what the player sees; the store's own prints come between.
MenuScene scene = new MenuScene();
Store store = scene.store;
GunSelection panel = scene.gunSelection;
Console.WriteLine($"> Store prices: {store.price_Pack1.text}, {store.price_Pack2.text}, {store.price_Pack3.text}");

// Pack 1 opens the yes/no popup; Yes hides it and runs the callback the store handed over.
scene.watchAd[0].onClick.Invoke();
Console.WriteLine($"> Watch ad for pack 1: \"{scene.menu.popUpText.text}\"");
scene.menu.yesButton.onClick.Invoke();
Console.WriteLine($"> Yes: video watched, {store.remainingVids1.text} left");
// The second view uses pack 1's last video; the tests expect it to show "Purchased" and give 30
// pistol ammo.
scene.watchAd[0].onClick.Invoke();
scene.menu.yesButton.onClick.Invoke();
Console.WriteLine($"> Again: {store.remainingVids1.text} left, pack 1 {store.txt_price[0].text}, pistolAmmo {PlayerPrefs.GetInt("pistolAmmo")}");
// Pack 3 starts with no videos, so no popup is expected.
scene.watchAd[2].onClick.Invoke();
Console.WriteLine($"> Watch ad for pack 3, none left: popup shown {scene.menu.popUp.activeSelf}");

// No sku has been marked paid, so the stub never runs onSuccess and no ammo is added.
scene.buyAmmo[1].onClick.Invoke();
Console.WriteLine($"> Buy pack 2, unpaid: mp5Ammo {PlayerPrefs.GetInt("mp5Ammo")}");

scene.back.onClick.Invoke();
Console.WriteLine($"> Back: store alpha {store.GetComponent<CanvasGroup>().alpha}, gun selection alpha {panel.GetComponent<CanvasGroup>().alpha}");

scene.startGame.onClick.Invoke();
Console.WriteLine($"> Start game: loading screen shown {scene.levelSelect.loadingScreen.activeSelf}");

scene.skins[2].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
Console.WriteLine($"> Click locked ak47 skin 1: price {panel.priceText.text}, Buy shown {panel.buyButton.gameObject.activeSelf}, equipped skin {panel.equipped[GunName.ak47].sku}");
panel.buyButton.onClick.Invoke();
Console.WriteLine($"> Buy it, unpaid: locked {scene.skins[2].locked}");
scene.skins[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
Console.WriteLine($"> Click m4 skin 0: shown {panel.shownGun}, Buy shown {panel.buyButton.gameObject.activeSelf}, equipped skin {panel.equipped[GunName.m4].sku}");

// The clock has stood at zero since the scene was built, so this lets calls scheduled then for up
// to five seconds fall due.
PlayerLoop.Advance(5f);
Console.WriteLine($"> Five seconds on: ak47 skin 1 keeps {scene.skins[2].price}, skin 2 takes the store's {scene.skins[3].price}");

// Building again clears objects and the clock but not PlayerPrefs, so the scene reloads from
// whatever was saved above.
scene = new MenuScene();
Console.WriteLine($"> Reload, nothing bought: shown {scene.gunSelection.shownGun}, equipped ak47 skin {scene.gunSelection.equipped[GunName.ak47].sku}");

int enters = 0;
int exits = 0;
scene.zone.OnEnter.AddListener(() => enters++);
scene.zone.OnExit.AddListener(() => exits++);
// The counters are never reset, so the second line shows totals for both colliders.
foreach (Collider other in new[] { scene.player, scene.enemy })
{
    scene.zone.gameObject.SendMessage("OnTriggerEnter", other);
    scene.zone.gameObject.SendMessage("OnTriggerExit", other);
    Console.WriteLine($"> {other.tag} crosses the zone: OnEnter raised {enters}, OnExit {exits} in all");
}
