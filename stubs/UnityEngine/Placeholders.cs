// Stands in for UnityEngine.Playables and UnityEngine.SocialPlatforms: src/ only names these namespaces in `using`s.
namespace UnityEngine.Playables
{
    /// <summary>Placeholder so the namespace exists; nothing uses it.</summary>
    public enum PlayState { Paused, Playing }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Placeholder so the namespace exists; nothing uses it.</summary>
    public enum TimeScope { Today, Week, AllTime }
}
