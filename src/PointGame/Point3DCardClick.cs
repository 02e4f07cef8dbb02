/*
 * Detects double clicks on a Unity object and invokes Clicked when one happens. Clicks count only
 * while armed: Arm or Activate turns counting on, and Disarm or Deactivate turns it off, each
 * clearing any pending first click. The EventSystem calls OnPointerClick through
 * IPointerClickHandler, and HandlePointerClick applies the same timing logic.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PointGame
{
    internal sealed class Point3DCardClick : MonoBehaviour, IPointerClickHandler
    {
        private float doubleClickTime = 0.2f;
        /// <summary>
        /// A value of -1 means no first click is pending, since Time.time is never negative.
        /// </summary>
        private float lastClickTime = -1f;
        internal Action Clicked;
        private bool isArmed;

        internal void Disarm()
        {
            isArmed = false;
            lastClickTime = -1f;
        }

        public void HandlePointerClick(PointerEventData eventData)
        {
            if (isArmed)
            {
                if (lastClickTime == -1f)
                {
                    lastClickTime = Time.time;
                }
                else if (Time.time - lastClickTime <= doubleClickTime)
                {
                    NotifyDoubleClick();
                    lastClickTime = -1f;
                }
                else
                {
                    lastClickTime = Time.time;
                }
            }
        }

        private void RaiseClicked()
        {
            if (Clicked != null)
                Clicked();
        }

        internal void Deactivate()
        {
            isArmed = false;
            lastClickTime = -1f;
        }

        internal void Arm()
        {
            isArmed = true;
            lastClickTime = -1f;
        }

        internal void Activate()
        {
            isArmed = true;
            lastClickTime = -1f;
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isArmed)
            {
                if (lastClickTime == -1f)
                {
                    lastClickTime = Time.time;
                }
                else if (Time.time - lastClickTime <= doubleClickTime)
                {
                    // Example: a first click at 1.00s and a second at 1.15s gives 0.15 <= 0.2, so
                    // Clicked fires. The reset makes a third click start a new pair.
                    NotifyDoubleClick();
                    lastClickTime = -1f;
                }
                else
                {
                    // A second click that comes too late becomes the first click of a new pair.
                    lastClickTime = Time.time;
                }
            }
        }

        private void NotifyDoubleClick()
        {
            if (Clicked != null)
                Clicked();
        }
    }
}
