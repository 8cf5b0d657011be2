/*
 * Checks the loaded game tables through the AssetManager singleton: every table has rows, each
 * extended equipment row has an equipment row with the same ID and the same fields, and lookups by
 * code, by index and by type return the expected rows.
 */
using System.Collections.Generic;
using GameAsset;
using Xunit;

public class AssetManagerTests
{
	[Fact]
	public void EveryTableIsFilled()
	{
		AssetManager assets = AssetManager.Instance;
		foreach (var table in typeof(AssetManager).GetProperties())
		{
			// Each public property's type must have a parameterless GetCount; the method is called
			// on the property's value read from the shared instance, and the count must be above
			// zero.
			int count = (int)table.PropertyType.GetMethod("GetCount").Invoke(table.GetValue(assets), null);
			Assert.True(count > 0, table.Name + " is empty");
		}
	}

	[Fact]
	public void ExtendedEquipmentRowsAreCopiedIntoTheEquipmentList()
	{
		AssetManager assets = AssetManager.Instance;
		Assert.True(assets.EquipExList.GetCount() > 0);
		for (int i = 0; i < assets.EquipExList.GetCount(); i++)
		{
			AssetEquipExData extended = assets.EquipExList[i];
			// Rows are matched by ID, so every extended row's ID must also be present in the
			// equipment list.
			AssetEquipData equip = assets.EquipList.FindID(extended.ID);
			Assert.NotNull(equip);
			Assert.Equal(extended._code, equip._code);
			Assert.Equal(extended._type, equip._type);
			Assert.Equal(extended._grade, equip._grade);
			Assert.Equal(extended._rarity, equip._rarity);
			Assert.Equal(extended._resName, equip._resName);
		}
	}

	[Fact]
	public void LookUpByCodeGivesThatRow()
	{
		// The stage the arena screen loads by its code.
		AssetStageData arena = AssetManager.Instance.StageList.FindCode(110040102);

		Assert.NotNull(arena);
		Assert.Equal(4, arena._mapType);
		Assert.Equal(1, arena._chapterNum);
		Assert.Equal(2, arena._stageNum);
	}

	[Fact]
	public void LookUpByIndexGivesThatRow()
	{
		// The log-in screen shows maps of index 0 to 24.
		AssetMapData map = AssetManager.Instance.MapList.FindIndex(24);

		Assert.NotNull(map);
		Assert.Equal(100000025, map._code);
		Assert.Equal("map24", map._resName);
	}

	[Fact]
	public void LookUpByFilterGivesTheMatchingRows()
	{
		List<AssetCasinoGoods> wheel = AssetManager.Instance.CasinoGoods.FindType(0);

		Assert.Equal(4, wheel.Count);
		Assert.All(wheel, slot => Assert.Equal(0, slot._type));
		// The top roll of the material wheel (999) must still hit a slot.
		Assert.Contains(wheel, slot => slot._chance > 999);
	}
}
