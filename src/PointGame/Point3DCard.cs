/*
 * Drives one seat's set of 3D card objects through a round: dealing them to their slots, flipping
 * them face down or up, a shuffle animation, an optional peek and throw of the fourth card, and
 * collapsing them into a pile at a world point. Init must run first, because it allocates the
 * per-card tween arrays and records each card's resting local position, which later moves return
 * to. Several entry points call ClearCardTweens before starting new DOTween moves. Each move goes
 * through TweenFly, which arcs a card through a midpoint. _cardHandCache holds the card values and
 * _cardFakeIndex holds a display order that SortCards animates away, while the controller is told
 * through HideFakeCards and RevealFakeCards as cards leave or return.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace PointGame
{
	/// <summary>
	/// 3d card logic
	/// </summary>
	sealed class Point3DCard : MonoBehaviour
	{

		/// <summary>
		/// Drag and click UI for the fourth card; RevealCard and HideCard toggle it, and Init
		/// rebinds its onClick.
		/// </summary>
		[SerializeField]
		private UIPointDragCard m_CardDragScp;

		/// <summary>
		/// Root and two labels for the point totals that ShowCirclePoint computes, the left one
		/// from slots 0 and 1 and the right one from slot 2 onward.
		/// </summary>
		[Header( "CardPoint" )]
		[SerializeField]
		private GameObject m_CircleRootGo;
		[SerializeField]
		private TextMesh m_CircleLeftText;
		[SerializeField]
		private TextMesh m_CircleRightText;

		/// <summary>
		/// Card objects indexed by hand slot; the fourth-card code addresses slot 3 directly, and
		/// StartXipai runs only when there are exactly four.
		/// </summary>
		[Header( "Card" )]
		[SerializeField]
		private GameObject[] m_Cards;

		/// <summary>
		/// Poses for card 3: the close-up and final peek poses, the table spot it is thrown to, and
		/// where it starts when another seat throws it.
		/// </summary>
		[Header( "CardPeek" )]
		[SerializeField]
		private Transform m_CardFourthFlyToMeTf;
		[SerializeField]
		private Transform m_CardFourthFlyToMeCloseTf;
		[SerializeField]
		private Transform m_CardFourthFlyBackTf;
		[SerializeField]
		private Transform m_CardFourthFlyOtherPlayerTf;
		[SerializeField]
		private bool m_bIsPlayer;

		[Header( "CardEffect" )]
		[SerializeField]
		private ParticleSystem m_CardFlyTableEffect;

		/// <summary>
		/// Local euler rotations for face up and face down; with the defaults a face-down card is
		/// turned -180 degrees about Y.
		/// </summary>
		[SerializeField]
		private Vector3 m_CardOpenRotation = new Vector3(0, 0, 0);
		[SerializeField]
		private Vector3 m_CardClosRotation = new Vector3(0, -180, 0);

		/// <summary>
		/// During the shuffle, card 0 arcs through its start plus this offset and card 3 through
		/// its start minus it, and each pass lasts m_CardXipaiTime seconds.
		/// </summary>
		[SerializeField]
		private Vector3 m_CardXipaiOffsetPst = Vector3.zero;
		[SerializeField]
		private float m_CardXipaiTime = 1f;

		/// <summary>
		/// Seat number; -1 means Init has not run yet, and the value also sets the Z layer of
		/// collapsed cards.
		/// </summary>
		int _index = -1;

		/// <summary>
		/// How many slots count as dealt; SetHandCards compares against it so HideFakeCards is only
		/// called when the count changes.
		/// </summary>
		int _curSendedCard;
		/// <summary>
		/// Real card values in slot order, kept as a cloned copy of the caller's array.
		/// </summary>
		int[] _cardHandCache;
		/// <summary>
		/// Slot i shows cards[_cardFakeIndex[i]] until SortCards slides it into that slot; null
		/// means there is nothing to sort.
		/// </summary>
		int[] _cardFakeIndex;

		/// <summary>
		/// Set from the start of SendCardsToTable until its last tween ends; TryCollectCards only
		/// interrupts while it is set.
		/// </summary>
		bool _bIsSendingCardNow;

		Point3DController _3Dctr;

		/// <summary>
		/// Resting local position of each card, captured once in Init.
		/// </summary>
		Vector3[] _cardOriginPosition;

		/// <summary>
		/// Per-card rotate, first-half move and second-half move tweens from TweenFly, kept so
		/// ClearCardTweens can kill them.
		/// </summary>
		Tweener[] _cardTurnTWs;
		Tweener[] _cardJumpTWs;
		Tweener[] _cardJumpDelayTWs;

		/// <summary>
		/// Running peek or throw coroutine for card 3; it is stopped before a new one starts.
		/// </summary>
		Coroutine _cardFourthCor;

		/// <summary>
		/// Set when the fourth card is clicked, so the peek wait does not fly the card back.
		/// </summary>
		bool _bIsDragCardClick;

		Tweener[] _cardXipaiTWs;
		Coroutine _cardXipaiCor;

		private static float _CARD_TURN_DELAYTIME_ = 0.2f;
		private static float _CARD_TURN_TIME_ = 0.25f;
		private static float _CARD_FLY_TIME_ = 0.5f;
		private static float _CARD_TURN_AXIS_X_ = -0.06f;
		private static float _CARD_TURN_AXIS_Y_ = -0.06f;
		private static float _CARD_TURN_AXIS_Z_ = -0.06f;
		/// <summary>
		/// Z step between cards in a collapsed pile; with _index 2 and slot 1 the offset is
		/// (2*4+1)*-0.0023 = -0.0207.
		/// </summary>
		private static float _CARD_OFFSET_AXIS_Z_ = -0.0023f;
		/// <summary>
		/// Added twice to a flight midpoint, which shifts it by -0.7 on Z.
		/// </summary>
		private static float _CARD_FLY_OFFSET_AXIS_Z_ = -0.35f;
		/// <summary>
		/// Z step between cards while SortCards slides them.
		/// </summary>
		private static float _CARD_SORT_OFFSET_AXIS_Z_ = -0.02f;

		private static float _CARD_FOURTH_FLY_CACHE_TIME_ = 0.2f;
		private static float _CARD_FOURTH_FLY_FACE_TIME_ = 0.5f;

		private static float _CARD_FOURTH_WAIT_CLICK_TIME_ = 2f;
		private static float _CARD_FOURTH_WAIT_FOR_FLY_TIME_ = 0.3f;
		private static float _CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_ = 0.1f;
		private static float _CARD_FOURTH_CLICK_SHOW_IN_TABLE_TIME_ = 1f;
		private static float _CARD_FOURTH_CLICK_FLY_BACK_TIME_ = 0.5f;

		private static float _CARD_XIPAI_COUNT_ = 4f;

		/// <summary>
		/// Marks the click, stops the waiting peek coroutine so it cannot fly the card back, and
		/// asks the controller to send the request to show the last card.
		/// </summary>
		private void FourthCardClick()
		{
			_bIsDragCardClick = true;

            if (_cardFourthCor != null)
                StopCoroutine (_cardFourthCor);

            _3Dctr.SendShowLastCardRequest();
		}

		/// <summary>
		/// Throws card 3 onto the table spot, plays the flight effect, holds the card there, then
		/// flies it back into the hand; _cardFourthCor is cleared only when the whole sequence
		/// ends.
		/// </summary>
		private IEnumerator FourthCardClickChengPeek()
		{
			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_);

			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_THROW_CARD));
			// Arc midpoint halfway between the card's current position and the table spot.
			Vector3 flyPst = (m_CardFourthFlyBackTf.localPosition + m_Cards[3].transform.localPosition) / 2;
			TweenFly (3, 
			    true, 
			    flyPst, 
			    m_CardFourthFlyBackTf.localPosition, 
			    m_CardFourthFlyBackTf.localRotation.eulerAngles, 
			    _CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_);

			// 展示背面的丢牌轨迹
			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_TO_TABLE_TIME_ - 0.4f);
			if (m_CardFlyTableEffect != null)
				m_CardFlyTableEffect.Play ();

			if (m_CardFlyTableEffect != null)
				m_CardFlyTableEffect.gameObject.SetActive (true);
			
			yield return new WaitForSeconds(0.4f);

			// 等待一小会儿
			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_SHOW_IN_TABLE_TIME_);

			// 恢复原样
			if (m_CardFlyTableEffect != null)
			{
				m_CardFlyTableEffect.Stop ();
				m_CardFlyTableEffect.gameObject.SetActive (false);
			}
			
			// The nested yield runs the return flight inside this coroutine, so stopping
			// _cardFourthCor also stops the return.
			yield return FourthCardClickFlyBack();

			_cardFourthCor = null;
		}

		/// <summary>
		/// Arcs card 3 back to its slot with zero rotation, through a point halfway between the
		/// table spot and its current position, then snaps it face up and lets SortCards reorder
		/// the hand if a display order is pending.
		/// </summary>
		private IEnumerator FourthCardClickFlyBack()
		{
			Vector3 flyPst = (m_CardFourthFlyBackTf.localPosition + m_Cards[3].transform.localPosition) / 2;
            TweenFly (3, 
                true, 
                flyPst, 
                _cardOriginPosition[3], 
                Vector3.zero, 
                _CARD_FOURTH_CLICK_FLY_BACK_TIME_);

			yield return new WaitForSeconds(_CARD_FOURTH_CLICK_FLY_BACK_TIME_);

			ShowCardsFaceUp(3, 1);

			SortCards();
		}

		/// <summary>
		/// Acts only while a deal is animating. It kills the deal tweens; if some slots already
		/// count as dealt, it snaps that many cards from the cache and returns false, otherwise it
		/// collapses the cards at once at worldPosition and returns true. Outside a deal it returns
		/// false and changes nothing.
		/// </summary>
		internal bool TryCollectCards(int index, Vector3 worldPosition)
		{
			if (_bIsSendingCardNow)
			{
				ClearCardTweens();
				if (_curSendedCard > 0)
				{
					SetHandCards(_cardHandCache, _curSendedCard);
					return false;
				}
				FlyCardsToPoint(index, worldPosition, false);
				return true;
			}
			return false;
		}

		internal void SetIndex(int index)
		{
			_index = index;
		}

		internal void DeactivateCards()
		{
			if (m_Cards != null)
			{
				for (int i = 0; i < m_Cards.Length; i++)
				{
					m_Cards[i].SetActive(false);
				}
			}
		}

		internal void ActivateObject()
		{
			gameObject.SetActive(true);
		}

		internal void HideObject()
		{
			gameObject.SetActive(false);
		}

		internal void ShowAllCards()
		{
			if (m_Cards != null)
			{
				for (int i = 0; i < m_Cards.Length; i++)
				{
					m_Cards[i].SetActive(true);
				}
			}
		}

		/// <summary>
		/// Needs exactly four cards. Tweens are cleared first, and the coroutine starts only while
		/// the object is active, because Unity does not start coroutines on inactive objects.
		/// </summary>
		internal void StartXipai()
		{
			if (m_Cards == null || m_Cards.Length != 4)
			{
				return;
			}

			// 启动洗牌的逻辑
			// 先把他们的Corutine和Tween全部关掉
			ClearCardTweens();

			if (gameObject.activeSelf)
			{
				_cardXipaiCor = StartCoroutine(CardXipai());
			}
		}

		/// <summary>
		/// After a 3 second hold (six fly times) and a 0.1 second pause, cards 0 and 3 swap places
		/// along offset arcs. After each pass they snap back to their captured start, so the
		/// shuffle ends where it began. Then all cards hide and the controller reveals four fake
		/// cards.
		/// </summary>
		IEnumerator CardXipai()
		{
			// 转起来
			for (int i = 0; i < 4; i++)
			{
				m_Cards[i].SetActive(true);
			}

			yield return new WaitForSeconds(_CARD_FLY_TIME_ * 6);

			Vector3 rtLeft = m_Cards[0].transform.localRotation.eulerAngles;
			Vector3 rtRight = m_Cards[3].transform.localRotation.eulerAngles;

			Vector3 c0Pst = m_Cards[0].transform.localPosition;
			Vector3 c3Pst = m_Cards[3].transform.localPosition;

			yield return new WaitForSeconds(0.1f);

			Vector3 c0TgPst = c0Pst + m_CardXipaiOffsetPst;
			Vector3 c3TgPst = c3Pst - m_CardXipaiOffsetPst;

			// _CARD_XIPAI_COUNT_ is a float, so count runs 0, 1, 2 and 3 below 4f, which gives
			// four passes.
			for (int count = 0; count < _CARD_XIPAI_COUNT_; count++)
			{
				TweenFly(0, false, c0TgPst, c3Pst, rtLeft, m_CardXipaiTime);
				TweenFly(3, false, c3TgPst, c0Pst, rtRight, m_CardXipaiTime);
				yield return new WaitForSeconds(m_CardXipaiTime);

				m_Cards[0].transform.localRotation = Quaternion.Euler(rtLeft);
				m_Cards[3].transform.localRotation = Quaternion.Euler(rtRight);

				m_Cards[0].transform.localPosition = c0Pst;
				m_Cards[3].transform.localPosition = c3Pst;
			}

			for (int i = 0; i < 4; i++)
			{
				m_Cards[i].SetActive(false);
			}

			_3Dctr.RevealFakeCards(4);
		}

		/// <summary>
		/// Peek sequence for card 3. After a short wait the card glides to the close pose (mid and
		/// target are the same point, so this is a single move), then jumps to the final pose. The
		/// drag UI shows for two seconds, then hides, and the card flies back if no click came.
		/// Without m_CardFourthFlyToMeTf the sequence only clears the coroutine reference.
		/// </summary>
		IEnumerator FourthCardWaitClick()
		{
			yield return new WaitForSeconds(_CARD_FOURTH_FLY_CACHE_TIME_);

			if (m_CardFourthFlyToMeTf != null)
			{
				TweenFly(3,
				    true,
				    m_CardFourthFlyToMeCloseTf.localPosition,
				    m_CardFourthFlyToMeCloseTf.localPosition,
				    m_CardFourthFlyToMeCloseTf.localRotation.eulerAngles,
				    _CARD_FOURTH_FLY_FACE_TIME_);
				yield return new WaitForSeconds(_CARD_FOURTH_FLY_FACE_TIME_);

				// A zero duration makes this a jump to the final peek pose.
				TweenFly(3,
				    true,
				    m_CardFourthFlyToMeTf.localPosition,
				    m_CardFourthFlyToMeTf.localPosition,
				    m_CardFourthFlyToMeTf.localRotation.eulerAngles,
				    0f);

				if (m_CardDragScp != null) {
					m_CardDragScp.RevealCard ();
				}
				yield return new WaitForSeconds(_CARD_FOURTH_WAIT_CLICK_TIME_);

	            if (m_CardDragScp != null)
	                m_CardDragScp.HideCard();

				if (!_bIsDragCardClick)
				{
					yield return FourthCardClickFlyBack();
				}
			}

			_cardFourthCor = null;
		}

		/// <summary>
		/// Runs once per object, since any _index other than -1 returns early. It sizes the arrays
		/// to m_Cards, records the origin positions, and clears onClick before adding the handler
		/// so handlers cannot stack.
		/// </summary>
		internal void Init(int id, Point3DController m3DctrScp)
		{
			if (_index != -1) return;
			
			_index = id;
            
			_cardOriginPosition = new Vector3[m_Cards.Length];
            
			_cardTurnTWs = new Tweener[m_Cards.Length];
			_cardJumpTWs = new Tweener[m_Cards.Length];
			_cardJumpDelayTWs = new Tweener[m_Cards.Length];
            
			_curSendedCard = 0;
			_3Dctr = m3DctrScp;
            
			for (int i = 0; i < _cardOriginPosition.Length; i++)
			{
				_cardOriginPosition[i] = m_Cards[i].transform.localPosition;
			}
            
			// 给第四张牌的拖拽添加点击事件
			if (m_CardDragScp != null)
			{
				m_CardDragScp.HideCard();
				m_CardDragScp.onClick = null;
				m_CardDragScp.onClick += () => FourthCardClick();
			}
            
			_bIsDragCardClick = false;
		}

		/// <summary>
		/// Snaps the hand without animation. count is clamped to the card count, so 7 with four
		/// cards becomes 4. Null cards reuse the cache face up, or show backs when nothing is
		/// cached. Otherwise the new values are cached and every given card is shown face up,
		/// whatever count says.
		/// </summary>
		internal void SetHandCards(int[] cards, int count)
		{
			count = Mathf.Clamp(count, 0, m_Cards.Length);
			if (_curSendedCard != count)
			{
				_3Dctr.HideFakeCards(count);
				_curSendedCard = count;
			}

			if (cards == null)
			{
				if (_cardHandCache != null)
				{
					SetCardMeshes(_cardHandCache);
					ShowCardsFaceUp(0, count);
				}
				else
				{
					ShowCardsBack(0, count);
				}
			}
			else
			{
				_cardHandCache = cards.Clone() as int[];
				SetCardMeshes(cards);
				ShowCardsFaceUp(0, cards.Length);
			}
		}

		/// <summary>
		/// Flips a clamped range face down. Delays use the absolute slot, so startIndex 1 and count
		/// 2 give delays of 0.2 and 0.4, and the last flip ends at 0.65s, when the range is snapped
		/// to backs. _curSendedCard takes the count before clamping.
		/// </summary>
		internal void TurnCardsOverRange(int startIndex, int count, bool animate)
		{
			ClearCardTweens();

			_curSendedCard = count;
			startIndex = Mathf.Clamp(startIndex, 0, m_Cards.Length - 1);
			count = Mathf.Clamp(count, 0, m_Cards.Length - startIndex);

			if (animate)
			{
				Tweener lastTween = null;
				for (int i = startIndex; i < startIndex + count; i++)
				{
					// The midpoint uses fixed Y and Z, so each card lifts to the same height and
					// depth while keeping its own X.
					Vector3 midPst = new Vector3(_cardOriginPosition[i].x + _CARD_TURN_AXIS_X_, _CARD_TURN_AXIS_Y_, _CARD_TURN_AXIS_Z_);
					float delay = _CARD_TURN_DELAYTIME_ * i;
					lastTween = TweenFly(i, true, midPst, _cardOriginPosition[i], m_CardClosRotation, _CARD_TURN_TIME_, delay);
				}
				lastTween.OnComplete(() => ShowCardsBack(startIndex, count));
			}
			else
			{
				ShowCardsBack(startIndex, count);
			}
		}

		/// <summary>
		/// Deals a clamped range from wherever the cards are into their slots, face down. When
		/// fromStart is false, the first three cached cards are snapped in first. Each card's delay
		/// is startDelay + interval * order, so with 0.1 and 0.15 three cards leave at 0.1, 0.25
		/// and 0.4s, and each one calls HideFakeCards(1) as it is scheduled.
		/// </summary>
		internal void SendCardsToTable(bool fromStart, int startIndex, int count, bool animate, float startDelay, float interval, bool showFaceUp = false, bool peekFourth = false)
		{
			ClearCardTweens();

			if (!fromStart)
			{
				SetHandCards(_cardHandCache, 3);
			}

			_bIsSendingCardNow = true;

			startIndex = Mathf.Clamp(startIndex, 0, m_Cards.Length - 1);
			count = Mathf.Clamp(count, 0, m_Cards.Length - startIndex);
			_curSendedCard = startIndex + count;

			if (animate)
			{
				float order = 0f;
				Tweener lastTween = null;
				Vector3 flyPst = Vector3.zero;
				for (int i = startIndex; i < startIndex + count; i++, order++)
				{
					// Arc through the midpoint of the current and slot positions, shifted by -0.7
					// on Z.
					flyPst = (m_Cards[i].gameObject.transform.localPosition + _cardOriginPosition[i]) / 2f;
					flyPst.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2f;
					float delay = interval * order + startDelay;
					_3Dctr.HideFakeCards(1);
					lastTween = TweenFly(i, true, flyPst, _cardOriginPosition[i], m_CardClosRotation, _CARD_TURN_TIME_, delay, SoundIds2.DOMINO_SEND_CARD);
				}
				// When the last card lands, the reveal range becomes slots 0 to 2 for any start
				// other than 3, or slot 3 alone. That range is then turned face up with sound or
				// snapped to backs, and the sending flag clears.
				lastTween.OnComplete(() =>
				{
					if (startIndex != 3)
					{
						startIndex = 0;
						count = 3;
					}
					else
					{
						startIndex = 3;
						count = 1;
					}

					if (showFaceUp)
						DealCardsWithSound(startIndex, count, animate, peekFourth);
					else
						ShowCardsBack(startIndex, count);

					_bIsSendingCardNow = false;
				});
			}
			else
			{
				_3Dctr.HideFakeCards(count);
				if (showFaceUp)
					ShowCardsFaceUp(startIndex, count);
				else
					ShowCardsBack(startIndex, count);
				_bIsSendingCardNow = false;
			}
		}

		/// <summary>
		/// Builds the display order _cardFakeIndex and shows the cards in that order, while caching
		/// the real order for SortCards. With no cache, each position swaps with a random one. With
		/// a cache, each new value swaps its entry with the slot where that value was cached. For
		/// example, an order of [2,0,1,3] puts cards[2] on slot 0.
		/// </summary>
		internal void ShuffleHandCards(int[] cards)
		{
			int length = cards.Length;
			_cardFakeIndex = new int[length];
			for (int i = 0; i < length; i++)
			{
				_cardFakeIndex[i] = i;
			}

			if (_cardHandCache == null)
			{
				int swapIndex = 0;
				int temp = 0;
				for (int i = 0; i < length; i++)
				{
					swapIndex = Random.Range(0, length);
					temp = _cardFakeIndex[swapIndex];
					_cardFakeIndex[swapIndex] = _cardFakeIndex[i];
					_cardFakeIndex[i] = temp;
				}
			}
			else
			{
				int temp = 0;
				for (int i = 0; i < length; i++)
				{
					for (int j = 0; j < _cardHandCache.Length; j++)
					{
						if (_cardHandCache[j] == cards[i])
						{
							temp = _cardFakeIndex[i];
							_cardFakeIndex[i] = _cardFakeIndex[j];
							_cardFakeIndex[j] = temp;
							break;
						}
					}
				}
			}

			int[] shownCards = new int[length];
			for (int i = 0; i < length; i++)
			{
				shownCards[i] = cards[_cardFakeIndex[i]];
			}
			SetCardMeshes(shownCards);
			_cardHandCache = cards.Clone() as int[];
		}

		/// <summary>
		/// Gathers all cards into a pile at worldPosition, converted into the cards' parent space.
		/// Cards go from last to first with delay 0.2*i, and any card within 0.0357 of its pile
		/// spot is snapped instead of flown. The first tween created belongs to the highest
		/// animated slot, which has the largest delay and ends last, so its completion runs
		/// CollapseCards; if no card was animated, the pile collapses at once.
		/// </summary>
		internal void FlyCardsToPoint(int index, Vector3 worldPosition, bool animate)
		{
			ClearCardTweens();

			_cardFakeIndex = null;
			_cardHandCache = null;

			Transform parentTf = m_Cards[0].transform.parent;
			Vector3 localTarget = parentTf.InverseTransformPoint(worldPosition);
			// The pile rotation copies the parent's local rotation but uses the face-down Y.
			Vector3 rotation = parentTf.localRotation.eulerAngles;
			rotation.y = m_CardClosRotation.y;

			if (animate)
			{
				Vector3 targetPst = localTarget;
				Tweener firstTween = null;
				Tweener tween = null;
				for (int i = m_Cards.Length - 1; i >= 0; i--)
				{
					targetPst = localTarget;
					targetPst.z += _CARD_OFFSET_AXIS_Z_ * (_index * 4 + i);

					Vector3 flyPst;
					if (Vector3.Distance(m_Cards[i].transform.localPosition, targetPst) > 0.0357f)
					{
						flyPst = (m_Cards[i].transform.localPosition + targetPst) / 2f;
						flyPst.z += _CARD_FLY_OFFSET_AXIS_Z_ * 2f;
					}
					else
					{
						m_Cards[i].transform.localPosition = targetPst;
						continue;
					}

					float delay = _CARD_TURN_DELAYTIME_ * i;
					tween = TweenFly(i, true, flyPst, targetPst, rotation, _CARD_FLY_TIME_, delay);
					if (firstTween == null)
					{
						firstTween = tween;
					}
				}
				if (firstTween != null)
					firstTween.OnComplete(() => CollapseCards(index, localTarget, rotation));
				else
					CollapseCards(index, localTarget, rotation);
			}
			else
			{
				CollapseCards(index, localTarget, rotation);
			}

			_curSendedCard = 0;
			_cardHandCache = null;
		}

		/// <summary>
		/// With no cached hand, sets meshes from a four-value array that holds only cardValue, in
		/// slot 3. throwToTable resets the peek state, snaps card 3 to the other-player pose when
		/// fromSelf is false, and runs the throw sequence. Otherwise card 3 is flipped face up with
		/// peekFourth off, so it never starts the peek wait.
		/// </summary>
		internal void ShowFourthCard(int cardValue, bool animate, bool throwToTable, bool fromSelf)
		{
			if (_cardHandCache == null || _cardHandCache.Length == 0)
			{
				int[] cards = new int[4];
				cards[3] = cardValue;
				SetCardMeshes(cards);
			}

			if (throwToTable)
			{
				if (m_CardDragScp != null)
				{
					m_CardDragScp.HideCard();
				}

				_bIsDragCardClick = false;

				if (_cardFourthCor != null)
					StopCoroutine(_cardFourthCor);

				if (!fromSelf)
				{
					m_Cards[3].transform.localPosition = m_CardFourthFlyOtherPlayerTf.localPosition;
					m_Cards[3].transform.localRotation = m_CardFourthFlyOtherPlayerTf.localRotation;
				}

				_cardFourthCor = StartCoroutine(FourthCardClickChengPeek());
			}
			else
			{
				DealCardsWithSound(3, 1, animate, false);
			}
		}

		/// <summary>
		/// Caches a copy of cards, sets the meshes, and turns every given card face up starting
		/// from slot 0.
		/// </summary>
		internal void SetHandAndShow(int[] cards, bool animate)
		{
			ClearCardTweens();
			_cardHandCache = cards.Clone() as int[];
			SetCardMeshes(_cardHandCache);
			DealCardsWithSound(0, _cardHandCache.Length, animate, false);
		}

		/// <summary>
		/// Turns a clamped range face up. When animated, a range starting at 0, or any range
		/// without peekFourth, plays the flip sound and staggers the flips, ending with a snap and
		/// SortCards. A later start with peekFourth starts the peek wait instead. When not
		/// animated, it snaps the range face up without sorting.
		/// </summary>
		internal void DealCardsWithSound(int startIndex, int count, bool animate, bool peekFourth = false)
		{
			ClearCardTweens();

			startIndex = Mathf.Clamp(startIndex, 0, m_Cards.Length - 1);
			count = Mathf.Clamp(count, 0, m_Cards.Length - startIndex);
			_curSendedCard = startIndex + count;

			if (animate)
			{
				if (startIndex == 0 || !peekFourth)
				{
					LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_FLIPPING_CARDS));

					Tweener lastTween = null;
					for (int i = startIndex; i < startIndex + count; i++)
					{
						Vector3 midPst = new Vector3(_cardOriginPosition[i].x + _CARD_TURN_AXIS_X_, _CARD_TURN_AXIS_Y_, _CARD_TURN_AXIS_Z_);
						float delay = _CARD_TURN_DELAYTIME_ * i;
						lastTween = TweenFly(i, true, midPst, _cardOriginPosition[i], m_CardOpenRotation, _CARD_TURN_TIME_, delay);
					}
					lastTween.OnComplete(() =>
					{
						ShowCardsFaceUp(startIndex, count);
						SortCards();
					});
				}
				else
				{
					if (_cardFourthCor != null)
						StopCoroutine(_cardFourthCor);

					_cardFourthCor = StartCoroutine(FourthCardWaitClick());
				}
			}
			else
			{
				ShowCardsFaceUp(startIndex, count);
			}
		}

		/// <summary>
		/// Snaps all cards into a Z-stacked pile using _index and resets scale to 1 on objects
		/// whose name ends in 0. It then hides the cards and lets the controller show four fake
		/// cards in their place.
		/// </summary>
		private void CollapseCards(int index, Vector3 position, Vector3 rotation)
		{
			Vector3 targetPst = position;
			for (int i = m_Cards.Length - 1; i >= 0; i--)
			{
				targetPst = position;
				targetPst.z += _CARD_OFFSET_AXIS_Z_ * (_index * 4 + i);
				m_Cards[i].transform.localPosition = targetPst;
				m_Cards[i].transform.localRotation = Quaternion.Euler(rotation);
				if (gameObject.name.EndsWith("0"))
				{
					m_Cards[i].transform.localScale = Vector3.one;
				}
				m_Cards[i].SetActive(false);
			}

			_3Dctr.RevealFakeCards(4);
			HideCirclePoint();
		}

		/// <summary>
		/// Slot i gets the controller's mesh for cards[i]; slots past cards.Length keep their
		/// current mesh.
		/// </summary>
		private void SetCardMeshes(int[] cards)
		{
			for (int i = 0; i < cards.Length; i++)
			{
				m_Cards[i].GetComponent<MeshFilter>().mesh = _3Dctr.GetCardMeshForValue(cards[i]);
			}
		}

		/// <summary>
		/// Snaps the range to its slots in the open rotation, scaling cards to 1.3 when the
		/// object's name ends in 0, then refreshes the point circle.
		/// </summary>
		private void ShowCardsFaceUp(int startIndex, int count)
		{
			if (m_Cards != null)
			{
				for (int i = startIndex; i < startIndex + count; i++)
				{
					m_Cards[i].SetActive(true);
					m_Cards[i].GetComponent<Transform>().localRotation = Quaternion.Euler(m_CardOpenRotation);
					m_Cards[i].GetComponent<Transform>().localPosition = _cardOriginPosition[i];
					if (gameObject.name.EndsWith("0"))
					{
						m_Cards[i].GetComponent<Transform>().localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
				}
				ShowCirclePoint();
			}
		}

		/// <summary>
		/// Same snapping as ShowCardsFaceUp but in the closed rotation, and the point circle is
		/// hidden.
		/// </summary>
		private void ShowCardsBack(int startIndex, int count)
		{
			if (m_Cards != null)
			{
				for (int i = startIndex; i < startIndex + count; i++)
				{
					m_Cards[i].SetActive(true);
					m_Cards[i].GetComponent<Transform>().localRotation = Quaternion.Euler(m_CardClosRotation);
					m_Cards[i].GetComponent<Transform>().localPosition = _cardOriginPosition[i];
					if (gameObject.name.EndsWith("0"))
					{
						m_Cards[i].GetComponent<Transform>().localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
				}
				HideCirclePoint();
			}
		}

		/// <summary>
		/// Slides card i to the slot of _cardFakeIndex[i], each a further -0.02 on Z; mid equals
		/// target, so each is one straight move. When the last tween ends, OnSortCardsComplete sets
		/// the meshes back to cached order and snaps every card to its own slot, so each value
		/// stays where it landed.
		/// </summary>
		private void SortCards()
		{
			if (_cardFakeIndex == null)
			{
				return;
			}

			Vector3 targetPst = Vector3.zero;
			Tweener lastTween = null;
			for (int i = 0; i < _cardFakeIndex.Length; i++)
			{
				targetPst = _cardOriginPosition[_cardFakeIndex[i]];
				targetPst.z += _CARD_SORT_OFFSET_AXIS_Z_ * i;
				lastTween = TweenFly(i, true, targetPst, targetPst, m_CardOpenRotation, _CARD_FLY_TIME_);
			}
			lastTween.OnComplete(OnSortCardsComplete);
		}

		private void OnSortCardsComplete()
		{
			SetCardMeshes(_cardHandCache);
			ShowCardsFaceUp(0, _cardFakeIndex.Length);
		}

		/// <summary>
		/// Needs at least three cached values. Each value adds its tens digit and its ones digit,
		/// and each total is taken mod 10. For example, 23 and 45 give 2+3+4+5 = 14, shown as 4,
		/// with a material picked by the controller for that point.
		/// </summary>
		private void ShowCirclePoint()
		{
			if (_cardHandCache == null || _cardHandCache.Length < 3)
			{
				return;
			}

			if (m_CircleRootGo != null)
			{
				m_CircleRootGo.SetActive(true);
			}

			int point = 0;
			if (m_CircleLeftText != null)
			{
				for (int i = 0; i < 2; i++)
				{
					point += _cardHandCache[i] / 10 + _cardHandCache[i] % 10;
				}
				point %= 10;
				m_CircleLeftText.gameObject.transform.parent.GetComponent<MeshRenderer>().material = _3Dctr.GetMaterialByValue(point);
				m_CircleLeftText.text = point.ToString();
			}

			point = 0;
			if (m_CircleRightText != null)
			{
				for (int i = 2; i < _cardHandCache.Length; i++)
				{
					point += _cardHandCache[i] / 10 + _cardHandCache[i] % 10;
				}
				point %= 10;
				m_CircleRightText.gameObject.transform.parent.GetComponent<MeshRenderer>().material = _3Dctr.GetMaterialByValue(point);
				m_CircleRightText.text = point.ToString();
			}
		}

		private void HideCirclePoint()
		{
			if (m_CircleRootGo != null)
			{
				m_CircleRootGo.SetActive(false);
			}
		}

		/// <summary>
		/// Rotates the card over the whole time while moving it to midPosition in the first half
		/// and, if different, on to targetPosition in the second half. For example, time 0.5 and
		/// delay 0.4 rotate from 0.4 to 0.9s, move to mid from 0.4 to 0.65s and on to target from
		/// 0.65 to 0.9s. It returns the tween that ends last, which is the second move, or the
		/// rotation when there is no second move.
		/// </summary>
		Tweener TweenFly(int cardIndex, 
		                 bool enlargeOnStart,
		                 Vector3 midPosition, 
		                 Vector3 targetPosition, 
		                 Vector3 targetRotation, 
		                 float  time,
		                 float  delay = 0.0f, 
		                 SoundIds2 sound = SoundIds2.DOMINO_NONE)
		{

			float halfTime = time / 2f;
			var ease = Ease.InQuad;
			
			m_Cards[cardIndex].SetActive(true);
			_cardTurnTWs[cardIndex] = m_Cards[cardIndex].transform.DOLocalRotate(targetRotation, time, RotateMode.Fast)
                .SetEase(ease).SetDelay(delay);
			_cardJumpTWs[cardIndex] = m_Cards[cardIndex].transform.DOLocalMove(midPosition, halfTime).SetEase(ease).SetDelay(delay)
                .OnStart( () => 
				{
					if (enlargeOnStart && gameObject.name.EndsWith("0")) 
						m_Cards[cardIndex].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					
					if (sound != SoundIds2.DOMINO_NONE) 
						LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(sound));
				});
			
			if (midPosition != targetPosition)
			{
				_cardJumpDelayTWs[cardIndex] = m_Cards[cardIndex].transform.DOLocalMove(targetPosition, halfTime).SetEase(ease).SetDelay(delay + halfTime);
				return _cardJumpDelayTWs[cardIndex];
			}
            
			return _cardTurnTWs[cardIndex];
		}

		/// <summary>
		/// Resets the peek state, hides the drag UI, stops both coroutines and stops the table
		/// effect. Every stored tween is killed without completing, so pending OnComplete callbacks
		/// from earlier deals, flips or sorts never run.
		/// </summary>
		internal void ClearCardTweens()
		{
			_bIsDragCardClick = false;
            
			if (m_CardDragScp != null) {
				m_CardDragScp.HideCard ();
			}
            
			if (_cardFourthCor != null)
			{
				StopCoroutine (_cardFourthCor);
				_cardFourthCor = null;
			}
            
			// 关掉所有的TW和COR动画
			if (_cardTurnTWs != null)
			{
				for (int i = 0; i < _cardTurnTWs.Length; i++)
				{
					if (_cardTurnTWs[i] != null)
					{
						_cardTurnTWs[i].Kill(false);
						_cardTurnTWs[i] = null;
					}
				}
			}
            
			if (_cardJumpTWs != null)
			{
				for (int i = 0; i < _cardJumpTWs.Length; i++)
				{
					if (_cardJumpTWs[i] != null)
					{
						_cardJumpTWs[i].Kill(false);
						_cardJumpTWs[i] = null;
					}
				}
			}
            
			if (_cardJumpDelayTWs != null){
				for (int i = 0; i < _cardJumpDelayTWs.Length; i++) {
					if (_cardJumpDelayTWs[i] != null) {
						_cardJumpDelayTWs[i].Kill (false);
						_cardJumpDelayTWs[i] = null;
					}
				}
			}

			if (_cardXipaiCor != null)
			{
				StopCoroutine(_cardXipaiCor);
				_cardXipaiCor = null;
			}

			if (_cardXipaiTWs != null)
			{
				for (int i = 0; i < _cardXipaiTWs.Length; i++)
				{
					if (_cardXipaiTWs[i] != null)
					{
						_cardXipaiTWs[i].Kill(false);
						_cardXipaiTWs[i] = null;
					}
				}
			}

			if (m_CardFlyTableEffect != null)
			{
				m_CardFlyTableEffect.Stop();
				m_CardFlyTableEffect.gameObject.SetActive(false);
			}
		}

	}

}
