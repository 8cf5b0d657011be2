/*
 * Runs the photo mode. Opening lowers the main camera's field of view and moves the UI camera and
 * this panel to height 20000; closing restores both. SetUI switches among state 0 (shoot button
 * and thumbnail), state 1 (capture overlay with time and nickname) and state 2 (enlarged preview).
 * ScreenShot shows the overlay, then ScreenShotFinish grabs the frame, scales it to 500 pixels
 * wide and writes screenshot.png under persistentDataPath. It also keeps the PNG bytes for
 * SaveGallery, which copies the image to the device gallery.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class UI_ScreenShot : MonoBehaviour {
	private Transform uiCam;
	private Cha_Control_House script_cha;
	private UI_House script_ui;
	
	private Transform myTransform;
	private Transform set_deco;
	private Transform tex_preview;
	private Transform set_shot;
	private Transform bt_view_close;
	private Transform bt_view_open;
	
	private int status;

	/// <summary>
	/// PNG bytes of this session's capture. While null, SaveGallery copies the file left on disk
	/// instead.
	/// </summary>
	private byte[] bytes;

	void Awake(){
		myTransform = transform;
		set_deco = myTransform.Find ("set_deco");
		tex_preview = myTransform.Find ("tex_preview");
		set_shot = myTransform.Find ("set_shot");
		bt_view_close = myTransform.Find ("bt_view_close");
		bt_view_open = myTransform.Find ("bt_view_open");
		
		script_cha = GameObject.FindWithTag ("Player").GetComponent<Cha_Control_House> ();
		script_ui = GameObject.FindWithTag ("ui").GetComponent<UI_House> ();
		// The first child of the object tagged pack_ui is treated as the UI camera that OnStartUI
		// and OnCloseUI move.
		uiCam = GameObject.FindWithTag("pack_ui").transform.GetChild(0);
		bt_view_close.Find ("bt_save").gameObject.SetActive (false);
		bt_view_close.Find ("bt_share").gameObject.SetActive (true);
	}
	
	void OnStartUI(){
		Camera.main.fieldOfView = 60f;
		uiCam.localPosition = new Vector3 (0, 20000, -300);
		myTransform.localPosition = new Vector3 (0, 20000, 0);
		StartCoroutine (LoadScreenShot ());
		SetUI (0);
		set_deco.GetChild (0).gameObject.SetActive (true);
		set_deco.GetChild (1).gameObject.SetActive (false);

		script_ui.HideTopBar (true);
	}
	
	void OnCloseUI(){
		Camera.main.fieldOfView = 80f;
		uiCam.localPosition = new Vector3 (0, 0, -300);
		script_ui.HideTopBar (false);
	}
	
	private void SetUI(int _status){
		status = _status;
		switch (_status) {
		case 0://초기화면 출력
			// The thumbnail and view button appear only once LoadScreenShot has set a texture.
			if(tex_preview.GetComponent<UITexture>().mainTexture != null){
				tex_preview.gameObject.SetActive(true);
				bt_view_open.gameObject.SetActive(true);
			}
			set_shot.gameObject.SetActive(true);
			bt_view_close.gameObject.SetActive(false);
			set_deco.gameObject.SetActive(false);
			tex_preview.localScale = Vector3.one;
			tex_preview.localPosition = new Vector3 (-270, -490, 0);
			
			script_ui.ShowCloseButton(true);
			break;
		case 1://캡쳐시 출력
			tex_preview.gameObject.SetActive(false);
			set_shot.gameObject.SetActive(false);
			bt_view_close.gameObject.SetActive(false);
			set_deco.gameObject.SetActive(true);
			// The overlay labels are filled just before the frame is read, so they appear in the
			// saved image.
			set_deco.Find("txt_time").GetComponent<UILabel>().text = DateTime.Now.ToString ();
			set_deco.Find("txt_guildName").GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.UserManager>.Instance.NickName;

			script_ui.ShowCloseButton(false);
			break;
		case 2://캡쳐 게임 확인시 출력
			if(tex_preview.GetComponent<UITexture>().mainTexture != null){
				tex_preview.gameObject.SetActive(true);
			}
			set_shot.gameObject.SetActive(false);
			bt_view_close.gameObject.SetActive(true);
			bt_view_open.gameObject.SetActive(false);
			set_deco.gameObject.SetActive(false);

			script_ui.ShowCloseButton(false);
			
			tex_preview.localPosition = Vector3.zero;
			StartCoroutine(ViewScreenShotZoom());
			break;
		}
	}
	
	public void SnapOff(){
		Camera.main.fieldOfView = 80f;
		uiCam.localPosition = new Vector3 (0, 0, -300);
		gameObject.SetActive (false);
	}
	
	public void ScreenShot(){
		
		SetUI (1);
		
		StartCoroutine (ScreenShotFinish ());
	}

	public void ShareGlink()
	{
		GLink.sharedInstance().executeArticlePostWithImage(GLink.GC_SHARE_MESSAGE.GC_ARTICLE_DIALOG
		                                                   , ""
		                                                   , "imagetest"
		                                                   , Application.persistentDataPath + "/ScreenShot/screenshot.png");
	}

	public void SaveGallery()
	{
		string fileName = "screenshot";

		string dirPath = "mnt/sdcard/DCIM/RogueLife/";
		// The name carries hours, minutes and seconds, for example ScreenShot_14_05_09.jpg.
		string saveFileName = "ScreenShot_" + DateTime.Now.ToString("HH_mm_ss") + ".jpg";

		if (!Directory.Exists (dirPath)) {
			Directory.CreateDirectory (dirPath);
		}

		// Bytes captured this session are written directly; otherwise the earlier capture's file
		// is copied.
		if (bytes != null) {
			File.WriteAllBytes (dirPath + saveFileName, bytes);
		} else {

			File.Copy (Application.persistentDataPath + "/ScreenShot/" + fileName + ".png",
			           dirPath + saveFileName);
		}

		// Sends a media scanner broadcast through the current Android activity so the gallery
		// lists the new file.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", new object[]{"file://" + dirPath + saveFileName});
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[] { "android.intent.action.MEDIA_SCANNER_SCAN_FILE", uri});
		ca.Call ("sendBroadcast", intent);

		// The message is placed at y 20000, where this panel sits while open.
		GameManager.Instance.SimpleError_PosY (Localization.Get ("screenshot_success") + "\n[sub]" + dirPath + saveFileName + "[/sub]", 20000);
	}
	
	public void ViewScreenShotOn(){
		// The view button toggles between the idle screen and the enlarged preview.
		if (status == 0) {
			SetUI (2);
		} else {
			SetUI (0);
		}
	}
	
	public void ViewScreenShotOff(){
		SetUI (0);
	}
	
	IEnumerator ViewScreenShotZoom(){
		// Grows the preview to five times its size at 50 units per second, about 0.08 s from scale
		// 1, and stops early if the state leaves 2.
		while (tex_preview.localScale != Vector3.one * 5f && status == 2) {
			tex_preview.localScale = Vector3.MoveTowards (tex_preview.localScale, Vector3.one * 5f, Time.deltaTime * 50);
			yield return null;
		}
	}
	
	IEnumerator LoadScreenShot(){
		if (File.Exists (Application.persistentDataPath + "/ScreenShot/screenshot.png")) {
			tex_preview.gameObject.SetActive(true);
			
			WWW www = new WWW ("file://" + Application.persistentDataPath + "/ScreenShot//screenshot.png");
			yield return www;
			
			if (string.IsNullOrEmpty (www.error)) {
				UITexture tex = tex_preview.GetComponent<UITexture> ();
				tex.mainTexture = www.texture;
				// The thumbnail is 100 wide at the screen's aspect ratio (a 1920x1080 screen gives
				// 100x56). The frame sprite is 6 larger, leaving 3 pixels around the image.
				float ratio = (float)Screen.height / (float)Screen.width;
				tex.SetDimensions (100, (int)(100 * (ratio)));
				tex_preview.GetChild (0).GetComponent<UISprite> ().SetDimensions (tex.width + 6, tex.height + 6);
			}
		} else {
			tex_preview.gameObject.SetActive(false);
		}
	}
	
	IEnumerator ScreenShotFinish(){
		// ReadPixels must run after the frame has been rendered, which is why the capture waits
		// for the end of the frame.
		yield return new WaitForEndOfFrame ();
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);

		float imgWidth = 500f;
		// The height keeps the screen's aspect ratio and is then truncated: 1920x1080 gives a
		// 500x281 result.
		float imgHeight = imgWidth * ((float)height / (float)width);
		Texture2D result = new Texture2D ((int)imgWidth, (int)imgHeight, TextureFormat.RGB24, false);
		Color[] rpixels = result.GetPixels (0);
		float incX = (1.0f / imgWidth);
		float incY = (1.0f / imgHeight);
		for(int px=0; px<rpixels.Length; px++) {
			// Pixel px lies at column px % 500 and row floor(px / 500). Dividing by the result
			// size gives 0–1 coordinates, which are sampled bilinearly from the full-size capture.
			rpixels[px] = tex.GetPixelBilinear(incX*((float)px%imgWidth), incY*Mathf.Floor(px/imgWidth));
		}
		result.SetPixels(rpixels,0);
		result.Apply();

		string fileName = "screenshot";
		bytes = result.EncodeToPNG ();
		if (!Directory.Exists (Application.persistentDataPath + "/ScreenShot")) {
			Directory.CreateDirectory (Application.persistentDataPath + "/ScreenShot");
		}
		File.WriteAllBytes(Application.persistentDataPath + "/ScreenShot/" + fileName + ".png", bytes);
		
		Destroy (tex);
		
		yield return null;
		// The preview reloads from the new file before the white flash and the switch to state 2.
		StartCoroutine (LoadScreenShot ());
		script_cha.WhiteOut (0.3f);
		
		yield return null;
		SetUI (2);
	}
	
	public void WechatFeed(){
	}
	
	public void FacebookFeed(){
	}
}
