/*
 * Shows a world map picker that cycles between worlds 1 and 2 with a slide animation, and commits
 * the chosen world to StageManager. OnStartUI loads the current world's sprite and texts.
 * NextWorld and PrevWorld change worldIndex and start Slide, which swaps the shown content partway
 * through the animation, while moveOn blocks new slides until the running one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameAsset;
using TalvoLio;
using DordeRex;

public class UI_World : MonoBehaviour 
{
	//script
	private UI_House script_UI_House;
	
	//component
	//inspector
	public Transform 	map;

	//system
	private bool		moveOn;
	private int			worldIndex = 1;
	
	private void Awake()
	{
		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	private void OnStartUI()
	{
		worldIndex = StageManager.Instance.GetWorld();

		map.GetComponent<UISprite>().spriteName = "image_stage"+worldIndex;

		moveOn 		= false;

		script_UI_House.SetBg_pattern(true, 1);
		
		map.GetChild(0).Find("txt_mapInfo").GetComponent<UILabel>().text = Localization.Get("World Map Info"+worldIndex);
		transform.Find("txt_title").GetComponent<UILabel>().text = Localization.Get("World Map"+worldIndex);

	}

	private void OnCloseUI()
	{
		script_UI_House.SetBg_pattern(false, 1);
		script_UI_House.UIOn_StageExplore();
	}

	public void EnterWorld()
	{
		// World 2 can be entered only once GetHighChapterComplete reaches 40. Otherwise the guide
		// message is shown, formatted with the world 1 map name.
		if(worldIndex == 2 && ScoreManager.Instance.GetHighChapterComplete() < 40)
		{
			string error = string.Format(Localization.Get("World Join Guide"), Localization.Get("World Map1"));
			GameManager.Instance.SimpleError_Direct(error);
			return;
		}

		StageManager.Instance.SetWorld(worldIndex);
		
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.World);
	}

	public void NextWorld()
	{
		if(moveOn)
			return;

		// The coroutine runs only until its first yield before worldIndex changes, so the content
		// swap inside Slide sees the new index. The formula maps 1 to 2 and 2 to 1.
		StartCoroutine(Slide(1));

		worldIndex = (worldIndex % 2) + 1;
	}

	public void PrevWorld()
	{
		if(moveOn)
			return;
		
		StartCoroutine(Slide(-1));

		// Wraps below 1 back to 2, so from world 1 this goes to 2.
		worldIndex--;

		if(worldIndex <= 0)
		{
			worldIndex = 2;
		}
	}

	IEnumerator Slide(int _dir)
	{

		moveOn = true;
		
		// Eases toward x = 700 * -dir, covering a deltaTime*10 fraction of the remaining distance
		// each frame, and stops once the map is past 600. The map then jumps to the opposite side
		// (600 * dir), gets its new content, eases back toward the centre until within 10, and
		// snaps to zero.
		while(Mathf.Abs(map.localPosition.x) < 600)
		{
			map.localPosition = Vector3.Lerp(map.localPosition, 700 * -_dir * Vector3.right, Time.deltaTime * 10);
			yield return null;
		}

		map.localPosition = 600 * _dir * Vector3.right;

		map.GetComponent<UISprite>().spriteName = "image_stage"+worldIndex;
		map.GetChild(0).Find("txt_mapInfo").GetComponent<UILabel>().text = Localization.Get("World Map Info"+worldIndex);
		transform.Find("txt_title").GetComponent<UILabel>().text = Localization.Get("World Map"+worldIndex);
		
		while(Mathf.Abs(map.localPosition.x) > 10)
		{
			map.localPosition = Vector3.Lerp(map.localPosition, Vector3.zero, Time.deltaTime * 10);
			yield return null;
		}
		
		map.localPosition = Vector3.zero;
		
		moveOn = false;
	}
}
