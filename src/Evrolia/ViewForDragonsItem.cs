/*
 * Eases one card in a fanned row toward a tilt set by the currently selected index, and reports
 * clicks back to its owner. Init, or Bind, must run first. It stores the item's own index and
 * callback and caches the RectTransform and its starting anchoredPosition. Each frame the owner
 * calls AnimateFanFrame with the selected index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evrolia
{
    sealed class ViewForDragonsItem : MonoBehaviour,IPointerClickHandler
    {
        /// <summary>
        /// When false, every frame eases toward zero tilt regardless of the selection.
        /// </summary>
        public bool IsChangeQuaternion = true;
        private Vector2 movePos = Vector2.zero;

        private float speed = 4f;
        private RectTransform _rectTransform;
        internal delegate void SelectCallback(int index);//回调函数，目的是在点击时回调处理View对应的点击事件
        private SelectCallback callback;

        //自己当前的下标
        private int now_index;

        internal void Bind(int index, SelectCallback selectCallback)
        {
            Init(index, selectCallback);
        }

        internal void AnimateFanStep(int now, float dt)
        {
            AnimateFanFrame(now, dt);
        }

        //初始化
        internal void Init(int a, SelectCallback b)
        {
            callback = b;
            now_index = a;
            _rectTransform = GetComponent<RectTransform>();
            // The position captured here is the resting spot the item keeps easing back toward.
            movePos = _rectTransform.anchoredPosition;
        }

        internal void AnimateFanFrame(int now, float dt)
        {
            float z;
            float y;
            int k = now - now_index;
            int abs = Mathf.Abs(k);
            y = abs > 1 ? -50 : 0;

            if (now == now_index)
            {
                z = 0;
            }
            else
            {
                // Items before the selection (lower index) tilt -8 degrees about Y, items after it
                // tilt +8, and the selected item stays flat.
                z = now > now_index ? -8 : 8;
            }

            if (!IsChangeQuaternion)
            {
                y = 0;
                z = 0;
            }

            // Each call closes speed * Time.deltaTime of the remaining gap, about 4 * 0.0167 ≈
            // 0.067 at 60 fps, so the motion slows as it nears the target instead of snapping.
            Vector2 newPos = Vector2.Lerp(_rectTransform.anchoredPosition, new Vector3(movePos.x, movePos.y, y), speed * Time.deltaTime);
            Quaternion newQua = Quaternion.Lerp(_rectTransform.localRotation, Quaternion.Euler(0, z, 0), speed * Time.deltaTime);

            _rectTransform.anchoredPosition = newPos;
            _rectTransform.localRotation = newQua;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The callback fires only when the pressed object's name matches this object's name,
            // and it receives the index stored at Init.
            if (eventData.pointerPress.name.CompareTo(this.gameObject.name) == 0)
            {
                if (callback != null)
                {
                    callback(now_index);
                }
            }

        }

        public void HandlePointerClick(PointerEventData eventData)
        {
            OnPointerClick(eventData);
        }
    }
}
