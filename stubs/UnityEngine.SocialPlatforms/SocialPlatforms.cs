// Stand-in for the engine's social namespaces (UnityEngine.SocialPlatforms and .Impl): the project only
// imports them, so each holds one plain type; no platform is reached.
namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile { }
}
