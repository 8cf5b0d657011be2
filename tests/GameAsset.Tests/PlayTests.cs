using System;
using System.IO;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The play through the host's scenes, as the frame loop runs them.
/// </summary>
public class PlayTests
{
	// A new player, offline: the engine's world, saved data of its own, the host's table and the managers' defaults.
	static void NewUser()
	{
		TestWorld.NewDevice("play");
		UI_Control.Instance.ClearData();
		Crypto.SetDefaultKey();
		SceneManager.Instance.InitDefaultData(false);
	}

	// A new player with new knights (three unless said), all in the game team, and no weekly challenge chosen.
	static void NewTeam(int count = 3)
	{
		NewUser();
		StageManager.Instance.SetWeeklyJobType(0);
		TestWorld.NewKnights(count);
		for (int i = 0; i < count; i++)
			KnightManager.Instance.SetGameTeamId(i, KnightManager.Instance.ltKnightPlayer[i].id);
	}

	static bool InHouse() => GameObject.FindWithTag("ui").GetComponent<UI_House>() != null;

	// The stage as the explore screen starts it; the stage scene is loaded and running.
	static Cha_Control StartStage(GameAsset.AssetStageData stage)
	{
		StageManager.Instance.SetStageMode(StageManager.MODE_NORMAL, stage);
		EngineHost.Run(1f);
		return GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}

	// The fight until the stage ends or the time is up; the host's table gives the knights' clips their events.
	static void FightFor(Cha_Control cha, float seconds)
	{
		for (int i = 0; i < seconds * 4 && !cha.IsFinishStage(); i++)
			EngineHost.Run(0.25f);
	}

	// A finger pressed at fromX, moved to toX over ten frames and lifted.
	static void Drag(float fromX, float toX)
	{
		Input.mousePosition = new Vector3(fromX, Screen.height * 0.5f, 0f);
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(fromX + (toX - fromX) * i / 10f, Screen.height * 0.5f, 0f);
			EngineHost.Step();
		}
		Input.SetMouseButton(0, false);
		EngineHost.Run(1f);
	}

	[Fact]
	public void TheHouseCameraFollowsDragsWithinItsLimits()
	{
		NewUser();
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(3f);
		Camera_Main_House cam = Camera.main.GetComponent<Camera_Main_House>();

		Drag(Screen.width * 0.5f, Screen.width * 0.9f);
		Assert.True(cam.dx > 0f);

		// Far to the right, then far to the left: the camera stops at x 108 and, with fewer than three
		// knights, at -40 (on release it settles where the main knight walks, just inside the limit).
		for (int i = 0; i < 20; i++) Drag(Screen.width * 0.1f, Screen.width * 0.9f);
		Assert.InRange(cam.dx, 100f, 108f);
		for (int i = 0; i < 40; i++) Drag(Screen.width * 0.9f, Screen.width * 0.1f);
		Assert.InRange(cam.dx, -40f, -35f);
	}

	[Fact]
	public void AStrongTeamClearsTheFirstStageAndItsScoreIsSaved()
	{
		NewTeam();
		GameAsset.AssetStageData stage = GameAsset.AssetManager.Instance.StageList.FindStage(1, 1);
		Cha_Control cha = StartStage(stage);

		FightFor(cha, 200f);
		EngineHost.Run(3f);

		Assert.True(cha.IsFinishStage());
		Assert.True(StageManager.Instance.GetStageResult());
		Assert.Equal(stage.ID, ScoreManager.Instance.GetHighStageId());
		Assert.True(ScoreManager.Instance.GetBestStarCount(stage.ID) > 0);
		// After the result the player is back in the house.
		EngineHost.Run(3f);
		Assert.True(InHouse());
	}

	[Fact]
	public void AnItemAKilledEnemyDropsComesToTheKnightsWhenABossShowsAndItsCoinsAreCounted()
	{
		NewTeam();
		Cha_Control cha = StartStage(GameAsset.AssetManager.Instance.StageList.FindStage(1, 1));
		Respawn ground = GameObject.FindWithTag("Respawn").GetComponent<Respawn>();

		ground.DestroyObj(0, null, EnemyKind.normal, -1, new Vector3(0f, 0f, 60f), null);
		ground.AllItemAbsorb(cha.transform);
		EngineHost.Run(2f);

		// The host's table gives the item its kind 0, a coin of 10; the stage's coin counter shows it.
		Assert.Equal(10, StageManager.Instance.GetPlayData().GetGoldCount());
		Assert.Equal("10", GameObject.FindWithTag("ui").GetComponent<UI_ingame>().txt_coin.text);
	}

	[Fact]
	public void AStageNotClearedInItsTimeIsLostAndNothingIsSaved()
	{
		// A lone first-level knight holds the enemies off but doesn't clear the stage in its time (50 s a map).
		NewTeam(1);
		GameAsset.AssetStageData stage = GameAsset.AssetManager.Instance.StageList.FindStage(1, 1);
		Cha_Control cha = StartStage(stage);

		EngineHost.Run(140f);
		Assert.False(cha.IsFinishStage());
		EngineHost.Run(20f);

		Assert.True(cha.IsFinishStage());
		Assert.False(StageManager.Instance.GetStageResult());
		Assert.Equal(0, ScoreManager.Instance.GetBestStarCount(stage.ID));
		// The player is back in the house all the same.
		EngineHost.Run(3f);
		Assert.True(InHouse());
	}

	[Fact]
	public void ALoneKnightRevivedForCashFightsOn()
	{
		// A one-knight team with cash for a revive loses the stage; the continue prompt's yes revives it.
		NewTeam(1);
		GuildManager.Instance.SetCash(10, 0);
		Cha_Control cha = StartStage(GameAsset.AssetManager.Instance.StageList.FindStage(1, 1));
		FightFor(cha, 5f);
		cha.StageFail();
		Assert.True(cha.IsFinishStage());
		EngineHost.Run(0.5f);

		TestWorld.Click(GameObject.Find("set_continue").transform.Find("bt_Yes"));
		EngineHost.Run(1f);

		Assert.Equal(5, GuildManager.Instance.GetCash());
		Assert.False(cha.IsFinishStage());
	}

	[Fact]
	public void ACastSkillRunsToItsEndAndTheClockGoesOn()
	{
		NewTeam();
		Cha_Control cha = StartStage(GameAsset.AssetManager.Instance.StageList.FindStage(1, 1));
		FightFor(cha, 5f);
		UI_ingame ui = GameObject.FindWithTag("ui").GetComponent<UI_ingame>();
		UILabel clock = ui.gauge_time.transform.Find("num_countDown").GetComponent<UILabel>();

		// The first knight's gauge is full and the auto-skill button is on: the cast stops the clock.
		ui.ChargeUltimate(0, 1f);
		ui.SetAutoSkill();
		for (int i = 0; i < 300 && !cha.IsUltimateSkilling(); i++)
			EngineHost.Step();
		Assert.True(cha.IsUltimateSkilling());
		string stopped = clock.text;
		EngineHost.Run(0.5f);
		Assert.Equal(stopped, clock.text);

		// The cast strikes and ends; the clock goes on.
		EngineHost.Run(4f);
		Assert.False(cha.IsUltimateSkilling());
		Assert.NotEqual(stopped, clock.text);
	}

	[Fact]
	public void APvpMatchIsDecidedByTheFight()
	{
		// The player's three knights (the saved PvP team) against an opponent's three: the match doesn't end at once.
		NewTeam();
		var jobs = new System.Collections.Generic.List<short>();
		foreach (KnightPlayer k in KnightManager.Instance.ltKnightPlayer)
			jobs.Add(k.GetJobIndex());
		GuildManager.Instance.SetPvpKnightList(jobs);
		Assert.True(StageManager.Instance.SetStageMode(StageManager.MODE_PVP, null));
		EngineHost.Run(5f);
		Cha_Control cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
		Assert.False(cha.IsFinishStage());

		// It ends when one side is down: won when the opponent's knights are.
		FightFor(cha, 300f);
		Assert.True(cha.IsFinishStage());
		EngineHost.Run(0.1f);
		bool enemiesDown = true;
		for (int k = 3; k < 6; k++)
		{
			Collider body = cha.GetKnight(k).GetComponent<Collider>();
			enemiesDown &= body == null || !body.enabled;
		}
		EngineHost.Run(3f);
		Assert.Equal(enemiesDown, StageManager.Instance.GetStageResult());
	}

	[Fact]
	public void AnEnemyShotThatReachesAKnightTakesItsDamageLessTheDefenceOffTheHpBar()
	{
		// A knight takes hits once it has drawn its weapon and aims at the first enemies.
		NewTeam();
		Cha_Control cha = StartStage(GameAsset.AssetManager.Instance.StageList.FindStage(1, 1));
		FightFor(cha, 5f);
		KnightPlayer knight = cha.GetPlayer(0);
		UIProgressBar hpBar = GameObject.FindWithTag("ui").GetComponent<UI_ingame>().portraits_ally.transform.GetChild(0).GetChild(2).GetComponent<UIProgressBar>();
		float before = hpBar.value;

		// One shot of 500 where the first knight stands (BulletManager's single-shot pattern, kind 3 at level 1).
		GameObject.FindWithTag("bulletManager").GetComponent<BulletManager>().ShootEnemyBullets(null, cha.GetKnight(0).position, Vector3.forward, 500, 0, 0, 3, 1);
		EngineHost.Run(0.3f);

		float damage = 500f * Mathf.Pow(2.718f, -0.005f * (int)knight.defence);
		Assert.Equal(damage / (int)knight.maxHp, before - hpBar.value, 3);
	}

	[Fact]
	public void AHouseKnightWalksToTheObjectItsAIPicked()
	{
		NewTeam();
		EngineHost.LoadFirstScene("House");

		// Wait for a knight that has picked a work object away from where it stands.
		Cha_AI_House walker = null;
		for (int frame = 0; frame < 120 * 30 && walker == null; frame++)
		{
			EngineHost.Step();
			foreach (KnightPlayer kp in KnightManager.Instance.ltKnightPlayer)
			{
				Cha_AI_House ai = kp.body.GetComponent<Cha_AI_House>();
				if (ai.GetTargetObj() != null && Vector3.Distance(kp.body.position, ai.GetTargetObj().position) > 10f)
					walker = ai;
			}
		}
		Assert.NotNull(walker);
		Transform target = walker.GetTargetObj();
		float distance = Vector3.Distance(walker.transform.position, target.position);

		// It walks (5 a second), it doesn't jump there, and it gets there.
		EngineHost.Run(1f);
		Assert.InRange(distance - Vector3.Distance(walker.transform.position, target.position), 2f, 6f);
		EngineHost.Run(distance / 5f + 2f);
		Assert.True(Vector3.Distance(walker.transform.position, target.position) < 0.5f);
	}

	[Fact]
	public void TheClanCameraFollowsDragsToItsLeftLimitAndTheRightEdgeLeadsHome()
	{
		NewUser();
		EngineHost.LoadFirstScene("Clan");
		EngineHost.Run(3f);
		Camera_Main_Clan cam = Camera.main.GetComponent<Camera_Main_Clan>();

		Drag(Screen.width * 0.5f, Screen.width * 0.9f);
		Assert.True(cam.dx > 0f);
		for (int i = 0; i < 40; i++) Drag(Screen.width * 0.9f, Screen.width * 0.1f);
		Assert.Equal(-49f, cam.dx);

		// Far to the right the knight walks past x 49, out of the clan and home.
		for (int i = 0; i < 40; i++) Drag(Screen.width * 0.1f, Screen.width * 0.9f);
		EngineHost.Run(3f);
		Assert.Single(GameObject.FindWithTag("ui").GetComponents<UI_House>());
	}
}
