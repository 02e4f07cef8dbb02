/*
 * Plays a live video stream through the UniversalMediaPlayer on the same object and draws it into
 * a RawImage. While it connects, the image shows a waiting texture and a network tip appears for a
 * few seconds. A control panel slides in and out with DOTween and hides itself after a timeout.
 * Each frame, Update shows or hides a "live off" object from the player's playing state and the
 * waiting flag. InitializeStream must run before SetStreamUrl, the buttons or the pause and focus
 * handlers, because it fetches the player and RawImage they all use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UMP;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(UniversalMediaPlayer))]
public class UILotteryLiveStream : MonoBehaviour
{
    [SerializeField] private GameObject m_LiveOffInfoGo;
    [SerializeField] private GameObject m_NetTipsRootGo;

    [SerializeField] private Button m_VedioPlayButton;
    [SerializeField] private Button m_VedioRefreshButton;
    
    [SerializeField] private Button m_LiveStreamButtom;
    [SerializeField] private RectTransform m_MoveVideoRoot;

    [SerializeField] private Texture2D  m_WaiteTexture;  

    private UniversalMediaPlayer m_UMPPlayer;
    private RawImage             m_RawImage;  
    /// <summary>
    /// True while the waiting texture stands in for video. Update keeps the "live off" object
    /// hidden while this is set, even if the player is not yet playing.
    /// </summary>
    private bool                 IsShowWaiteTexture;
               
    void OnDestroy()
    {
        this.m_VedioPlayButton.onClick.RemoveAllListeners();
        this.m_VedioRefreshButton.onClick.RemoveAllListeners();
        this.m_LiveStreamButtom.onClick.RemoveAllListeners();
        // Stops playback so the player does not keep streaming after this object is gone.
        if (m_UMPPlayer != null) m_UMPPlayer.Stop();
        m_UMPPlayer        = null;
        m_VedioPlayButton  = null;
        m_VedioRefreshButton = null;
        m_LiveStreamButtom = null;
        // Cancels a pending tip coroutine so it cannot touch m_NetTipsRootGo after destruction.
        if (ShowNetTipsCor != null) StopCoroutine(ShowNetTipsCor);
        ShowNetTipsCor = null;
    }

    private void TryPlayVideoAudio()
    {
        if (UIGame8Root.GetInstance() != null) UIGame8Root.GetInstance().PlayVideoAudio();
    }

    internal void InitializeStream()
    {      
        m_UMPPlayer = GetComponent<UniversalMediaPlayer>();
        m_RawImage  = GetComponent<RawImage>();
        //设置视频显示初始位置 
        m_VedioPlayButton.transform.parent.localPosition = new Vector2(VideoButtonHideX, 0);
        m_VedioPlayButton.onClick.AddListener(OnClickPlayVideo);
        m_VedioRefreshButton.onClick.AddListener(ResetVideoStream);
        m_LiveStreamButtom.onClick.AddListener(ClickVideoButtonShowOrHide);
        m_NetTipsRootGo.SetActive(false);

        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    /// <summary>
    /// Mirrors whether m_LiveOffInfoGo is active, so Update calls SetActive only when the state
    /// changes.
    /// </summary>
    private bool IsShowLiveOffText = true;         
    private readonly float VedioButtonShowTime = 10f;     //显示10秒
    private readonly float VideoButtonHideX = 60f;
    private float  ShowTweenTime = 0.3f;
    private float  WaitTipsShowTime = 3f;      

    internal void SetStreamUrl(string mURL, bool bAutoPlay)
    {
        // A URL equal to the current path is ignored, so repeated calls with the same URL do not
        // restart the stream.
        if (m_UMPPlayer.path.CompareTo(mURL) != 0)
        {
            m_UMPPlayer.SetPath(mURL, bAutoPlay);
            ResetVideoStream();
        }
    }

    private void ShowSsNetTipsAndWaitPlayVideo()
    {
        // Restarting the coroutine makes the tip stay up for WaitTipsShowTime counted from the
        // latest call, not the first.
        if (ShowNetTipsCor != null) StopCoroutine(ShowNetTipsCor);
        ShowNetTipsCor = StartCoroutine(IEShowNetTipsAndWaitPlayVideo());
    }

    private Coroutine ShowNetTipsCor;
    IEnumerator IEShowNetTipsAndWaitPlayVideo()
    {
        this.m_NetTipsRootGo.SetActive(true);
        yield return new WaitForSeconds(WaitTipsShowTime);
        this.m_NetTipsRootGo.SetActive(false);
        // Clearing the handle tells later callers that no tip coroutine is running.
        ShowNetTipsCor = null;
    }

    private void ResetVideoStream()
    {
        ShowSsNetTipsAndWaitPlayVideo();
        // Stop then Play restarts the stream from scratch.
        this.m_UMPPlayer.Stop();
        this.m_RawImage.enabled = true;
        this.m_UMPPlayer.Play();
        // Shows the waiting texture and sets the flag so Update keeps "live off" hidden while the
        // stream reconnects.
        this.m_RawImage.texture = m_WaiteTexture;
        this.IsShowWaiteTexture = true;
    }

    private void ChangeVideoLocalPosX(float _targetX)
    {
        if (VideoButtonTweener != null)
        {
            // Kill(false) stops the running tween without completing it, so its OnComplete does
            // not snap the panel to the old target.
            VideoButtonTweener.Kill(false);
            VideoButtonTweener = null;
        }

        VideoButtonTweener = m_MoveVideoRoot.DOLocalMoveX(_targetX, ShowTweenTime)
                                                        .OnComplete( () => m_MoveVideoRoot.localPosition = new Vector2(_targetX, 0));
    }

    internal void OnApplicationPause(bool mBool)
    {
        if (mBool)
        {
            m_UMPPlayer.Stop();
            // Clearing the texture and waiting flag lets Update show "live off" while the app is
            // paused.
            this.m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
    }

    private void OnApplicationFocus(bool mBool)
    {
        if (mBool)
        {
            // Regaining focus restarts playback and puts back the waiting texture until video
            // arrives.
            m_UMPPlayer.Play();
            this.m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    private void ClickVideoButtonShowOrHide()
    {
        if (IsVedioButtonShow)
        {
            ChangeVideoLocalPosX(VideoButtonHideX);
            IsVedioButtonShow = false;
        }
        else
        {
            ChangeVideoLocalPosX(0);
            IsVedioButtonShow = true;
            // Sets the auto-hide deadline in unscaled real time, e.g. a click at 100 s hides the
            // panel after 110 s, regardless of Time.timeScale.
            CurButtonShowTime = Time.realtimeSinceStartup + VedioButtonShowTime;
        }
    }

    private float CurButtonShowTime;
    private bool IsVedioButtonShow;
    private Tweener VideoButtonTweener;

    void Update ()
    {
        if (IsVedioButtonShow && CurButtonShowTime < Time.realtimeSinceStartup)
        {
            IsVedioButtonShow = false;
            ChangeVideoLocalPosX(VideoButtonHideX);
        }

        if(m_UMPPlayer != null && m_LiveOffInfoGo != null)
        {
            // Hides "live off" once the player is playing or the waiting texture is up.
            if ((m_UMPPlayer.isPlaying && IsShowLiveOffText) || (IsShowLiveOffText && IsShowWaiteTexture))
            {
                m_LiveOffInfoGo.SetActive(false);
                IsShowLiveOffText = false;
            }
            else if ((!m_UMPPlayer.isPlaying && !IsShowLiveOffText) && (!IsShowWaiteTexture))
            {
                m_LiveOffInfoGo.SetActive(true);
                IsShowLiveOffText = true;
            }

            // Asks the root UI to play its audio on every frame that "live off" is showing.
            if (IsShowLiveOffText) TryPlayVideoAudio();
        }       
    }

    private void OnClickPlayVideo()
    {
        if (m_UMPPlayer.isPlaying)
        {      
            // Stopping also hides the RawImage and clears the waiting flag, so Update shows "live
            // off" on the next frame.
            m_UMPPlayer.Stop();         
            m_RawImage.texture = null;
            m_RawImage.enabled = false;
            IsShowWaiteTexture = false;         
        }
        else
        {   
            ShowSsNetTipsAndWaitPlayVideo();
            m_UMPPlayer.Play();        
            m_RawImage.enabled = true;
            m_RawImage.texture = this.m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }
}
