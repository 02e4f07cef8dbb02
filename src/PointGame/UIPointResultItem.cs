/*
 * Fills one result row of rank labels from an int card array, starts an optional particle effect,
 * sets a suit icon from the first card, then shows the row. Both public methods run the same
 * steps, so either can display a result.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PointGame
{
	public class UIPointResultItem : MonoBehaviour
	{
		[SerializeField]
		private Text[] mPokerArray;
		[SerializeField]
		private Image mFlushImage;
		[SerializeField]
		private GameObject mPaticObj;
		private void Start()
		{
		}
		public void ShowResult(int[] cards, int result)
		{
			for (int i = 0; i < this.mPokerArray.Length; i++)
			{
				// Each label slot takes the card at the same index. Slots past the end of the
				// array keep their previous text, and an error is logged once per missing card.
				if (i < cards.Length)
					this.mPokerArray[i].text = CardResources.GetRankText(cards[i]);
				else
					Debug.LogError("数据不一致 ！！！");
			}
			if (this.mPaticObj != null)
			{
				// The particle object is activated before Play is called, because a ParticleSystem
				// on an inactive object does not play.
				this.mPaticObj.SetActive(true);
				ParticleSystem component = this.mPaticObj.GetComponent<ParticleSystem>();
				if (component != null)
					component.Play();
			}
			if (this.mFlushImage != null)
				this.mFlushImage.sprite = CardResources.GetSuitSignSprite(cards[0]);
			base.gameObject.SetActive(true);
		}
		private void OnEnable()
		{
		}
		private void OnDisable()
		{
		}
		public void DisplayResult(int[] cards, int result)
		{
			for (int i = 0; i < this.mPokerArray.Length; i++)
			{
				if (i < cards.Length)
					this.mPokerArray[i].text = CardResources.GetRankText(cards[i]);
				else
					Debug.LogError("数据不一致 ！！！");
			}
			if (this.mPaticObj != null)
			{
				this.mPaticObj.SetActive(true);
				ParticleSystem component = this.mPaticObj.GetComponent<ParticleSystem>();
				if (component != null)
					component.Play();
			}
			if (this.mFlushImage != null)
				this.mFlushImage.sprite = CardResources.GetSuitSignSprite(cards[0]);
			base.gameObject.SetActive(true);
		}
		private void OnDestroy()
		{
			this.mPokerArray = null;
			this.mFlushImage = null;
			this.mPaticObj = null;
		}
	}
}
