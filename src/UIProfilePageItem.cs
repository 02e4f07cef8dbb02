/*
 * Represents one selectable head in the profile popup's grid. InitializeWithHead gives it a
 * sprite, an index id and a callback, and a click plays a sound and hands the item to that
 * callback. Selected state hides the plain icon and shows the mask copy plus the mark, and
 * unselected state reverses this.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIProfilePageItem : MonoBehaviour
{
    [SerializeField] Button mHeadItemButton;
    [SerializeField] Image mIconImage;
    [SerializeField] Image mIconMaskImage;
    [SerializeField] Image mMarkImage;
    /// <summary>
    /// Index of this head in the sprite array, set only by InitializeWithHead.
    /// </summary>
    int mID;
    public delegate void HeadItemHandler(UIProfilePageItem iUIProfilePageItem);
    public HeadItemHandler onHeadItemEvent;

    void Start()
    {
      
    }

    void OnDestroy()
    {
        mHeadItemButton = null;
        mIconImage = null;
        mIconMaskImage = null;
        mMarkImage = null;
        onHeadItemEvent = null;
    }

    void __onHeadItemButtonClick()
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.PROFILECOM_SELECT);
        // A click before InitializeWithHead has set a callback only plays the sound.
        if (onHeadItemEvent != null)
        {
            onHeadItemEvent(this);
        }
    }

    public void ShowSelectedState()
    {
        mIconImage.gameObject.SetActive(false);
        mIconMaskImage.gameObject.SetActive(true);
        mMarkImage.gameObject.SetActive(true);
    }

    public void ShowUnselectedState()
    {
        mIconImage.gameObject.SetActive(true);
        mIconMaskImage.gameObject.SetActive(false);
        mMarkImage.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        mHeadItemButton.onClick.AddListener(__onHeadItemButtonClick);
    }

    void OnDisable()
    {
        mHeadItemButton.onClick.RemoveListener(__onHeadItemButtonClick);
    }

    /*====接口区===============================================*/
    public void InitializeWithHead(Sprite iSprite, int iMyID,HeadItemHandler iCallBack)
    {
        onHeadItemEvent = iCallBack;
        mID = iMyID;
        mIconImage.sprite = iSprite;
        // Both images get the same sprite so that switching between selected and unselected states
        // shows the same head.
        mIconMaskImage.sprite = iSprite;
    }

    public int GetItemId()
    {
        return mID;
    }
   
}
