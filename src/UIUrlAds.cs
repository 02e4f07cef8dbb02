using UnityEngine;

/// <summary>
/// The advert page LoginManager opens when the server sends an advert address: the address is opened in the
/// browser.
/// </summary>
public class UIUrlAds : MonoBehaviour
{
    public void ShowUrl(string url)
    {
        Application.OpenURL(url);
    }
}
