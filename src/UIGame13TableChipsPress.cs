/*
 * Handles pointer presses on a table chip identified by an id set through SetChipIndex. On pointer
 * down it reports the id to onTableChipsPress. mIsClick lets that report fire only once until
 * pointer up resets it. While the pointer is down, a floating box is shown at the pointer's world
 * position, and it is closed again on release.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using Game13;

public class UIGame13TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	// param easyid
	public delegate void PressHandler(int index);
	public PressHandler onTableChipsPress;
	public PressHandler onTableChipsExit;

	private Boolean mIsClick = false;

	private int mEasyId;

	private Boolean mIsMulty;

	//start press
	public void OnPointerDown(PointerEventData eventData)
	{
		// do anything if need
		if (!mIsClick)
		{
			if (onTableChipsPress != null)
			{
				onTableChipsPress(GetChipIndex());
			}
			mIsClick = true;
		}

		// long time press
		if (UIGame13Root.Instance())
		{
			Vector3 _worldPoint = new Vector3();
			var _parentRectTrans = transform.parent.gameObject.GetComponent<RectTransform>();
			// The screen position is converted into a world point on the plane of the parent's
			// RectTransform, using the event's enter camera. The box is shown only if this
			// conversion succeeds.
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_parentRectTrans, eventData.position, eventData.enterEventCamera, out _worldPoint))
			{
				// The held flag passed here is whatever was last set through SetHeldState.
				UIGame13Root.Instance().ShowFloatingBox(GetChipIndex(), false, IsHeld(), _worldPoint);
			}
		}
		
	}

	//end press
	public void OnPointerUp(PointerEventData eventData)
	{
		// Clearing the flag lets the next pointer down report a press again.
		mIsClick = false;

		// do any thing if need
		if (onTableChipsExit!=null)
		{
			onTableChipsExit(GetChipIndex());
		}

		// long time PointerUp
		if (UIGame13Root.Instance())
		{
			UIGame13Root.Instance().CloseFloatingBox();
		}
	}
	
	
	public void SetChipIndex(int value){
		mEasyId = value;
	}

	public int GetChipIndex(){
		return this.mEasyId;
	}

	internal Boolean IsHeld(){
		return this.mIsMulty;
	}

	internal void SetHeldState(Boolean value){
		this.mIsMulty = value;
	}
}
