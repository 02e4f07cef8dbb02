using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SingletonProbe : LMMonoSingleton<SingletonProbe> { }

    public class SingletonTests : EngineTest
    {
        [Fact]
        public void ReusesThePlacedInstanceAndCreatesAKeptOneOtherwise()
        {
            var placed = new GameObject("placed").AddComponent<SingletonProbe>();
            Assert.Same(placed, SingletonProbe.GetInstance());
            SingletonProbe.ClearInstance();
            Frames(1);
            Assert.Null(SingletonProbe.GetInstanceWithoutCreate());

            EngineLoop.AddScene("Next", "Canvas");
            var made = SingletonProbe.GetInstance();
            Assert.Equal("SingletonProbe", made.gameObject.name);
            SceneManager.LoadScene("Next");
            Frames(2);
            Assert.True(made != null, "a created instance survives a scene load");
            Assert.Same(made, SingletonProbe.GetInstance());
            SingletonProbe.DestroyInstance();
        }
    }
}
