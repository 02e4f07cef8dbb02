// Stand-in for the engine's sprite atlas (UnityEngine.U2D): it holds no art; GetSprite hands out a blank sprite of the
// asked name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public int spriteCount { get; internal set; }
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
