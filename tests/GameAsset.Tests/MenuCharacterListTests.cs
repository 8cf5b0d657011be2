using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuCharacterListTests
{
	[Fact]
	public void TheHouseStripHasASlotPerKnightThenTheBuyButtonAndASlotMakesItsKnightTheMainOne()
	{
		// A player on a new device, with saved data of its own.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens2-" + System.Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(3);
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		Transform menu = GameObject.FindWithTag("ui").GetComponent<UI_House>().menu_character.transform;

		List<Transform> slots = new List<Transform>();
		Transform buy = null;
		for (int i = 0; i < menu.childCount; i++)
		{
			Transform child = menu.GetChild(i);
			if (child.name == "bt_select_character(Clone)")
				slots.Add(child);
			else if (child.name == "bt_select_character_empty(Clone)")
				buy = child;
		}
		Assert.Equal(3, slots.Count);
		Assert.Equal(new Vector3(110, 0, 0), slots[1].localPosition);
		Assert.Equal(new Vector3(330, 0, 0), buy.localPosition);

		slots[1].SendMessage("OnClick");
		Assert.Same(KnightManager.Instance.FindSlot(1), KnightManager.Instance.GetMainKnight());
		Assert.NotSame(KnightManager.Instance.FindSlot(0), KnightManager.Instance.GetMainKnight());
	}
}
