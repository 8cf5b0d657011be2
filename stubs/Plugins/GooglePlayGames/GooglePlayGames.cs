// Stand-in for the Google Play Games plugin: the project's files only import its namespace (no type of
// its is used), so it holds one internal type, which makes the namespace exist for their `using` lines.
namespace GooglePlayGames
{
	internal static class NamespaceAnchor { }
}
