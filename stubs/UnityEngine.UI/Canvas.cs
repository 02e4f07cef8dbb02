// Stand-in for the engine's Canvas (UnityEngine): it keeps its sorting order; nothing is drawn.
namespace UnityEngine
{
    public sealed partial class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
