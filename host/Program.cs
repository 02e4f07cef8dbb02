// The engine's part, done by hand: what each scene, prefab and asset bundle holds, as data (Tables/*.txt; engine
// scenes themselves are not written), then one object with Boot and the frame loop.
// Usage: Host [app=IDENTIFIER] [data folder] [account password [button ...]]: app= starts the build of that app
// identifier (a skin, see UseBuild); with an account, it types it into the login page and presses login, as a player
// would; then presses each named button or toggle (a scene object's name or path, as GameObject.Find takes it) in
// turn, once it is shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string app = args.FirstOrDefault(a => a.StartsWith("app="));
        args = args.Where(a => a != app).ToArray();
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "data");
        LoadTables(Application.persistentDataPath);
        if (app != null) UseBuild(app.Substring(4));
        new GameObject("Boot").AddComponent(typeof(Boot));
        string state = null;
        bool typed = args.Length < 3;
        var presses = new Queue<string>(args.Skip(3));
        EngineLoop.Frame += seconds =>
        {
            if (StateManager.GetLastStateName() != state) Console.WriteLine("state: " + (state = StateManager.GetLastStateName()));
            if (!typed && UILoginPage.GetInstance() != null && SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected)
            {
                typed = true;
                UILoginPage.GetInstance().SetAccount(args[1], args[2]);
                UILoginPage.GetInstance().Login();
            }
            var button = presses.Count > 0 ? GameObject.Find(presses.Peek())?.GetComponent<UnityEngine.UI.Selectable>() : null;
            if (button is UnityEngine.EventSystems.IPointerClickHandler clicked && button.interactable)
            {
                Console.WriteLine("press: " + presses.Dequeue());
                clicked.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            }
        };
        EngineLoop.Run();
    }

    /// <summary>The build of this app identifier (a skin's, as LoginManager tells them apart): the identifier set, and
    /// each scene the tables list as "NAME IDENTIFIER" put in place of the scene NAME.</summary>
    public static void UseBuild(string identifier)
    {
        Application.identifier = identifier;
        foreach (var scene in EngineLoop.Scenes.Keys.Where(k => k.EndsWith(" " + identifier)).ToArray())
        {
            var name = scene.Substring(0, scene.Length - identifier.Length - 1);
            EngineLoop.Scenes[name] = EngineLoop.Scenes[scene];
            foreach (var key in EngineLoop.Layouts.Keys.Where(k => k.StartsWith(scene + ":")).ToArray())
                EngineLoop.Layouts[name + key.Substring(scene.Length)] = EngineLoop.Layouts[key];
        }
    }

    /// <summary>
    /// Reads the tables (Tables/*.txt beside the program) into the engine stand-in, and puts each bundle group into
    /// the data folder as a device that has downloaded it holds it. The tables, one entry a line:
    ///   scene NAME [IDENTIFIER]    the root objects that follow ("path: types", each with its layout indented below)
    ///   prefab PATH: types         a prefab (a path under Resources, or a bundle's asset), its layout indented below
    ///   asset PATH: type           the kind of art at a path (its values, "member=value", indented below)
    ///   bundle GROUP: names        a bundle group folder: its depend file and one bundle listing these assets
    /// A layout line is a part as the engine stand-in lays it out (stubs/UnityEngine/Layout.cs).
    /// </summary>
    public static void LoadTables(string dataFolder)
    {
        var bundles = new Dictionary<string, List<string>>();
        string scene = null, owner = null;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Tables"), "*.txt").OrderBy(f => f))
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (raw.StartsWith(" ") || raw.StartsWith("\t"))
                {
                    if (!EngineLoop.Layouts.TryGetValue(owner, out var parts)) EngineLoop.Layouts[owner] = parts = new List<string>();
                    parts.Add(line);
                    continue;
                }
                int colon = line.IndexOf(':');
                var word = line.Split(' ')[0];
                var head = colon < 0 ? line : line.Substring(0, colon);
                var name = head.Substring(Math.Min(head.Length, word.Length)).Trim();
                var types = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                switch (word)
                {
                    case "scene": scene = name; EngineLoop.Scenes[scene] = new List<(string, Type[])>(); break;
                    case "prefab": EngineLoop.Prefabs[owner = name] = types.Select(EngineLoop.TypeNamed).ToArray(); break;
                    case "asset": EngineLoop.Assets[owner = name] = EngineLoop.TypeNamed(types[0]); break;
                    case "bundle": (bundles.TryGetValue(name, out var l) ? l : bundles[name] = new List<string>()).AddRange(types); break;
                    default:
                        name = head.Trim();
                        EngineLoop.AddScene(scene, name, types.Select(EngineLoop.TypeNamed).ToArray());
                        owner = scene + ":" + name;
                        break;
                }
            }
        foreach (var group in bundles)
        {
            var folder = Path.Combine(dataFolder, group.Key);
            Directory.CreateDirectory(folder);
            var bundle = group.Key.ToLowerInvariant();
            File.WriteAllText(Path.Combine(folder, "assetBundleDepend_" + LoginManager.version + ".xml"),
                "<AssetBundleDepend><Bundle NAME=\"assets_" + bundle + "\"><VALUE>" + bundle + "</VALUE><SIZE>1</SIZE></Bundle></AssetBundleDepend>");
            File.WriteAllLines(Path.Combine(folder, bundle + ".bytes"), group.Value);
        }
    }
}
