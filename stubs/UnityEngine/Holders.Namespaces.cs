// Stand-in for the game engine's side namespaces UnityEngine.SocialPlatforms and UnityEngine.UI: the engine
// can't be had here. The project's files only import them (no type of theirs is used), so each holds one
// internal type, which makes the namespace exist for the files' `using` lines.
namespace UnityEngine.SocialPlatforms
{
	internal static class NamespaceAnchor { }
}

namespace UnityEngine.UI
{
	internal static class NamespaceAnchor { }
}
