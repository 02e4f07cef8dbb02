using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The joker table's five cards as they turn: shown face up from the server's codes, turned
/// face down, or dealt face down one by one at the start of a table. GetInstance is null while
/// no table is on the scene.
/// </summary>
public class UIGame30SitchFruits : MonoBehaviour
{
    /// <summary>Seconds between two cards of the opening deal.</summary>
    public const float DEAL_STEP_SECONDS = 0.1f;
    /// <summary>The joker's code and its sprite in mCardSprites.</summary>
    public const int JOKER_CODE = 66;
    public const int JOKER_SPRITE_INDEX = 53;

    private static UIGame30SitchFruits instance;

    [SerializeField]
    private Image[] mCards;
    /// <summary>Card faces by suit * 13 + rank (code / 16 * 13 + code % 16).</summary>
    [SerializeField]
    private Sprite[] mCardSprites;
    [SerializeField]
    private Sprite mBackSprite;

    private Coroutine mDealCor;

    public static UIGame30SitchFruits GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>The cards face up, left to right; slots past the list keep their card.</summary>
    public void ShowCards(int[] cards)
    {
        StopDeal();
        for (int i = 0; i < mCards.Length && cards != null && i < cards.Length; i++)
        {
            mCards[i].gameObject.SetActive(true);
            mCards[i].sprite = GetCardSprite(mCardSprites, cards[i]);
        }
    }

    /// <summary>
    /// The opening deal: the cards come face down one after another; the table hears when it
    /// is over (SetAnimationEnded).
    /// </summary>
    public void PlayInitialCardAnimation()
    {
        StopDeal();
        mDealCor = StartCoroutine(DealFaceDown());
    }

    public void ResetCards()
    {
        StopDeal();
        for (int i = 0; i < mCards.Length; i++)
        {
            mCards[i].gameObject.SetActive(true);
            mCards[i].sprite = mBackSprite;
        }
    }

    private IEnumerator DealFaceDown()
    {
        if (UIGame30Root.GetInstance() != null)
        {
            UIGame30Root.GetInstance().SetAnimationEnded(false);
        }
        for (int i = 0; i < mCards.Length; i++)
        {
            mCards[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mCards.Length; i++)
        {
            yield return new WaitForSeconds(DEAL_STEP_SECONDS);
            mCards[i].sprite = mBackSprite;
            mCards[i].gameObject.SetActive(true);
        }
        mDealCor = null;
        if (UIGame30Root.GetInstance() != null)
        {
            UIGame30Root.GetInstance().SetAnimationEnded(true);
        }
    }

    /// <summary>The face of a card code in sprites (the gamble page's cards too).</summary>
    public static Sprite GetCardSprite(Sprite[] sprites, int code)
    {
        int index = code == JOKER_CODE ? JOKER_SPRITE_INDEX : code / 16 * 13 + code % 16;
        return index >= 0 && index < sprites.Length ? sprites[index] : null;
    }

    private void StopDeal()
    {
        if (mDealCor != null)
        {
            StopCoroutine(mDealCor);
            mDealCor = null;
        }
    }
}
