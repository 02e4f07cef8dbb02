/*
 * Sets up the login screen. It hands the lobby and game music clips to LoginManager and plays a
 * sound when the sound preference is on. It then connects using the first IP entry of the game
 * config, labelling the screen as test mode when that entry carries an address.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UILogin : MonoBehaviour 
{
    [SerializeField] private UnityEngine.UI.Text showTestWord;	// 显示测试服ip

    [SerializeField]
    AudioClip mLobbyBGMClip;
    [SerializeField]
    AudioClip mGameBGMClip;

    void GetServerIpAddress()
    {
        JosnConfigData config = LMMonoSingleton<GameManager>.GetInstance().GetGameConfigJson();
        // A null config or an empty ip_data list skips both the label and the connection entirely.
        if (config != null)
        {
            List<IPData> listIp = config.ip_data;
            if (listIp != null && listIp.Count > 0)
            {
                IPData oneIP = listIp[0];
                if (false == string.IsNullOrEmpty(oneIP.ip))
                {//判断是否是渠道测试服，如果是则显示提示
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }

                // The network tips page is opened before either connection path starts.
                PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                if (string.IsNullOrEmpty(oneIP.ip))
                {//没有匹配的渠道的ip
                    // An empty first entry falls back to ReturnToBoot instead of connecting to a
                    // configured address.
                    SocketManager.ReturnToBoot(); //连接默认渠道
                }
                else
                { 
                    // 使用json配置的ip和端口连接服务器
                    LMMonoSingleton<Boot>.GetInstance().Connect(oneIP.ip, oneIP.port);
                }
            };
        }
    }

    void Start ()
    {
        //預拉大廳及對戰的背景音樂
        LMMonoSingleton<LoginManager>.GetInstance().SetMusicClips(mLobbyBGMClip, mGameBGMClip);
        // A missing preference reads as 0, which means sound is on.
        int soundSetting = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        if (soundSetting == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(SoundIds4.CLIP_ENABLE_SOUND_EFFECT, false);
        }

        GetServerIpAddress();
	}
}
