/// <summary>
/// 前置配置
/// </summary>
public class GameIdConfig
{
    /// <summary>
    /// Two identical rows, each holding the same seventeen ids as strings, from "4" to "40" with
    /// gaps.
    /// </summary>
    public static string[][] SupportedGameIds = new string[][]
    {
        new string[] { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "17", "18", "19", "20", "30", "40" },
        new string[] { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "17", "18", "19", "20", "30", "40" },
    };

    /// <summary>
    /// Twenty tags, one per index; only indexes 12 and 13 differ from "GLX".
    /// </summary>
    public static string[] PrimaryTags = new string[]
    {
        "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "PADU", "HPDS", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX"
    };

    /// <summary>
    /// Matches PrimaryTags except at index 0.
    /// </summary>
    public static string[] PsnTags = new string[]
    {
        "BRABELOR", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX", "PADU", "HPDS", "GLX", "GLX", "GLX", "GLX", "GLX", "GLX"
    };

    /// <summary>
    /// 商店地址
    /// </summary>
    public static string[] PackageNames = new string[]
    {
        "com.CalriTia.THGame",
        "com.CalriTia.THGameLive",
    };

    /// <summary>
    /// Same length as PackageNames and shares its second entry; only the first entry differs.
    /// </summary>
    public static string[] AltPackageNames = new string[]
    {
        "com.brabelor.nsp",
        "com.CalriTia.THGameLive",
    };
}
