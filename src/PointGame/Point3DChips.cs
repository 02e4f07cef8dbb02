/*
 * Shows a seat's chip value as a label plus 3D stacks of pooled MeshFilter chips, and animates
 * part or all of that value flying to target positions. Init or InitController must run first:
 * they create the lists and store the Point3DController, which RefreshChips needs to split a value
 * into heaps of meshes. RefreshChips redraws the resting stacks, and RefreshChipObjects grows or
 * hides the pooled objects and caches each chip's local position. The fly methods lower
 * _curTotalChipsCount first, then start FlyChipsRoutine. That routine builds a separate set of
 * chips for the flown amount, tweens them, and ends in StopFlying, which cleans up and calls the
 * pending callback once.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{


    internal sealed class Point3DChips : MonoBehaviour
    {
        /// <summary>
        /// hasFlown is true when the chips were animated or the animation was stopped, and false
        /// when the value changed at once without a flight.
        /// </summary>
        internal delegate void ChipCallback(bool hasFlown);

        /// <summary>
        /// When set, each chip's step within a stack is randomly scaled on x and y so the stacks
        /// look scattered.
        /// </summary>
        [SerializeField]
        private bool m_IsNeedMessy = false;

        [SerializeField]
        private GameObject m_ChipsPrefab;

        /// <summary>
        /// Step between consecutive chips in one stack; GetChipPositions also uses it to find a
        /// point just above a stack's top chip.
        /// </summary>
        [SerializeField]
        private Vector3 m_CollectOffset;

        /// <summary>
        /// Offset between heaps: heap i is shifted by i times this value, so with the default the
        /// third heap sits at x = -0.34.
        /// </summary>
        [SerializeField]
        private Vector3 m_HeapClipValue = new Vector3(-0.17f, 0, 0);

        [SerializeField]
        private TextMesh m_CheckAndFoldShowText;

        [SerializeField]
        private Text m_UIChipsText;

        [SerializeField]
        private GameObject m_UIChipsRootGo;

        /// <summary>
        /// 当前带有的筹码值
        /// </summary>
        private long _curTotalChipsCount;

        private long[] _chipsValAry;
        /// <summary>
        /// Index of the last displayed heap, or -1 when RefreshChips finds nothing to show.
        /// </summary>
        private int _topGoIndex;
        /// <summary>
        /// 缓存飞行延迟
        /// </summary>
        private float _flyCacheTime = 0.1f;

        /// <summary>
        /// 下注飞行时间
        /// </summary>
        private float _flyTime1 = 0.3f;

        /// <summary>
        /// 收集飞行时间
        /// </summary>
        private float _flyTime2 = 0.5f;

        /// <summary>
        /// 飞行间隔延迟
        /// </summary>
        private float _flyDelay = 0.2f;
        private Point3DController _3DCtr;

        /// <summary>
        /// 每个堆栈的物体集合
        /// </summary>
        private List<List<MeshFilter>> _chipsGoLst;

        /// <summary>
        /// 飞行时为飞行准备的筹码
        /// </summary>
        private List<List<MeshFilter>> _chipsGoForFlyLst;

        /// <summary>
        /// 每个筹码堆栈的坐标集合
        /// </summary>
        private List<List<Vector3>> _chipsPstLst;

        /// <summary>
        /// Holds one world target per flying heap; FlyChipsRoutine indexes it by heap, so it needs
        /// at least as many entries as the flown value splits into.
        /// </summary>
        private Vector3[] _flyTargetPst;
        private Coroutine _flyCor;
        private List<Tweener> _flyTweenerLst;
        /// <summary>
        /// Callback waiting on the running flight; it is cleared as soon as it is invoked, so it
        /// fires at most once.
        /// </summary>
        private ChipCallback _callback;

        /// <summary>
        /// Returns m_CollectOffset unchanged unless messy mode is on, in which case x and y are
        /// each multiplied by a random factor in [-offsetNumber, offsetNumber]; with offset (0,
        /// 0.02, 0), y then lands anywhere from -0.02 to 0.02.
        /// </summary>
        private Vector3 m_GetClipMessyOffset(float offsetNumber = 1)
        {
            var colOffset = m_CollectOffset;
            if (m_IsNeedMessy)
            {
                colOffset.x *= UnityEngine.Random.Range(-offsetNumber, offsetNumber);
                colOffset.y *= UnityEngine.Random.Range(-offsetNumber, offsetNumber);
            }
            return colOffset;
        }

        /// <summary>
        /// Deactivates this object and the UI chip panel and clears the action label.
        /// </summary>
        internal void HideChipsView()
        {
            gameObject.SetActive(false);
            if (m_UIChipsRootGo != null)
            {
                m_UIChipsRootGo.SetActive(false);
            }

            if (m_CheckAndFoldShowText != null)
                m_CheckAndFoldShowText.text = string.Empty;
        }

        internal void HideChipsPanel()
        {
            HideChipsView();
        }

        /// <summary>
        /// 初始化筹码对象
        /// </summary>
        /// <param name="controller"></param>
        internal void Init(Point3DController controller)
        {
            // Resets the value and rebuilds every list. The first heap is seeded with all
            // MeshFilters found under this object, so later lookups of _chipsGoLst[0][0] depend on
            // at least one being present.
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            _3DCtr = controller;

            _chipsGoLst = new List<List<MeshFilter>>();
            _chipsGoForFlyLst = new List<List<MeshFilter>>();
            _chipsPstLst = new List<List<Vector3>>();
            _flyTweenerLst = new List<Tweener>();

            if (m_CheckAndFoldShowText != null)
                m_CheckAndFoldShowText.text = string.Empty;
            var meshFltAry = this.gameObject.GetComponentsInChildren<MeshFilter>();
            _chipsGoLst.Add(new List<MeshFilter>(meshFltAry));
        }

        /// <summary>
        /// Clones the chip prefab under the prefab's own parent and resets its local transform, so
        /// the layout code alone decides where it sits.
        /// </summary>
        private MeshFilter CreateChipFilter()
        {
            var go = Instantiate(m_ChipsPrefab, m_ChipsPrefab.transform.parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = Vector3.one;
            return go.GetComponent<MeshFilter>();
        }

        /// <summary>
        /// Makes heap i of list show the meshes in meshAry[i], creating filters when a heap needs
        /// more and deactivating, not destroying, extra ones. A null list is replaced only locally,
        /// so callers pass their own lists.
        /// </summary>
        private void RefreshChipObjects(Mesh[][] meshAry, List<List<MeshFilter>> list)
        {
            if (meshAry == null)
                return;
            if (list == null)
                list = new List<List<MeshFilter>>();
            for (int i = 0; i < meshAry.Length; i++)
            {
                #region 筹码物体数量相应增加或者减免
                if (list.Count <= i)
                {
                    list.Add(new List<MeshFilter>());
                }
                if (meshAry[i].Length > list[i].Count)
                {
                    for (int j = list[i].Count; j < meshAry[i].Length; j++)
                    {
                        list[i].Add(CreateChipFilter());
                    }
                }
                else
                {
                    for (int j = meshAry[i].Length; j < list[i].Count; j++)
                    {
                        if (list[i][j] != null)
                        {
                            list[i][j].gameObject.SetActive(false);
                        }
                    }
                }
                #endregion

                #region 每个筹码物体对应坐标增加或者减少
                // _chipsPstLst is shared by the resting and flying lists, so flying chips reuse
                // the positions of the displayed stacks; surplus cached positions are trimmed so a
                // shrinking stack drops its upper slots.
                if (_chipsPstLst.Count <= i)
                {
                    _chipsPstLst.Add(new List<Vector3>());
                }
                else if (_chipsPstLst[i].Count > meshAry[i].Length)
                {
                    _chipsPstLst[i].RemoveRange(meshAry[i].Length, _chipsPstLst[i].Count - meshAry[i].Length);
                }
                #endregion

                for (int j = 0; j < meshAry[i].Length; j++)
                {
                    // A chip without a cached slot gets offset * j + heapClip * i and caches it;
                    // with offset (0, 0.01, 0), heap 1, chip 2 lands at (-0.17, 0.02, 0). Reusing
                    // cached slots keeps messy stacks from reshuffling on every refresh.
                    if (_chipsPstLst[i].Count <= j)
                    {
                        list[i][j].transform.localPosition = (m_GetClipMessyOffset() * j) + m_HeapClipValue * i;
                        _chipsPstLst[i].Add(list[i][j].transform.localPosition);
                    }
                    else
                    {
                        list[i][j].transform.localPosition = _chipsPstLst[i][j];
                    }
                    list[i][j].gameObject.SetActive(true);
                    list[i][j].mesh = meshAry[i][j];
                    list[i][j].name = i + "-" + j;
                }
            }
            // Heaps beyond the new heap count are hidden entirely.
            for (int i = meshAry.Length; i < list.Count; i++)
            {
                list[i].ForEach(d => { if (d != null) d.gameObject.SetActive(false); });
            }
        }

        /// <summary>
        /// Runs one flight. It first destroys chips and kills tweens left by any earlier flight,
        /// since a restarted coroutine skips that earlier flight's cleanup.
        /// </summary>
        private IEnumerator FlyChipsRoutine(long flyChipsVal)
        {
            RemoveFlyChips();
            KillFlyTweens();
            // The short wait comes before the stacks are rebuilt.
            yield return new WaitForSeconds(_flyCacheTime);//1.等待
            #region 刷新当前筹码
            GameObject flighGo = null;
            long[] chipsValAry = null;
            Mesh[][] bujuMeshAry = null;
            int chipsTotalCount = _3DCtr.SplitChipsIntoHeapsMeshes(flyChipsVal, out chipsValAry, out bujuMeshAry);
            RefreshChipObjects(bujuMeshAry, _chipsGoForFlyLst);
            // The caller has already lowered _curTotalChipsCount, so the resting stacks now show
            // only what remains while the flying set shows the removed part.
            RefreshChips(_curTotalChipsCount);//筹码面板执行刷新
            #endregion

            #region 对筹码进行动画表演
            if (_chipsGoForFlyLst.Count > 0)
            {
                var targetPst = _chipsGoLst[0][0].transform.InverseTransformPoint(m_CollectOffset);
                var flyDel = 0f;
                for (int i = 0; i < _chipsGoForFlyLst.Count; i++)
                {
                    // Each heap's launches are spread across _flyDelay: with 4 chips, the delays
                    // are 0, 0.05, 0.1 and 0.15 seconds.
                    flyDel = _flyDelay / _chipsGoForFlyLst[i].Count;
                    // Chips are listed bottom to top, so reversing the list makes the top chip
                    // leave first.
                    _chipsGoForFlyLst[i].Reverse();
                    for (int j = 0; j < _chipsGoForFlyLst[i].Count; j++)
                    {
                        flighGo = _chipsGoForFlyLst[i][j].gameObject;
                        _flyTweenerLst.Add(CreateFlyTween(flighGo, _flyTargetPst[i], _flyTime2, flyDel * j));
                    }
                }
                // Waits for the longest possible tween, flight time plus the largest delay: 0.5 +
                // 0.2 seconds.
                yield return new WaitForSeconds(_flyTime2 + _flyDelay);
            }
            #endregion

            if (_callback != null)
            {
                _callback(true);
                _callback = null;
            }

            // Destroys the flown chips and redraws; the callback was cleared above, so StopFlying
            // does not call it a second time.
            StopFlying();
        }

        /// <summary>
        /// Stops any flight, zeroes the value and clears the cached positions, so the next layout
        /// computes fresh, possibly randomized, slots.
        /// </summary>
        internal void ResetChipState()
        {
            StopFlying();
            _curTotalChipsCount = 0;

            _topGoIndex = 0;

            if (m_CheckAndFoldShowText != null)
                m_CheckAndFoldShowText.text = string.Empty;
            _chipsPstLst = new List<List<Vector3>>();
            RefreshChips(0);
        }

        internal void SetActionAndChips(BlindAction action, long chipsVal)
        {
            SetChipsWithAction(action, chipsVal);
        }

        /// <summary>
        /// Sets the label for the action, then replaces the value outright, not additively.
        /// </summary>
        internal void SetChipsWithAction(BlindAction action, long chipsVal)
        {
            ShowActionText(action);
            _curTotalChipsCount = chipsVal;
            RefreshChips(chipsVal);
        }

        internal void AddChips(long addVal)
        {
            AddChipsQuiet(addVal);
        }

        /// <summary>
        /// Negative amounts are ignored; positive ones are added, redrawn, and the action label is
        /// cleared.
        /// </summary>
        internal void AddChipsQuiet(long addVal)
        {
            if (addVal < 0)
            {
                return;
            }
            _curTotalChipsCount += addVal;
            RefreshChips(_curTotalChipsCount);
            ShowActionText(BlindAction.NONE);
        }

        /// <summary>
        /// 直接飞行式
        /// </summary>
        /// <param name="go">游戏对象物体</param>
        /// <param name="targetPst">飞行目标坐标</param>
        /// <param name="flyTime">飞行时间</param>
        /// <param name="flyDelay">飞行延迟</param>
        /// <returns></returns>
        private Tweener CreateFlyTween(GameObject go, Vector3 targetPst, float flyTime, float flyDelay = 0)
        {

            Ease ease = Ease.InQuad;
            var tweener = ShortcutExtensions.DOMove(go.transform, targetPst, flyTime, false).SetEase(ease).SetDelay(flyDelay);
            return tweener;
        }

        /// <summary>
        /// 刷新显示的筹码值、筹码图片
        /// </summary>
        /// <param name="glbChipsVal"></param>
        private void RefreshChips(long glbChipsVal)
        {

            if (m_UIChipsText != null && m_UIChipsRootGo != null)
            {
                if (glbChipsVal == 0)
                {
                    m_UIChipsRootGo.SetActive(false);
                }
                else
                {
                    m_UIChipsRootGo.SetActive(true);
                    m_UIChipsText.text = CoinFormatter.MoneyMinus(glbChipsVal);
                }
            }
            _chipsValAry = null;
            Mesh[][] bujuMeshAry = null;
            int chipsTotalCount = _3DCtr.SplitChipsIntoHeapsMeshes(glbChipsVal, out _chipsValAry, out bujuMeshAry);
            // When the split yields no chips, every pooled chip is hidden and the position cache
            // is emptied instead of calling RefreshChipObjects.
            if (chipsTotalCount <= 0)
            {
                _chipsGoLst.ForEach(go => { go.ForEach(d => { d.gameObject.SetActive(false); }); });
                _chipsPstLst.Clear();
                _topGoIndex = -1;
                return;
            }
            RefreshChipObjects(bujuMeshAry, _chipsGoLst);
            _topGoIndex = bujuMeshAry.Length - 1;
        }

        /// <summary>
        /// Stops a running flight at once: kills its tweens, destroys its chips, redraws the
        /// current value and calls any pending callback with true.
        /// </summary>
        internal void StopFlying()
        {
            if (_flyCor != null)
            {
                StopCoroutine(_flyCor);
                _flyCor = null;
            }
            KillFlyTweens();
            RemoveFlyChips();
            RefreshChips(_curTotalChipsCount);
            if (_callback != null)
            {
                _callback(true);
                _callback = null;
            }
        }

        internal void CancelFlying()
        {
            StopFlying();
        }


        /// <summary>
        /// Same steps as ResetChipState.
        /// </summary>
        internal void ResetChips()
        {
            StopFlying();
            _curTotalChipsCount = 0;

            _topGoIndex = 0;

            if (m_CheckAndFoldShowText != null)
                m_CheckAndFoldShowText.text = string.Empty;
            _chipsPstLst = new List<List<Vector3>>();
            RefreshChips(0);
        }




        /// <summary>
        /// 移除筹码飞行
        /// </summary>
        private void RemoveFlyChips()
        {
            if (_chipsGoForFlyLst.Count > 0)
            {
                for (int i = 0; i < _chipsGoForFlyLst.Count; i++)
                {
                    for (int j = 0; j < _chipsGoForFlyLst[i].Count; j++)
                    {
                        Destroy(_chipsGoForFlyLst[i][j].gameObject);
                    }
                }
                _chipsGoForFlyLst.Clear();
            }
        }

        /// <summary>
        /// 结束筹码飞行
        /// </summary>
        private void KillFlyTweens()
        {
            _flyTweenerLst.ForEach(m => m.Kill(false));
            _flyTweenerLst.Clear();
        }



        internal long GetChipCount()
        {
            return _curTotalChipsCount;
        }

        internal long GetTotalChips()
        {
            return _curTotalChipsCount;
        }

        /// <summary>
        /// Activates this object and the UI panel and clears the action label.
        /// </summary>
        internal void ShowChipsPanel()
        {
            gameObject.SetActive(true);
            if (m_UIChipsRootGo != null)
            {
                m_UIChipsRootGo.SetActive(true);
            }
            if (m_CheckAndFoldShowText != null)
                m_CheckAndFoldShowText.text = string.Empty;
        }

        internal void ShowChipsRoot()
        {
            ShowChipsPanel();
        }

        /// <summary>
        /// 筹码表演式利用获取筹码接口
        /// </summary>
        /// <param name="glbChipsVal"></param>
        /// <param name="needFly">是否需要飞行动画</param>
        /// <param name="targetPositions">飞行目标坐标</param>
        /// <param name="callback">回调飞行结果</param>
        /// <returns></returns>
        internal bool FlyChipsOut(long glbChipsVal, bool needFly, Vector3[] targetPositions, ChipCallback callback)
        {
            var ret = false;
            var curVal = _curTotalChipsCount - glbChipsVal;
            if (curVal < 0 || curVal > _curTotalChipsCount)
            {
                return ret;
            }

            // The total is lowered before the coroutine starts, so GetChipCount already reports
            // the remaining value during the flight.
            _curTotalChipsCount = glbChipsVal;

            _flyTargetPst = targetPositions;
            long[] bujuValAry = null;
            Mesh[][] chipsMeshAry = null;
            var chipsTotalCount = _3DCtr.SplitChipsIntoHeapsMeshes(curVal, out bujuValAry, out chipsMeshAry);

            if (needFly)
            {
                // Any earlier coroutine is stopped, and its chips are cleaned up when the new
                // routine starts.
                _callback = callback;
                if (_flyCor != null)
                {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(FlyChipsRoutine(curVal));
                ret = true;
            }
            else
            {
                RefreshChips(_curTotalChipsCount);
                if (callback != null)
                {
                    callback(false);
                }
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Performs the same setup as Init.
        /// </summary>
        internal void InitController(Point3DController controller)
        {
            _curTotalChipsCount = 0;

            _topGoIndex = 0;
            _3DCtr = controller;

            _chipsGoLst = new List<List<MeshFilter>>();
            _chipsGoForFlyLst = new List<List<MeshFilter>>();
            _chipsPstLst = new List<List<Vector3>>();
            _flyTweenerLst = new List<Tweener>();

            if (m_CheckAndFoldShowText != null)
                m_CheckAndFoldShowText.text = string.Empty;
            var meshFltAry = this.gameObject.GetComponentsInChildren<MeshFilter>();

            _chipsGoLst.Add(new List<MeshFilter>(meshFltAry));
        }

        /// <summary>
        /// Returns the world position of the first object in the first heap, one of the children
        /// Init collected.
        /// </summary>
        internal Vector3 GetChipTopPosition()
        {
            return _chipsGoLst[0][0].gameObject.transform.position;
        }

        internal Vector3 GetFirstChipPosition()
        {
            return GetChipTopPosition();
        }

        /// <summary>
        /// Returns one world target per requested heap; a non-positive count, or no chip objects at
        /// all, gives a single zero vector.
        /// </summary>
        internal Vector3[] GetChipPositions(int heapCount)
        {
            if (heapCount <= 0 || _chipsGoLst.Count <= 0 || _chipsGoLst[0].Count <= 0)
            {
                return new Vector3[] { Vector3.zero };
            }
            var pstLst = new List<Vector3>();
            var maxHeap = Mathf.Min(heapCount, _chipsGoLst.Count);
            for (int i = 0; i < maxHeap; i++)
            {
                if (_chipsGoLst[i].Count <= 0)
                    break;
                // The last object in the heap's list is shifted by one chip step, read in world
                // space, then moved back, so the chip is never left displaced.
                var topTrans = _chipsGoLst[i][_chipsGoLst[i].Count - 1].transform;
                var oldPst = topTrans.localPosition;
                topTrans.localPosition += m_GetClipMessyOffset();
                pstLst.Add(topTrans.position);
                topTrans.localPosition = oldPst;
            }
            // Heaps that don't exist yet get positions derived from the first chip shifted by
            // heapClip * i. With heapCount 3 and one existing heap, entries 1 and 2 sit 0.17 and
            // 0.34 along local x from it.
            if (pstLst.Count < heapCount)
            {
                var firstTrans = _chipsGoLst[0][0].transform;
                for (int i = pstLst.Count; i < heapCount; i++)
                {
                    var oldPst = firstTrans.localPosition;
                    firstTrans.localPosition += m_HeapClipValue * i;
                    pstLst.Add(firstTrans.position);
                    firstTrans.localPosition = oldPst;
                }
            }
            return pstLst.ToArray();
        }

        internal Vector3[] GetChipPositionsFor(int heapCount)
        {
            return GetChipPositions(heapCount);
        }

        /// <summary>
        /// Only FOLD and CHECK show a word; every other action clears the label.
        /// </summary>
        private void ShowActionText(BlindAction action)
        {
            if (m_CheckAndFoldShowText != null)
            {
                switch (action)
                {
                    case BlindAction.MIN_BLIND:
                    case BlindAction.BIG_BLIND:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case BlindAction.CALL:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case BlindAction.FOLD:
                        m_CheckAndFoldShowText.text = "FOLD";
                        break;
                    case BlindAction.CHECK:
                        m_CheckAndFoldShowText.text = "CHECK";
                        break;
                    case BlindAction.NONE:
                    case BlindAction.RIASE:
                    case BlindAction.ALLIN:
                    default:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// 筹码表演式利用获取筹码接口
        /// </summary>
        /// <param name="remainVal">期望剩余的筹码值</param>
        /// <param name="needFly">是否需要飞行动画</param>
        /// <param name="targetPositions">飞行目标坐标</param>
        /// <param name="callback">回调飞行结果</param>
        /// <returns></returns>
        internal bool FlyChipsAway(long remainVal, bool needFly, Vector3[] targetPositions, ChipCallback callback)
        {
            var ret = false;
            var curVal = _curTotalChipsCount - remainVal;
            if (curVal < 0 || curVal > _curTotalChipsCount)
            {
                return ret;
            }

            _curTotalChipsCount = remainVal;

            _flyTargetPst = targetPositions;
            long[] bujuValAry = null;
            Mesh[][] chipsMeshAry = null;
            var chipsTotalCount = _3DCtr.SplitChipsIntoHeapsMeshes(curVal, out bujuValAry, out chipsMeshAry);

            if (needFly)
            {
                _callback = callback;
                if (_flyCor != null)
                {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(FlyChipsRoutine(curVal));
                ret = true;
            }
            else
            {
                RefreshChips(_curTotalChipsCount);
                if (callback != null)
                {
                    callback(false);
                }
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 当前桌面筹码集体飞行
        /// </summary>
        /// <param name="needFly">是否需要飞行,若否直接变没筹码状态</param>
        /// <param name="targetPositions">飞行坐标</param>
        /// <param name="callback">飞行停止回调</param>
        internal void CollectChips(bool needFly, Vector3[] targetPositions, ChipCallback callback)
        {
            #region 当前没筹码可飞
            // With nothing to fly, the seat is fully reset and the callback gets false.
            if (_curTotalChipsCount <= 0)
            {
                ShowActionText(BlindAction.NONE);
                ResetChips();
                if (callback != null)
                    callback(false);
                return;
            }
            #endregion

            //情况2.其他情况都属于飞筹码情况
            _flyTargetPst = targetPositions;

            //让UI筹码值为0，并设置筹码值为0
            var tmpVal = _curTotalChipsCount;
            // The value is zeroed before the flight so the stacks empty while the routine animates
            // the saved amount.
            _curTotalChipsCount = 0;
            if (needFly)
            {
                _callback = callback;
                if (_flyCor != null)
                {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(FlyChipsRoutine(tmpVal));
            }
            else
            {
                //情况不飞行，直接变0
                RefreshChips(0);
                // Without a flight the stacks are cleared at once and the callback runs
                // synchronously with false.
                if (callback != null)
                    callback(false);
            }
        }

        internal void CollectAllChips(bool needFly, Vector3[] targetPositions, ChipCallback callback)
        {
            CollectChips(needFly, targetPositions, callback);
        }

    }
}
