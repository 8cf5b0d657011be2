// Stand-in for the Facebook SDK's namespaces Facebook and Facebook.MiniJSON: the project's files only
// import them (no type of theirs is used), so one internal type makes both namespaces exist for their
// `using` lines.
namespace Facebook.MiniJSON
{
	internal static class NamespaceAnchor { }
}
