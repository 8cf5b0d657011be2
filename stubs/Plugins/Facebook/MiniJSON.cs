// Stand-in for the Facebook SDK's namespace Facebook.MiniJSON: the project's files only import it (no type
// of its is used), so one internal type makes the namespace exist for their `using` lines.
namespace Facebook.MiniJSON
{
	internal static class NamespaceAnchor { }
}
