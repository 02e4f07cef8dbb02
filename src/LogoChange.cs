/*
 * On Awake, compares the app identifier with LoginManager.NORMAL_APP_LIVE_ID and checks the
 * platform, then returns without changing the two logo fields.
 */
using UnityEngine;

public class LogoChange : MonoBehaviour
{
    public GameObject LanvedorLogo;
    public GameObject mOldLogo;

    void Awake()
    {
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID)
        {
            if (Application.platform != RuntimePlatform.WindowsPlayer)
                return;
        }
    }
}
