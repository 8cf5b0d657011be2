// Stand-in for the game engine's immediate-mode text helpers (TextEditor, GUIContent, GUIUtility): the engine
// can't be had here. The system clipboard is a held string.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	public class TextEditor
	{
		public GUIContent content = new GUIContent("");
		bool focused;

		public void OnFocus() { focused = true; }

		// Copies the text (all of it is selected on focus) to the clipboard.
		public void Copy()
		{
			if (focused) GUIUtility.systemCopyBuffer = content.text;
		}
	}
}
