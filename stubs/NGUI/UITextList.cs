// Stand-in for the NGUI user-interface kit: the text list, a label that shows the last paragraphs added to it,
// one a line.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;

	List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
		if (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		UpdateLabel();
	}

	public void Clear()
	{
		mParagraphs.Clear();
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
	}
}
