using UnityEngine;
using TalvoLio;

/// <summary>
/// The portrait camera on the object tagged "render": CaptureKnightImage draws a knight into a
/// picture and keeps it as the image file that GameManager.LoadPortraitTex reads
/// (persistentDataPath/Portrait/&lt;KnightPlayer.GetCaptureImgName()&gt;.png).
/// </summary>
public class RenderKnightImage : MonoBehaviour
{
	public int size = 128;

	/// <summary> With _overwrite false, a knight whose picture already exists is not drawn again. </summary>
	public void CaptureKnightImage(KnightPlayer _knight, bool _overwrite)
	{
		string dir = Application.persistentDataPath + "/Portrait/";
		string path = dir + _knight.GetCaptureImgName() + ".png";
		if (!_overwrite && System.IO.File.Exists(path))
			return;

		Texture2D tex = new Texture2D(size, size, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, size, size), 0, 0);
		tex.Apply();
		System.IO.Directory.CreateDirectory(dir);
		System.IO.File.WriteAllBytes(path, tex.EncodeToPNG());
	}
}
