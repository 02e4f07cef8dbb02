using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>A new engine stand-in state for each test: no objects, time zero, prefs in a new temp folder.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            NativeSocket.Close();
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();
            Debug.Quiet = true;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        }

        protected static void Frames(int n, float seconds = 0.1f) => EngineLoop.Step(seconds, n);

        /// <summary>The host's tables, with the bundle groups put where the bundle manager reads them.</summary>
        protected static void HostTables() => Program.LoadTables((string)typeof(u.AssetBundleManager)
            .GetField("persistentPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));

        public virtual void Dispose() => EngineLoop.Reset();
    }
}
