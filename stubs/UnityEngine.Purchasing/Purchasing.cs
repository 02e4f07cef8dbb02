// Stand-in for the engine's billing namespace (UnityEngine.Purchasing): the project only imports it, so it
// holds just the kinds of product; nothing is ever bought.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
}
