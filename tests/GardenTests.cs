using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs through the example's scene, driven by the example's own commands.
/// </summary>
public class GardenTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts from a cleared engine and a
	/// freshly launched scene. The 0.1 s wait has the scene run some frames before any command is
	/// given.
	/// </summary>
	public GardenTests()
	{
		Engine.Clear();
		Garden.Launch();
		Session.Wait(0.1f);
	}

	private static void Run(params string[] lines)
	{
		foreach (string line in lines) Session.Run(line);
	}

	/// <summary>
	/// One frame of stick sets the heading; the turn then settles in place.
	/// </summary>
	private static void Turn(int x, int z) => Run($"stick {x} {z}", "wait 0.02", "stick 0 0", "wait 0.5");

	private static PlayerActor Player => Garden.Player;
	private static GridTile Tile(int x, int z) => Garden.Tiles[x, z];
	/// <summary>
	/// Any colour other than exactly red reads as "white", so the tests can only tell a blinking
	/// marker from a normal one.
	/// </summary>
	private static string MarkerColor => Player.TargetTile.TargetTileGameObject.material.color.Equals(Color.red) ? "red" : "white";

	/// <summary>
	/// From facing north with the shovel: puts it down north-east, takes the item from the east
	/// (the seeds) or the west (the watering can) and faces north again.
	/// </summary>
	private static void Fetch(int side)
	{
		// Facing north-east targets (3, 3), which is free, so this Grab puts the shovel down
		// there. The second Grab then takes whatever lies on (3, 2) or (1, 2).
		Turn(1, 1);
		Run("tap Grab");
		Turn(side, 0);
		Run("tap Grab");
		Turn(0, 1);
	}

	/// <summary>
	/// Digs a hole north of the player, plants the seeds in it and takes the shovel back.
	/// </summary>
	private static void PlantNorth()
	{
		// The first Grab takes the shovel from (2, 3), and the following Interact with its
		// UseAction digs the hole.
		Run("tap Grab", "tap Interact", "anim UseAction");
		Fetch(1);
		Run("tap Interact", "anim UseAction");
		// The seeds are put back on (3, 2) and the shovel is taken from (3, 3), so the hands hold
		// the shovel again.
		Turn(1, 0);
		Run("tap Grab");
		Turn(1, 1);
		Run("tap Grab");
		Turn(0, 1);
	}

	private static PlantController PlantAndCover()
	{
		PlantNorth();
		// With the shovel back, a further use on the planted hole covers it.
		Run("tap Interact", "anim UseAction");
		return Tile(2, 3).Hole.ThisPlant;
	}

	private static string Log(Action action)
	{
		// The finally block restores the real writer even when the action throws, so that later
		// output is not left going into this StringWriter.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void WalkMovesAtMoveSpeedAndFacesTheWay()
	{
		Run("stick 1 0", "wait 0.5", "stick 0 0");
		// The first frame's FixedUpdate runs before Update reads the stick.
		Assert.Equal(2f + Player.Properties.MoveSpeed * 0.48f, Player.transform.position.x, 3);
		Assert.Equal(2f, Player.transform.position.z, 3);
		Assert.True(Player.transform.forward.x > 0.99f);
	}

	[Fact]
	public void DashCoversDashDistanceUnlessAWallCutsItAndNeedsTheStick()
	{
		// With no stick input the dash leaves the player at the start, (2, 0, 2).
		Run("tap Dash", "wait 1");
		Assert.Equal(new Vector3(2f, 0f, 2f).ToString(), Player.transform.position.ToString());

		// Eastward the dash stops at x = 5.25 whatever DashDistance is, which the test name
		// credits to a wall.
		Run("stick 1 0", "tap Dash", "stick 0 0", "wait 1");
		Assert.Equal(5.25f, Player.transform.position.x, 3);

		// The westward dash from 5.25 is under way at 0.3 s, with x between 1 and 4, and has
		// covered the full DashDistance by 0.7 s.
		Run("stick -1 0", "tap Dash", "stick 0 0", "wait 0.3");
		Assert.InRange(Player.transform.position.x, 1f, 4f);
		Run("wait 0.4");
		Assert.Equal(5.25f - Player.Properties.DashDistance, Player.transform.position.x, 3);
	}

	[Fact]
	public void TargetTileIsTheOneAheadAndARefusalBlinksIt()
	{
		// The marker sits on the centre of the tile ahead, (2, 3), one step north of the start at
		// (2, 2). Turning south moves it to (2, 1).
		Assert.Same(Tile(2, 3), Player.TargetTile.CurrentTile);
		Assert.Equal(2f, Player.TargetTile.TargetTileGameObject.transform.position.x, 3);
		Assert.Equal(3f, Player.TargetTile.TargetTileGameObject.transform.position.z, 3);
		Turn(0, -1);
		Assert.Same(Tile(2, 1), Player.TargetTile.CurrentTile);

		Turn(0, 1);
		Run("tap Grab");
		Turn(1, 0);
		// Using the shovel on the seeds' tile is refused: the marker turns red, is still red at
		// 0.2 s and is white again by 0.32 s.
		Run("tap Interact", "anim UseAction");
		Assert.Equal("red", MarkerColor);
		Run("wait 0.2");
		Assert.Equal("red", MarkerColor);
		Run("wait 0.12");
		Assert.Equal("white", MarkerColor);
	}

	[Fact]
	public void GrabTakesTheItemAndPutsItDownOnlyOnAFreeTile()
	{
		var shovel = (ShovelItem)Tile(2, 3).Interactable;
		Run("tap Grab");
		Assert.Same(shovel, Player.Inventory.HoldingItem);
		Assert.Null(Tile(2, 3).Interactable);
		Assert.NotNull(shovel.OnPressDownItem);

		Turn(1, 0);
		// A Grab toward an item while already holding one changes nothing: the shovel stays in
		// hand and the seeds stay on (3, 2).
		Run("tap Grab");
		Assert.Same(shovel, Player.Inventory.HoldingItem);
		Assert.IsType<Seeds>(Tile(3, 2).Interactable);

		Turn(1, 1);
		// On the free tile (3, 3) the shovel is put down at that tile's position, and its
		// OnPressDownItem handler is cleared.
		Run("tap Grab");
		Assert.Null(Player.Inventory.HoldingItem);
		Assert.Same(shovel, Tile(3, 3).Interactable);
		Assert.Equal(3f, shovel.transform.position.x, 3);
		Assert.Null(shovel.OnPressDownItem);
	}

	[Fact]
	public void ShovelDigsCoversAndReopensWithPooledDirtPuffs()
	{
		// The first use opens a hole on (2, 3) and makes a single dirt puff.
		Run("tap Grab", "tap Interact", "anim UseAction");
		GridTile tile = Tile(2, 3);
		Assert.False(tile.Hole.alreadyGrounded);
		PoolableObject puff = Assert.Single(UnityEngine.Object.FindObjectsOfType<PoolableObject>());

		// The next two uses cover the hole and reopen it, adding one puff each, for three in all.
		Run("anim UseAction");
		Assert.True(tile.Hole.alreadyGrounded);
		Run("anim UseAction");
		Assert.False(tile.Hole.alreadyGrounded);
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<PoolableObject>().Length);

		// At 1.9 s after the uses the first puff is still active, and by 2.1 s every puff has gone
		// from the search.
		Run("wait 1.9");
		Assert.True(puff.gameObject.activeSelf);
		Run("wait 0.2");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<PoolableObject>());
		// The next dig brings back the same puff object instead of making a new one, placed at the
		// centre of (2, 3).
		Run("anim UseAction");
		Assert.Same(puff, Assert.Single(UnityEngine.Object.FindObjectsOfType<PoolableObject>()));
		Assert.Equal(new Vector3(2f, 0f, 3f).ToString(), puff.transform.position.ToString());
	}

	[Fact]
	public void ShovelOnAnItemOrAPlantedCoveredHoleBlinks()
	{
		PlantAndCover();
		// On the covered hole that holds a plant, the shovel neither reopens the hole nor
		// succeeds; the marker blinks red.
		Run("wait 0.5", "tap Interact", "anim UseAction");
		Assert.True(Tile(2, 3).Hole.alreadyGrounded);
		Assert.Equal("red", MarkerColor);
	}

	[Fact]
	public void F1AndF2LoadTheMissionsWithOneGameManager()
	{
		GameManager manager = GameManager.Instance;
		// F2 loads the second mission while the same GameManager instance stays the only one.
		Run("key F2", "wait 0.1");
		Assert.Equal("SCN_Mission02", SceneManager.GetActiveScene().name);
		Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>()));
		// In the second mission a shovel also lies on the tile ahead, so a Grab takes it.
		Run("tap Grab");
		Assert.IsType<ShovelItem>(Player.Inventory.HoldingItem);

		Run("key F1", "wait 0.1");
		Assert.Equal("SCN_Mission01", SceneManager.GetActiveScene().name);
		Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>()));
	}

	[Fact]
	public void GameLauncherRunsBeforeTheFirstSceneLoads()
	{
		// Reflection reads the attribute on OnGameLaunch. If the attribute is missing, the cast
		// gives null and the next line fails the test.
		var attribute = (RuntimeInitializeOnLoadMethodAttribute)Attribute.GetCustomAttribute(
			typeof(GameLauncher).GetMethod(nameof(GameLauncher.OnGameLaunch)), typeof(RuntimeInitializeOnLoadMethodAttribute));
		Assert.Equal(RuntimeInitializeLoadType.BeforeSceneLoad, attribute.LoadType);
	}

	[Fact]
	public void SeedsIntoAnOpenHoleMakeAPlantOfTheirData()
	{
		PlantNorth();
		PlantController plant = Tile(2, 3).Hole.ThisPlant;
		// A new plant starts in the Seed phase with its stats panel hidden, and the marker stays
		// white because the planting was accepted.
		Assert.Equal(PlantLifePhase.Seed, plant.LifePhase);
		Assert.False(plant.PlantStats.gameObject.activeSelf);
		Assert.Equal("white", MarkerColor);
	}

	[Fact]
	public void SeedsIntoACoveredHoleBlink()
	{
		// The hole is dug and then covered at once, so the seeds are refused and no plant is made.
		Run("tap Grab", "tap Interact", "anim UseAction", "anim UseAction");
		Fetch(1);
		Run("tap Interact", "anim UseAction");
		Assert.Equal("red", MarkerColor);
		Assert.Null(Tile(2, 3).Hole.ThisPlant);
	}

	[Fact]
	public void WateringCanWatersWhileHeldAndUnlocksOnRelease()
	{
		PlantController plant = PlantAndCover();
		Fetch(-1);
		// Inputs get locked through the LockInputs animation event. After one second of watering
		// the level has reached between 0.25 and 0.3.
		Run("press Interact", "wait 0.02", "anim LockInputs", "wait 1");
		Assert.True(Garden.WaterParticle.activeSelf);
		float watered = plant.PlantStats.WaterBarSlider.value;
		Assert.InRange(watered, 0.25f, 0.3f);

		// Releasing the button stops the particle and unlocks the inputs, and the water level then
		// starts to fall.
		Run("release Interact", "wait 1");
		Assert.False(Garden.WaterParticle.activeSelf);
		Assert.False(Player.Inputs.lockInputs);
		Assert.True(plant.PlantStats.WaterBarSlider.value < watered);
	}

	[Fact]
	public void CoveredWateredPlantGrowsToDoneAndADryOneDoesNot()
	{
		PlantController plant = PlantAndCover();
		// A covered plant that has had no water makes no progress in 2 s and shows the water
		// warning.
		Run("wait 2");
		Assert.Equal(0f, plant.PlantStats.ProgressBarSlider.value);
		Assert.True(plant.PlantStats.WaterWarningIcon.enabled);

		Fetch(-1);
		// After two seconds of watering the plant is still a Seed. Counting from the release, it
		// is a Sprout by 2 s, Growing by 5 s and Done by 10 s, with progress at exactly 1.
		Run("press Interact", "wait 2", "release Interact");
		Assert.Equal(PlantLifePhase.Seed, plant.LifePhase);
		Assert.False(plant.PlantStats.WaterWarningIcon.enabled);
		Run("wait 2");
		Assert.Equal(PlantLifePhase.Sprout, plant.LifePhase);
		Run("wait 3");
		Assert.Equal(PlantLifePhase.Growing, plant.LifePhase);
		Run("wait 5");
		Assert.Equal(PlantLifePhase.Done, plant.LifePhase);
		Assert.Equal(1f, plant.PlantStats.ProgressBarSlider.value);
	}

	[Fact]
	public void FertilizerLogsOnACoveredHoleAndBlinksElsewhere()
	{
		PlantAndCover();
		// The shovel is put down on (3, 3), and the item from (2, 1) south of the player is taken
		// up for use as fertilizer.
		Turn(1, 1);
		Run("tap Grab");
		Turn(0, -1);
		Run("tap Grab");
		// On the bare tile to the south, the fertilizer logs nothing and blinks. On the covered
		// hole to the north, it logs its message.
		Assert.DoesNotContain("using fertilizer", Log(() => Run("tap Interact")));
		Assert.Equal("red", MarkerColor);

		Turn(0, 1);
		Assert.Contains("using fertilizer", Log(() => Run("tap Interact")));
	}

	private static void GrowNorth()
	{
		PlantAndCover();
		Fetch(-1);
		// Two seconds of water and then nine more are enough, as the assertions of its callers
		// show, to bring the plant to Done.
		Run("press Interact", "wait 2", "release Interact", "wait 9");
	}

	[Fact]
	public void GrownPlantCountsOnItsCardAndTheRequiredAmountEndsTheMission()
	{
		Run("key F2", "wait 0.1");
		// Mission 2 holds one task: one plant of Garden.PlantData, with that data's thumbnail on
		// its card.
		MissionTaskStatus task = Assert.Single(MissionManager.Instance.TaskStatuses);
		Assert.Equal("0/1", task.UICard.CounterText.text);
		Assert.Same(Garden.PlantData.Thumbnail, task.UICard.ThumbnailImage.sprite);

		// The log is captured around the whole growth so that the completion message can be found.
		string log = Log(GrowNorth);
		Assert.Equal(PlantLifePhase.Done, Tile(2, 3).Hole.ThisPlant.LifePhase);
		Assert.Equal("1/1", task.UICard.CounterText.text);
		Assert.True(task.UICard.Check.activeSelf);
		Assert.True(MissionManager.Instance.MissionEnded);
		Assert.Contains("mission completed", log);
	}

	[Fact]
	public void PlantOfAnotherDataCountsForNone()
	{
		((Seeds)Tile(3, 2).Interactable).PlantData = new PlantData { Prefab = Garden.PlantData.Prefab };
		// The seeds now carry a different PlantData that only shares the prefab, so the grown
		// plant leaves the first task's 0/2 counter as it is and the mission open.
		GrowNorth();
		Assert.Equal(PlantLifePhase.Done, Tile(2, 3).Hole.ThisPlant.LifePhase);
		Assert.Equal("0/2", MissionManager.Instance.TaskStatuses[0].UICard.CounterText.text);
		Assert.False(MissionManager.Instance.MissionEnded);
	}

	[Fact]
	public void TimeLimitEndsTheMissionUnfinished()
	{
		// With the 0.1 s of launch, scene time is about 179.9 s here and the mission is still
		// running. It has ended by about 180.1 s, with the task still unfinished.
		Run("wait 179.8");
		Assert.False(MissionManager.Instance.MissionEnded);
		Assert.Contains("time is up", Log(() => Run("wait 0.2")));
		Assert.True(MissionManager.Instance.MissionEnded);
		Assert.False(MissionManager.Instance.TaskStatuses[0].TaskCompleted);
	}

	[Fact]
	public void PlantStatsPlaceTheDrownMarkAndHideADryMarkAtZero()
	{
		PlantController plant = UnityEngine.Object.Instantiate(Garden.PlantData.Prefab, Vector3.zero, Quaternion.identity);
		UIPlantStats stats = plant.PlantStats;
		// Each mark is placed at its level times 100 along the bar, so 0.8 gives 80 and 0.25 gives
		// 25. A dry level of 0 hides the dry mark.
		stats.Setup(new PlantData { SproutProgressLevel = 0.25f, DryWaterLevel = 0f, DrownWaterLevel = 0.8f });
		Assert.Equal(80f, stats.DrownMark.anchoredPosition.x, 3);
		Assert.True(stats.DrownMark.gameObject.activeSelf);
		Assert.False(stats.DryMark.gameObject.activeSelf);
		Assert.Equal(25f, stats.SproutMark.anchoredPosition.x, 3);

		// A dry level of 0.3 places the dry mark at 30, and a drown level of 1 hides the drown
		// mark.
		stats.Setup(new PlantData { DryWaterLevel = 0.3f, DrownWaterLevel = 1f });
		Assert.Equal(30f, stats.DryMark.anchoredPosition.x, 3);
		Assert.False(stats.DrownMark.gameObject.activeSelf);
	}
}
