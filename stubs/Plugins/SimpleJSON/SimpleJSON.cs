// Stand-in for the SimpleJSON parser: the project's files only import its namespace (no type of its is
// used), so it holds one internal type, which makes the namespace exist for their `using` lines.
namespace SimpleJSON
{
	internal static class NamespaceAnchor { }
}
