using UnityEngine;

/// <summary>
/// Level select. The store's start button opens its loading screen.
/// </summary>
public class LevelSelectManager : MonoBehaviour
{
    public GameObject loadingScreen;

    public void OpenLoading()
    {
        this.loadingScreen.SetActive(true);
    }
}
