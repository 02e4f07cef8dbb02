/*
 * Runs game tests against a scripted local server that is started once and shared by every test
 * class in the "server" collection. The server comes with a private copy of the engine's resources
 * whose GameConfig.json points at the server's port. Each ProgramTest takes both from the fixture,
 * clears the server's received log and loads the host tables. It then steps frames with RunUntil
 * and reads back what the client sent with Sent.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The stand-in server on one port for the whole run (SocketManager keeps the first address), the config pointed at it.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public readonly ScriptServer Server = new ScriptServer("{}");
        public readonly string Resources;

        public ServerFixture()
        {
            Server.Start();
            // A fresh folder for each run, so rewriting the config never touches the folder it was
            // copied from. The copy reads EngineLoop.ResourcesFolder before any ProgramTest points
            // it at this folder.
            Resources = Path.Combine(Path.GetTempPath(), "game-tests-res-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(EngineLoop.ResourcesFolder, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(Resources, Path.GetRelativePath(EngineLoop.ResourcesFolder, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var config = File.ReadAllText(Path.Combine(Resources, "GameConfig.json"));
            // Every occurrence of "9000" in the config text is replaced by the server's port.
            File.WriteAllText(Path.Combine(Resources, "GameConfig.json"), config.Replace("9000", Server.Port.ToString()));
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// xUnit builds the fixture once for this collection and does not run the collection's tests in
    /// parallel, so they share one server.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }

    [Collection("server")]
    public abstract class ProgramTest : EngineTest
    {
        protected readonly ScriptServer Server;
        protected const string LoginOk = @"{ ""cmd"": 1, ""body"": { ""result"": true, ""gameId"": [4, 5],
            ""data"": { ""id"": ""1001"", ""name"": ""player"", ""icon"": ""1"", ""coin"": 500000, ""token"": ""t-1001"" } } }";

        protected ProgramTest(ServerFixture fixture)
        {
            Server = fixture.Server;
            EngineLoop.ResourcesFolder = fixture.Resources;
            // Takes the same lock that Sent takes, so a clear never overlaps a read of the log.
            lock (Server.Received) Server.Received.Clear();
            HostTables();
        }

        protected static void Start() => new GameObject("Boot").AddComponent<Boot>();

        /// <summary>Steps frames of 0.05 s (waiting a little for the network each time) until the condition holds.</summary>
        protected static bool RunUntil(Func<bool> condition, int frames = 400)
        {
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                EngineLoop.Step(0.05f);
                Thread.Sleep(15);
            }
            return condition();
        }

        protected string[] Sent(string cmd)
        {
            // Requiring a comma or a closing brace after "cmd":N keeps cmd 1 from also matching 13
            // or 14.
            lock (Server.Received) return Server.Received.Where(m => m.Contains("\"cmd\":" + cmd + ",") || m.Contains("\"cmd\":" + cmd + "}")).ToArray();
        }

        protected static T Top<T>() where T : Component
        {
            var top = PageManager.GetTopPageObject();
            return top == null ? null : top.GetComponent<T>();
        }
    }
}
