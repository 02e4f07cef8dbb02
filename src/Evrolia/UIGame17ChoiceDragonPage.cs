/*
 * Runs the dragon-choice page. Start binds each item that has a RectTransform to OnDragonClick
 * with its array index. A click sends the chosen item's object name to UIGame17Root and locks
 * further clicks. showSelectDragonPage later looks up the server's wild name among the item names
 * and schedules onShown. _curIndex is the shared selection: Update passes it to every item's
 * AnimateFanFrame each frame, and it fires the pending onShown once GameTiming.MediumDelay has
 * passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>The choose-dragon page of the free game; each dragon item is named by its wild symbol.</summary>
    internal sealed class UIGame17ChoiceDragonPage : MonoBehaviour
    {
        /// <summary>
        /// IndexOf matches wild names against these GameObject names, and the array index is the
        /// value Start binds to each item's click.
        /// </summary>
        [SerializeField] private ViewForDragonsItem[] m_DragonItems;
        [SerializeField] private Text m_BonusGameText;

        /// <summary>
        /// Index of the selected item; it stays 0 until a click or a matching wild name sets it,
        /// and SetBonusGame does not reset it.
        /// </summary>
        private int _curIndex;
        private bool _chosen;
        private Action _onShown;
        /// <summary>
        /// Time.time at which _onShown fires; -1 means nothing is pending, and Update sets it back
        /// to -1 before invoking.
        /// </summary>
        private float _onShownTime = -1f;

        private void Start()
        {
            if (m_DragonItems == null)
            {
                return;
            }
            for (int i = 0; i < m_DragonItems.Length; i++)
            {
                // Items without a RectTransform get no click binding, which matches Update
                // skipping them.
                if (m_DragonItems[i] != null && m_DragonItems[i].GetComponent<RectTransform>() != null)
                {
                    m_DragonItems[i].Bind(i, OnDragonClick);
                }
            }
        }

        internal void SetBonusGame(int times)
        {
            // The only place the lock is cleared, so clicks stay ignored after a choice or a
            // showSelectDragonPage until this runs.
            _chosen = false;
            if (m_BonusGameText != null)
            {
                m_BonusGameText.text = times.ToString();
            }
        }

        // onShown runs once the chosen dragon has been seen.
        internal void showSelectDragonPage(string wildName, Action onShown)
        {
            // The lock is set even when the name is unknown; an unmatched name (IndexOf returns
            // -1) keeps the previous _curIndex, so the fan still shows the earlier pick.
            _chosen = true;
            int index = IndexOf(wildName);
            if (index >= 0)
            {
                _curIndex = index;
            }
            _onShown = onShown;
            // A second call before the delay ends replaces the callback and the time, so only the
            // latest onShown runs.
            _onShownTime = Time.time + GameTiming.MediumDelay;
        }

        private void OnDragonClick(int index)
        {
            UIGame17Root root = UIGame17Root.Instance();
            // Ignored while locked, before the root singleton exists, or for an index outside the
            // array.
            if (_chosen || root == null || m_DragonItems == null || index < 0 || index >= m_DragonItems.Length)
            {
                return;
            }
            // One choice per turn: further taps wait for the server's answer.
            _chosen = true;
            _curIndex = index;
            root.SendSmallGameDragonSelect(m_DragonItems[index].gameObject.name);
        }

        private int IndexOf(string wildName)
        {
            // A null or empty name gives -1; with duplicate item names the first one wins.
            if (m_DragonItems == null || string.IsNullOrEmpty(wildName))
            {
                return -1;
            }
            for (int i = 0; i < m_DragonItems.Length; i++)
            {
                if (m_DragonItems[i] != null && m_DragonItems[i].gameObject.name == wildName)
                {
                    return i;
                }
            }
            return -1;
        }

        private void Update()
        {
            if (m_DragonItems != null)
            {
                foreach (ViewForDragonsItem item in m_DragonItems)
                {
                    // An item without a RectTransform stays put.
                    if (item != null && item.GetComponent<RectTransform>() != null)
                    {
                        item.AnimateFanFrame(_curIndex, Time.deltaTime);
                    }
                }
            }
            if (_onShownTime >= 0f && Time.time >= _onShownTime)
            {
                _onShownTime = -1f;
                // The callback is cleared before it runs, so an onShown that calls
                // showSelectDragonPage again schedules a fresh one instead of having it wiped.
                Action onShown = _onShown;
                _onShown = null;
                if (onShown != null)
                {
                    onShown();
                }
            }
        }
    }
}
