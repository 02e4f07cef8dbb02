// The engine's part, done by hand: what each scene and each prefab holds (the root objects and their component
// types; engine scenes themselves are not written), then one object with Boot and the frame loop.
// Usage: Host [data folder] [account password]: with an account, it types it into the login page and presses login,
// as a player would.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>Scene name, then each root object's path and the components it carries.</summary>
    static readonly (string scene, string path, string[] components)[] SceneTable =
    {
        ("Logo", "Camera", new[] { "UnityEngine.Camera" }),
        ("Download", "Camera", new[] { "UnityEngine.Camera" }),
        ("Login", "Camera", new[] { "UnityEngine.Camera" }),
        ("Login", "DyUIRoot", new[] { "UnityEngine.Canvas" }),
        ("Login", "UILogin", new[] { "UILogin" }),
        ("Login", "UILoginPage", new[] { "UILoginPage" }),
        ("Lobby", "Camera", new[] { "UnityEngine.Camera" }),
        ("Lobby", "DyUIRoot", new[] { "UnityEngine.Canvas" }),
        ("30", "UIGame30SitchFruits", new[] { "UIGame30SitchFruits" }),
    };

    /// <summary>Each game's scene is named by its game id and holds the game's root.</summary>
    static readonly (string gameId, string root)[] GameScenes =
    {
        ("8", "UIGame8Root"), ("9", "UIGame9Root"), ("10", "UIGame10Root"), ("11", "UIGame11Root"),
        ("12", "Game12.UIGame12Root"), ("13", "Game13.UIGame13Root"), ("14", "UIGame14Root"),
        ("17", "Evrolia.UIGame17Root"), ("18", "Lorvivio.UIGame18Root"), ("19", "Game19.UIGame19Root"),
        ("20", "Game20.UIGame20Root"), ("30", "UIGame30Root"), ("40", "UIGame40Root"),
    };

    /// <summary>Prefab path under Resources, then the components of its root.</summary>
    static readonly (string path, string[] components)[] PrefabTable =
    {
        ("Prefabs/UI/MessageBoxPage", new[] { "UIMessageBoxPage" }),
        ("Prefabs/Special/MessageBoxPageVertical", new[] { "UIMessageBoxPage" }),
        ("Prefabs/UI/TipsPage", new[] { "UITipsPage" }),
        ("Prefabs/Special/TipsPageVertical", new[] { "UITipsPage" }),
        ("Prefabs/UI/RegisterPage", new[] { "UIRegisterPage" }),
        ("Prefabs/UI/NetTipsPage", new string[0]),
        ("Prefabs/UI/waitTipsPage", new string[0]),
        ("Prefabs/UI/MailPage", new[] { "UIMailPage" }),
        ("Prefabs/Special/MailPageVertical", new[] { "UIMailPageForVertical" }),
        ("Prefabs/UI/SendMailPage", new[] { "UISendMailPage" }),
        ("Prefabs/Special/SendMailPageVertical", new[] { "UISendMailPage" }),
        ("Prefabs/UI/ProfilePage", new[] { "UIProfilePage" }),
        ("Prefabs/Special/ProfilePageVertical", new[] { "UIProfilePage" }),
        ("Prefabs/UI/SettingPage", new[] { "UISettingPage" }),
        ("Prefabs/Special/SettingPageVertical", new[] { "UISettingPage" }),
        ("Prefabs/UI/HistoryPage", new[] { "UIHistoryPage" }),
        ("Prefabs/UI/AnnouncementPage", new[] { "UIAnnouncementPage" }),
        ("Prefabs/UI/BonusPage", new[] { "UIBonusPage" }),
        ("Prefabs/UI/NotificationTopTipsPage", new[] { "NotificationTopTipsPage" }),
        ("Prefabs/UI/QuickSeatPage", new[] { "UIQuickSeatPage" }),
        ("Prefabs/UI/TakeCoinPage", new[] { "UITakeCoinPage" }),
        ("Prefabs/Special/TakeCoinPageForVertical", new[] { "UITakeCoinPage" }),
        ("Prefabs/UI/BankPage", new[] { "UIBankPage" }),
        ("Prefabs/Special/BankPageVertical", new[] { "UIBankPageForVertical" }),
        ("Prefabs/Special/StorePage", new[] { "UIBankPageForVertical" }),
        ("Prefabs/Special/StorePage2", new[] { "UIBankPageForVertical" }),
        ("Prefabs/Special/StorePage3", new[] { "UIBankPageForVertical" }),
        ("Prefabs/UI/BankRecordPage", new[] { "UIBankRecordPage" }),
        ("Prefabs/Special/BankRecordPageVertical", new[] { "UIBankRecordPage" }),
        ("Prefabs/UI/urlAdsPage", new[] { "UIUrlAds" }),
        ("Prefabs/UI/BankPage_gartaro", new[] { "UIBankGartaroPage", "UIBankWlunixPage" }),
        ("Prefabs/Special/BankPage_gartaroVertical", new[] { "UIBankGartaroPage", "UIBankWlunixPage" }),
        ("Prefabs/Game6/Game6TipsPage", new[] { "Game6.UIGame6TipsPage" }),
        ("Prefabs/Game6/Game6EditFULPage", new[] { "Game6.UIGame6EditFULPage" }),
        ("Prefabs/Game6/Game6TishiPage", new[] { "Game6.UIGame6TishiPage" }),
        ("Prefabs/Game6/Game6RulesPage", new[] { "Game6.UIGame6RulesPage" }),
        ("Prefabs/UI/Game4ChatPage", new[] { "UIGame4ChatPage" }),
        ("Prefabs/Game4/Vertical/Game4ChatPageForVertical", new[] { "UIGame4ChatPage" }),
        ("Prefabs/UI/Game4JackpotPage", new[] { "UIGame4JackpotPage" }),
    };

    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "data");
        foreach (var (scene, path, components) in SceneTable) EngineLoop.AddScene(scene, path, Types(components));
        foreach (var (gameId, root) in GameScenes)
        {
            EngineLoop.AddScene(gameId, "Camera", Types(new[] { "UnityEngine.Camera" }));
            EngineLoop.AddScene(gameId, "DyUIRoot", Types(new[] { "UnityEngine.Canvas" }));
            EngineLoop.AddScene(gameId, root, Types(new[] { root }));
        }
        foreach (var (path, components) in PrefabTable) EngineLoop.Prefabs[path] = Types(components);
        EngineLoop.Assets["SpriteAtlas/headAtlas"] = typeof(UnityEngine.U2D.SpriteAtlas);
        new GameObject("Boot").AddComponent(typeof(Boot));
        string state = null;
        bool typed = args.Length < 3;
        EngineLoop.Frame += seconds =>
        {
            if (StateManager.GetLastStateName() != state) Console.WriteLine("state: " + (state = StateManager.GetLastStateName()));
            if (!typed && UILoginPage.GetInstance() != null && SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected)
            {
                typed = true;
                UILoginPage.GetInstance().SetAccount(args[1], args[2]);
                UILoginPage.GetInstance().Login();
            }
        };
        EngineLoop.Run();
    }

    /// <summary>The named types; a type that is not in the build yet is left out, with a note.</summary>
    static Type[] Types(string[] names) => Array.ConvertAll(names, n => Find(n)) is var found ? Array.FindAll(found, t => t != null) : null;

    static Type Find(string name)
    {
        var t = typeof(Boot).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType(name);
        if (t == null) Console.WriteLine("host: " + name + " is not in the build");
        return t;
    }
}
