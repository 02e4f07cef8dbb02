// Stand-in for the engine's UI base classes: UIBehaviour and Graphic keep their state; nothing is drawn.
namespace UnityEngine.EventSystems
{
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        int ownerId;
        protected UIBehaviour() { ownerId = GetInstanceID(); }

        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;

        /// <summary>Instantiate copies fields as they are, so a copy first shares the original's events and lists;
        /// the copy makes its own (empty events, as a fresh instance has) the first time it uses them.</summary>
        protected void OwnState()
        {
            if (ownerId == GetInstanceID()) return;
            ownerId = GetInstanceID();
            OnCopied();
        }
        protected virtual void OnCopied() { }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : EventSystems.UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget = true;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }
}
