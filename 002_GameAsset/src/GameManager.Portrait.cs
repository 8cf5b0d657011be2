using TalvoLio;
using UnityEngine;

/// <summary>
/// GameManager: a knight's portrait slot (needs TalvoLio.KnightPlayer).
/// </summary>
public partial class GameManager
{
	/// <summary>
	/// A knight's slot: its portrait, its grade colour on the frame and its level; a null knight
	/// empties the slot. nameLabel, when given, gets the knight's name.
	/// </summary>
	public void SetPortrait(KnightPlayer knight, Transform portrait, Transform frame, Transform levelLabel, Transform nameLabel = null)
	{
		portrait.gameObject.SetActive(knight != null);
		levelLabel.gameObject.SetActive(knight != null);
		if (knight == null)
		{
			frame.GetComponent<UISprite>().color = Color.clear;
			return;
		}
		StartCoroutine(LoadPortraitTex(knight.GetCaptureImgName(), portrait));
		frame.GetComponent<UISprite>().color = SetGradeColor(knight.GetMyGrade());
		levelLabel.GetComponent<UILabel>().text = knight.level.ToString();
		if (nameLabel != null)
		{
			nameLabel.GetComponent<UILabel>().text = knight.GetCharName();
		}
	}
}
