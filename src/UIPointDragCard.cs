/*
 * Lets the player peel a card by dragging it: the card moves in its local x/z plane from a start
 * or end anchor, is clamped to a box with one corner region cut out, and eases back in FixedUpdate
 * once released. If it is released far enough out, it counts as opened: the end anchor becomes its
 * home and dragging stops. Clicks invoke onClick only on a fast double click while the card is
 * draggable, and on any click once it is opened. RevealCard restores the draggable start state,
 * and HideCard sets the opened state and hides the card.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIPointDragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerClickHandler
{
    [SerializeField]
    private GameObject mCardGo;

    //开牌坐标
    [SerializeField]
    private Transform m_CardStartTf;
    [SerializeField]
    private Transform m_CardEndTf;

    [SerializeField]
    private float m_OpenCardX = 0.32f;
    [SerializeField]
    private float m_OpenCardY = 0.19f;

    /// <summary>
    /// Scales the eased drag distance into local units; if left at 0, the card never moves.
    /// </summary>
    [SerializeField]
    private float m_CardMoveMultiple;


    public float mBackSpeed = 10f;
    /// <summary>
    /// A pointer distance d becomes sqrt(d * mMoveModulus), so the card moves less than the
    /// pointer; with d = 80 and 20, that gives 40 before the multiple.
    /// </summary>
    public float mMoveModulus = 20f;

    public Action onClick = null;

    /// <summary>
    /// mIsDragCard allows peeling, mIsCardBack makes the end anchor the drag origin, mIsBackStart
    /// picks the return target, and mIsDragBack turns on the return in FixedUpdate.
    /// </summary>
    private bool mIsDragCard = true;
    private bool mIsDragBack = false;
    private bool mIsCardBack = false;

    private bool mIsBackStart = true;
    private Vector2 moveOffset = new Vector2(0,0);
    private Vector2 mMoucePtn = new Vector2(0, 0);


    private bool mIsDragNow = false;

    /// <summary>
    /// Clamp box for the card's local x and z while dragging.
    /// </summary>
    private float _fHandMaxPstX = 0.46f;
    private float _fHandMaxPstY = 0.38f;

    private float _fHandMinPstX = -0.46f;
    private float _fHandMinPstY = -0.38f;

    /// <summary>
    /// Together these define the excluded corner where x &lt;= -0.1 and z &gt;= 0.07.
    /// </summary>
    private float _fHandLimitLeftPstX = -0.1f;
    private float _fHandLimitUpPstY = 0.07f;


    /// <summary>
    /// Starting at -1 makes the first click at least one second after the previous stamp, so it
    /// cannot count as a double click.
    /// </summary>
    private float _fLastClickTime = -1;
    private float _fDoubleClickTimeInterval = 0.4f;

    void Update()
    {
       
    }

	/// <summary>
	/// Each physics step moves the card a fraction mBackSpeed * deltaTime of the remaining gap
	/// toward its target. Once both x and z are within 0.00375, it snaps into place and stops
	/// returning; y is not checked.
	/// </summary>
	void FixedUpdate ()
    {
        if (mIsDragBack)
        {
            Vector3 backPosition = mIsBackStart ? m_CardStartTf.localPosition : m_CardEndTf.localPosition;

            if (Mathf.Abs(mCardGo.transform.localPosition.x - backPosition.x) <= 0.00375f)
            {
                if (Mathf.Abs(mCardGo.transform.localPosition.z - backPosition.z) <= 0.00375f)
                {
                    mCardGo.transform.localPosition = backPosition;
                    mIsDragBack = false;
                }
            }

            mCardGo.transform.localPosition = Vector3.Lerp(mCardGo.transform.localPosition, backPosition, mBackSpeed * Time.deltaTime);
        }

    }
    void Start()
    {

    }

    void OnDisable()
    {
    }

    private void OnEnable()
    {

    }
    private void OnDestroy()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only handles drags whose dragged object has this object's name.
        if (eventData.pointerDrag.name != this.gameObject.name)
            return;

        moveOffset = Vector2.zero;

        mIsDragNow = true;

        // Records the pointer start in the parent's rect space; OnDrag measures every delta from
        // this point.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }


    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name)
            return;

        if (mIsDragCard)
        {
            mIsDragBack = false;

            Vector2 mouseLocalPoint = new Vector2();
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mouseLocalPoint))
            {
                Vector2 nowMoveDelta = mouseLocalPoint - mMoucePtn;

                Vector3 movePtn = Vector3.zero;
                Vector3 tempMove = Vector3.zero;
                Vector3 move = Vector3.zero;

                nowMoveDelta = nowMoveDelta.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(nowMoveDelta.x, nowMoveDelta.y), Vector2.zero)) * mMoveModulus);
                move = new Vector3(nowMoveDelta.x, 0, nowMoveDelta.y) * m_CardMoveMultiple;

                movePtn = mCardGo.transform.localPosition;

                // The target is the anchor plus the eased offset, recomputed from the anchor on
                // every drag rather than added to the current position.
                movePtn = !mIsCardBack ? m_CardStartTf.localPosition + move : m_CardEndTf.localPosition + move;

                movePtn.x = Mathf.Clamp(movePtn.x, _fHandMinPstX, _fHandMaxPstX);
                movePtn.z = Mathf.Clamp(movePtn.z, _fHandMinPstY, _fHandMaxPstY);

                // If the target falls into the corner, the card is pushed out along the side it
                // came from. When the current position gives no answer, it is pushed out along
                // whichever overshoot is smaller. Example: a target of (-0.2, 0.1) from (0, 0)
                // overshoots x by 0.1 and z by 0.03, so z is set to 0.07.
                if (movePtn.x <= _fHandLimitLeftPstX)
                {
                    if (movePtn.z >= _fHandLimitUpPstY)
                    {
                        if (mCardGo.transform.localPosition.x < _fHandLimitLeftPstX)
                        {
                            movePtn.z = _fHandLimitUpPstY;
                        }
                        else if (mCardGo.transform.localPosition.z > _fHandLimitUpPstY)
                        {
                            movePtn.x = _fHandLimitLeftPstX;
                        }
                        else
                        {
                            float xOffset = _fHandLimitLeftPstX - movePtn.x;
                            float yOffset = movePtn.z - _fHandLimitUpPstY;

                            if (xOffset > yOffset)
                            {
                                movePtn.z = _fHandLimitUpPstY;
                            }
                            else if(xOffset < yOffset)
                            {
                                movePtn.x = _fHandLimitLeftPstX;
                            }
                            else
                            {
                                movePtn.x = _fHandLimitLeftPstX;
                                movePtn.z = _fHandLimitUpPstY;
                            }
                        }


                    }
                }
                moveOffset = mouseLocalPoint - mMoucePtn;
                mCardGo.transform.localPosition = movePtn;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var nowClickTime = Time.time;
        if (mIsDragCard)
        {
            Debug.LogFormat("last : {0} ---- cur : {1} ---- : clip time : {2} ", _fLastClickTime, nowClickTime, nowClickTime - _fLastClickTime);
            // While the card is draggable, only a second click within 0.4 s of the previous one
            // fires onClick.
            if (nowClickTime - _fLastClickTime < _fDoubleClickTimeInterval)
            {
                if (onClick != null)
                    onClick();
            }
        }
        else
        {
            if (onClick != null)
                onClick();
        }

        // The timestamp updates on every click, so a third quick click can fire again.
        _fLastClickTime = nowClickTime;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name)
            return;

        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;

            // Example with the defaults: release at x = 0.35 opens the card and it eases to the
            // end anchor, while release at (0.2, 0.1) eases back to the start anchor.
            if (Mathf.Abs(mCardGo.transform.localPosition.x) >= m_OpenCardX || Mathf.Abs(mCardGo.transform.localPosition.z) >= m_OpenCardY)
            {
                mIsCardBack = true;
                mIsBackStart = false;
                mIsDragCard = false;
            }
        }

        mIsDragNow = false;
    }

    /// <summary>
    /// Places the card on the start anchor and makes it draggable again; the return flag set here
    /// settles on the next physics step.
    /// </summary>
    public void RevealCard()
    {
        this.gameObject.SetActive(true);
        mCardGo.transform.parent.gameObject.SetActive(true);

        mIsDragCard = true; 
        mIsDragBack = true; 
        mIsCardBack = false;
        mIsBackStart = true;

        mCardGo.transform.localPosition = m_CardStartTf.localPosition;

        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_PEEP_CARD));
    }

    /// <summary>
    /// Leaves the card in the opened state at the end anchor with dragging disabled, then hides it.
    /// </summary>
    public void HideCard()
    {
        this.gameObject.SetActive(false);
        mCardGo.transform.parent.gameObject.SetActive(false);

        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.localPosition = m_CardEndTf.localPosition;
    }
}
