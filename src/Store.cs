/*
 * Runs the ammo-pack store screen. Start fills three pack price labels from IntegrationManager,
 * falling back to fixed prices when a product reports "0". A pack is unlocked either by watching
 * rewarded videos or by buying it. WatchRewardedAdd stores the pack in currPackNum and asks for
 * confirmation, and WatchAddConfirmed plays a video whose completion credits that pack. Both
 * routes end by writing ammo and health into PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public GameObject genericPopup;

    /// <summary>
    /// Indexes 0 to 2 match packs 1 to 3; a label is set to "Purchased" when that pack's video
    /// count reaches zero.
    /// </summary>
    public Text[] txt_price;

    public Text price_Pack1;

    public Text price_Pack2;

    public Text price_Pack3;

    public Text remainingVids1;

    public Text remainingVids2;

    public Text remainingVids3;

    /// <summary>
    /// Videos still needed to unlock the pack; lowered once per completed video, e.g. 3 means three
    /// videos.
    /// </summary>
    public int adsRemaining1;

    public int adsRemaining2;

    public int adsRemaining3;

    /// <summary>
    /// Product ids used with packNum minus one; only the first three drive price labels.
    /// </summary>
    public string[] pack_ids;

    /// <summary>
    /// Remembered because the video callback takes no arguments; it reads this field when it runs.
    /// </summary>
    private int currPackNum;

    private void Start()
    {
        if (IntegrationManager.Instance)
        {
            for (int i = 0; i < pack_ids.Length; i++)
            {
                // Ids past the third match no branch, so their prices are fetched but never shown.
                if (IntegrationManager.Instance.GetLocalizedPrice(pack_ids[i]) == "0")
                {
                    if (i == 0)
                    {
                        price_Pack1.text = "1.99";
                    }
                    else if (i == 1)
                    {
                        price_Pack2.text = "4.99";
                    }
                    else if (i == 2)
                    {
                        price_Pack3.text = "9.99";
                    }
                }
                else if (i == 0)
                {
                    price_Pack1.text = IntegrationManager.Instance.GetLocalizedPrice(pack_ids[i]);
                }
                else if (i == 1)
                {
                    price_Pack2.text = IntegrationManager.Instance.GetLocalizedPrice(pack_ids[i]);
                }
                else if (i == 2)
                {
                    price_Pack3.text = IntegrationManager.Instance.GetLocalizedPrice(pack_ids[i]);
                }
            }
        }
    }

    public void WatchRewardedAdd(int packNum)
    {
        currPackNum = packNum;
        if (packNum == 1 && adsRemaining1 == 0)
        {
            return;
        }
        if (packNum == 2 && adsRemaining2 == 0)
        {
            return;
        }
        // A pack with no videos left returns silently; a packNum outside 1 to 3 still gets the
        // prompt, but VideoCompleteCallback ignores it.
        if (packNum != 3 || adsRemaining3 != 0)
        {
            Object.FindObjectOfType<MainMenuController>().ShowPopUp("Do you want to watch Ad to unlock this pack?", WatchAddConfirmed);
            print("pack: " + currPackNum);
        }
    }

    public void WatchAddConfirmed()
    {
        print("watch confirm");
        if (IntegrationManager.Instance)
        {
            print("Integ inst");
            if (IntegrationManager.Instance.HasRewardedVideo())
            {
                print(" avail");
                IntegrationManager.Instance.ShowRewardedVideo(delegate
                {
                    VideoCompleteCallback(currPackNum);
                });
            }
            else if (Object.FindObjectOfType<MainMenuController>())
            {
                print("not avail menu");
                StartCoroutine(Delay());
            }
        }
        print("pack: " + currPackNum);
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        Object.FindObjectOfType<MainMenuController>().ShowOneButtonPopUp("Sorry, AD not available right now.", "Ok");
    }

    private void VideoCompleteCallback(int packNum)
    {
        if (packNum == 1)
        {
            // Each video lowers the count and its label; only at zero are the rewards written and
            // the price label cleared.
            adsRemaining1--;
            remainingVids1.text = adsRemaining1.ToString();
            if (adsRemaining1 == 0)
            {
                // SetInt replaces stored values rather than adding to them.
                PlayerPrefs.SetInt("pistolAmmo", 30);
                PlayerPrefs.SetInt("shotgunAmmo", 20);
                PlayerPrefs.SetInt("PlayerHealth", 100);
                txt_price[0].text = "Purchased";
                price_Pack1.text = string.Empty;
            }
        }
        else if (packNum == 2)
        {
            adsRemaining2--;
            remainingVids2.text = adsRemaining2.ToString();
            if (adsRemaining2 == 0)
            {
                PlayerPrefs.SetInt("mp5Ammo", 200);
                PlayerPrefs.SetInt("ak47Ammo", 300);
                PlayerPrefs.SetInt("PlayerHealth", 200);
                txt_price[1].text = "Purchased";
                price_Pack2.text = string.Empty;
            }
        }
        else if (packNum == 3)
        {
            adsRemaining3--;
            remainingVids3.text = adsRemaining3.ToString();
            if (adsRemaining3 == 0)
            {
                PlayerPrefs.SetInt("m4Ammo", 900);
                PlayerPrefs.SetInt("sniperAmmo", 70);
                PlayerPrefs.SetInt("PlayerHealth", 300);
                txt_price[2].text = "Purchased";
                price_Pack3.text = string.Empty;
            }
        }
    }

    public void BuyAmmo(int packNum)
    {
        print("buy ammo func");
        if (IntegrationManager.Instance)
        {
            // packNum is one-based, so 0 or a value past pack_ids.Length throws an index
            // exception.
            IntegrationManager.Instance.PurchaseProduct(pack_ids[packNum - 1], delegate
            {
                PurchaseSuccesfull(packNum);
            });
        }
    }

    private void PurchaseSuccesfull(int packNum)
    {
        // Purchase grants differ from video grants for the same pack: pack 1 here gives m4Ammo
        // 300, while videos give shotgunAmmo 20.
        if (packNum == 1)
        {
            PlayerPrefs.SetInt("pistolAmmo", 30);
            PlayerPrefs.SetInt("m4Ammo", 300);
            PlayerPrefs.SetInt("PlayerHealth", 100);
        }
        else if (packNum == 2)
        {
            PlayerPrefs.SetInt("mp5Ammo", 400);
            PlayerPrefs.SetInt("shotgunAmmo", 20);
            PlayerPrefs.SetInt("PlayerHealth", 200);
        }
        else if (packNum == 3)
        {
            PlayerPrefs.SetInt("ak47Ammo", 900);
            PlayerPrefs.SetInt("sniperAmmo", 70);
            PlayerPrefs.SetInt("PlayerHealth", 300);
        }
    }

    public void StartGame()
    {
        Object.FindObjectOfType<LevelSelectManager>().OpenLoading();
    }

    public void Back()
    {
        // Swapping alpha and blocksRaycasts on both CanvasGroups hides this panel and routes input
        // only to GunSelection.
        GetComponent<CanvasGroup>().alpha = 0f;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        FindObjectOfType<GunSelection>().GetComponent<CanvasGroup>().alpha = 1f;
        FindObjectOfType<GunSelection>().GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
