// Stand-in for the NGUI user-interface kit: its text helpers. The kit's labels read inline markup in square
// brackets: a colour [rrggbb] or [rrggbbaa], its end [-], and [b] [i] [u] [s] [c] [sub] [sup] [url=...] with
// their closing forms.
using System.Text;

public static class NGUIText
{
	static readonly string[] mTags = { "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]",
		"[c]", "[/c]", "[sub]", "[/sub]", "[sup]", "[/sup]", "[/url]", "[-]" };

	// The text without its markup.
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			int len = text[i] == '[' ? SymbolLength(text, i) : 0;
			if (len > 0) i += len;
			else sb.Append(text[i++]);
		}
		return sb.ToString();
	}

	static int SymbolLength(string text, int index)
	{
		foreach (string tag in mTags)
			if (string.CompareOrdinal(text, index, tag, 0, tag.Length) == 0) return tag.Length;

		if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
		{
			int end = text.IndexOf(']', index);
			if (end > 0) return end - index + 1;
		}

		foreach (int digits in new[] { 6, 8 })
		{
			int end = index + digits + 1;
			if (end < text.Length && text[end] == ']' && IsHex(text, index + 1, digits)) return digits + 2;
		}
		return 0;
	}

	static bool IsHex(string text, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
			if (!System.Uri.IsHexDigit(text[i])) return false;
		return true;
	}
}
