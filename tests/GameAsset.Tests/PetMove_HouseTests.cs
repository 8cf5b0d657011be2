/*
 * Checks PetMove_House: a pet given a character moves beside it, keeps its shadow on the ground
 * under it and turns to face its side, and destroying the pet also destroys its shadow.
 */
using UnityEngine;
using Xunit;

public class PetMove_HouseTests
{
	/// <summary>
	/// Builds a pet with the Animation component it needs and a separate shadow object, which is
	/// returned through out so the tests can check it.
	/// </summary>
	static PetMove_House MakePet(Vector3 at, out Transform shadow)
	{
		var pet = new GameObject("pet");
		pet.transform.position = at;
		pet.AddComponent<Animation>();
		var move = pet.AddComponent<PetMove_House>();
		shadow = new GameObject("shadow").transform;
		move.SetShadow(shadow);
		return move;
	}

	[Fact]
	public void SettlesBesideTheCharacterOnItsOwnSideWithItsShadowOnTheGround()
	{
		EngineHost.Reset();
		var cha = new GameObject("cha").transform;
		PetMove_House pet = MakePet(new Vector3(5f, 0f, 0f), out Transform shadow);
		pet.SetCha(cha);

		// Six seconds give the pet time to settle. Starting at x = 5, it ends near (2, 1, -2)
		// beside a character at the origin.
		EngineHost.Run(6f);
		Assert.True(Vector3.Distance(new Vector3(2f, 1f, -2f), pet.transform.position) < 0.05f);
		// The shadow follows the pet's x position but stays at a height of 0.2.
		Assert.Equal(0.2f, shadow.position.y);
		Assert.Equal(pet.transform.position.x, shadow.position.x);
		Assert.Equal(0.8f, pet.transform.localScale.x, 4);
	}

	[Fact]
	public void DestroyObjTakesItsShadowAlong()
	{
		EngineHost.Reset();
		PetMove_House pet = MakePet(Vector3.zero, out Transform shadow);

		pet.DestroyObj();
		EngineHost.Step();
		Assert.True(pet == null);
		Assert.True(shadow == null);
	}
}
