/*
 * Keeps a dialog's child named Root rotated to match the orientation reported by the shared
 * UIGame6PositionChange singleton. It snaps into place on start and tweens with DOTween when that
 * singleton raises its whirl event. Only one rotation tween is held at a time, and each new
 * rotation first ends the previous one.
 */
using DG.Tweening;
using UnityEngine;
namespace Game6
{
	public class UIGame6DialogBase : MonoBehaviour
	{
		private Tween mRotateTweenBase;
		/// <summary>
		/// Snaps to the current orientation before subscribing, so the dialog is aligned even if no
		/// whirl event follows.
		/// </summary>
		protected void Start()
		{
			this.WhirlRoot(false);
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += new UIGame6PositionChange.HandleUIWhirlDelegate(this.OnWhirl);
		}
		/// <summary>
		/// Repeats the snap and subscription done in Start; each call adds another OnWhirl handler.
		/// </summary>
		protected void SubscribeWhirlEvent()
		{
			this.WhirlRoot(false);
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += new UIGame6PositionChange.HandleUIWhirlDelegate(this.OnWhirl);
		}
		protected void OnDestroy()
		{
			this.StopTween();
		}
		/// <summary>
		/// Orientation type 0 gives 0 degrees and any other value gives 90. Kill(true) completes
		/// the previous tween first, so a new rotation starts from its end angle. The this check
		/// skips all work once Unity has destroyed the component.
		/// </summary>
		protected void WhirlRoot(bool animate)
		{
			this.StopTween();
			if (this != null)
			{
				GameObject gameObject = base.transform.Find("Root").gameObject;
				int curPositionType = (int)LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType;
				float angle;
				if (curPositionType == 0)
				{
					angle = 0f;
				}
				else
				{
					angle = 90f;
				}
				if (!animate)
				{
					gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0f, angle);
				}
				else
				{
					this.mRotateTweenBase = gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, angle), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime, RotateMode.Fast);
				}
			}
		}
		private void OnWhirl()
		{
			this.WhirlRoot(true);
		}
		private void StopTween()
		{
			if (this.mRotateTweenBase != null)
			{
				this.mRotateTweenBase.Kill(true);
				this.mRotateTweenBase = null;
			}
		}
		protected void ResetRotateTween()
		{
			this.StopTween();
		}
		/// <summary>
		/// Behaves the same as WhirlRoot.
		/// </summary>
		protected void ApplyWhirlRotation(bool animate)
		{
			this.StopTween();
			if (this != null)
			{
				GameObject gameObject = base.transform.Find("Root").gameObject;
				int curPositionType = (int)LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType;
				float angle;
				if (curPositionType == 0)
				{
					angle = 0f;
				}
				else
				{
					angle = 90f;
				}
				if (!animate)
				{
					gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0f, angle);
				}
				else
				{
					this.mRotateTweenBase = gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, angle), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime, RotateMode.Fast);
				}
			}
		}
	}
}
