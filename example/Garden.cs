/*
 * Builds in code the objects the game's scripts expect from the editor, then starts the game.
 * Launch calls the game's launch method and makes an inactive root of templates that survives
 * scene loads: two puffs, a hole, a plant with its stats bars and a mission card. It then
 * registers two mission scenes that differ only in plant count and time limit, and loads the
 * first. Each scene build lays out a game manager with two object pools, a tile grid, a wall, the
 * wired-up player, four items, a camera and a mission manager, and refreshes the static fields
 * other code reads. Private fields are filled by name through Engine.SetField, which throws if a
 * name matches no field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: lays out the prefabs and the two mission scenes that the scripts expect.
/// Missing art is a blank placeholder.
/// </summary>
public static class Garden
{
	public const int TileLayer = 8;
	public const int WallLayer = 9;
	/// <summary>
	/// Sets both the grid's dimensions and the wall's length; tiles sit at integer x and z from 0
	/// to 4.
	/// </summary>
	public const int Size = 5;

	/// <summary>
	/// Set once in MakePrefabs and shared by both scenes' tasks and the seeds item, so a grown
	/// plant matches its task by this one reference.
	/// </summary>
	public static PlantData PlantData;
	/// <summary>
	/// Player, Tiles, Camera and WaterParticle are reassigned on every scene build, so after a load
	/// they point at the new scene's objects.
	/// </summary>
	public static PlayerActor Player;
	public static GridTile[,] Tiles;
	public static Camera Camera;
	public static GameObject WaterParticle;

	private static Transform prefabs;
	private static PoolableObject dirtPuff, smokePuff;
	private static GroundHole hole;
	private static UIMissionCard card;

	/// <summary>
	/// Starts the game as Unity does: the launch method, then the first scene.
	/// </summary>
	public static void Launch()
	{
		// Runs before any template or scene exists.
		GameLauncher.OnGameLaunch();
		// Must precede LoadScene, since each scene build reads dirtPuff, smokePuff, hole, card and
		// PlantData.
		MakePrefabs();
		// The builders run at each load, so every load gets a fresh MissionTaskSet: the first
		// mission needs two plants within 180 s, the second one plant within 120 s.
		Engine.RegisterScene("SCN_Mission01", () => Build(TaskSet(2, 180)));
		Engine.RegisterScene("SCN_Mission02", () => Build(TaskSet(1, 120)));
		SceneManager.LoadScene("SCN_Mission01");
	}

	private static MissionTaskSet TaskSet(int amount, int seconds)
	{
		var set = new MissionTaskSet { MissionTimeLimitInSeconds = seconds };
		set.Tasks.Add(new MissionTaskData { PlantData = PlantData, AmountRequired = amount });
		return set;
	}

	/// <summary>
	/// Prefabs are assets: they lie under an inactive root that scene loads keep.
	/// </summary>
	private static void MakePrefabs()
	{
		prefabs = new GameObject("Prefabs").transform;
		// The root is deactivated before anything is added, so the templates get no Awake or other
		// messages; their own activeSelf stays true, so copies placed outside this root come
		// alive.
		prefabs.gameObject.SetActive(false);
		// Scene loads destroy every root not marked here, so without this the templates would
		// vanish with the first scene.
		Object.DontDestroyOnLoad(prefabs);
		dirtPuff = Add<PoolableObject>("DirtPuff", prefabs);
		smokePuff = Add<PoolableObject>("SmokePuff", prefabs);

		hole = Add<GroundHole>("Hole", prefabs);
		Engine.SetField(hole, "groundHole", Add<Transform>("CoveredHole", prefabs).gameObject);
		// The mask is a child of the hole, so each cloned hole gets its own mask.
		Engine.SetField(hole, "holeMask", Add<Renderer>("HoleMask", hole.transform));

		PlantController plant = Add<PlantController>("Plant", prefabs);
		UIPlantStats stats = plant.PlantStats = Add<UIPlantStats>("PlantStats", plant.transform);
		stats.ProgressBarSlider = Add<Slider>("ProgressBar", stats.transform);
		stats.WaterBarSlider = Add<Slider>("WaterBar", stats.transform);
		stats.WaterWarningIcon = Add<Image>("WaterWarning", stats.transform);
		stats.MinProgressMark = Add<RectTransform>("MinProgressMark", stats.transform);
		stats.MaxProgressMark = Add<RectTransform>("MaxProgressMark", stats.transform);
		// Only the two max marks are moved, so each bar spans x from 0 to 100; the sprout,
		// growing, dry and drown marks stay at 0.
		stats.MaxProgressMark.anchoredPosition = new Vector2(100f, 0f);
		stats.SproutMark = Add<RectTransform>("SproutMark", stats.transform);
		stats.GrowingMark = Add<RectTransform>("GrowingMark", stats.transform);
		stats.MinWaterMark = Add<RectTransform>("MinWaterMark", stats.transform);
		stats.MaxWaterMark = Add<RectTransform>("MaxWaterMark", stats.transform);
		stats.MaxWaterMark.anchoredPosition = new Vector2(100f, 0f);
		stats.DryMark = Add<RectTransform>("DryMark", stats.transform);
		stats.DrownMark = Add<RectTransform>("DrownMark", stats.transform);
		// The level thresholds keep PlantData's field defaults of 0.3, 0.6, 0.2 and 0.8.
		PlantData = new PlantData { Prefab = plant, Thumbnail = new Sprite() };

		card = Add<UIMissionCard>("MissionCard", prefabs);
		card.ThumbnailImage = Add<Image>("Thumbnail", card.transform);
		card.CounterText = Add<TMP_Text>("Counter", card.transform);
		card.Overlay = Add<Transform>("Overlay", card.transform).gameObject;
		card.Check = Add<Transform>("Check", card.transform).gameObject;
		card.Overlay.SetActive(false);
		card.Check.SetActive(false);
	}

	/// <summary>
	/// A 5 by 5 grid of tiles; the player stands on (2,2) facing north, with the shovel ahead,
	/// the seeds east, the watering can west and the fertilizer south; a wall stands east.
	/// </summary>
	private static void Build(MissionTaskSet taskSet)
	{
		// A parent of null makes each scene object a root, which the next scene load destroys.
		GameManager manager = Add<GameManager>("GameManager", null);
		manager.DirtPool = manager.gameObject.AddComponent<ObjectPool>();
		manager.SmokePuffPool = manager.gameObject.AddComponent<ObjectPool>();
		// The pools' private prefab fields take the puff templates made in MakePrefabs.
		Engine.SetField(manager.DirtPool, "prefab", dirtPuff);
		Engine.SetField(manager.SmokePuffPool, "prefab", smokePuff);

		Tiles = new GridTile[Size, Size];
		for (int x = 0; x < Size; x++)
		{
			for (int z = 0; z < Size; z++)
			{
				// A tile's array index equals its world x and z; for example, tile (2,3) lies one
				// unit north of the centre tile (2,2).
				GridTile tile = Tiles[x, z] = Add<GridTile>($"tile ({x},{z})", null, new Vector3(x, 0f, z));
				tile.gameObject.layer = TileLayer;
				// A thin box on TileLayer, which is what the player's target-tile mask and the
				// items' layer masks select.
				tile.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 0.02f, 1f);
			}
		}

		// Centred at x 5.5 with width 0.5 and length 5, the wall spans x 5.25 to 5.75 and z -0.5
		// to 4.5, just past the last tile column, which ends at x 4.5.
		BoxCollider wall = Add<BoxCollider>("Wall", null, new Vector3(5.5f, 0.5f, 2f));
		wall.size = new Vector3(0.5f, 1f, Size);
		wall.gameObject.layer = WallLayer;

		MakePlayer(new Vector3(2f, 0f, 2f));
		// The shovel stands on tile (2,3), the one ahead of the player; the hole template goes
		// into its private holeObject field.
		Engine.SetField(Item<ShovelItem>("Shovel", 2, 3), "holeObject", hole);
		Item<Seeds>("Seeds", 3, 2).PlantData = PlantData;
		WateringCan can = Item<WateringCan>("WateringCan", 1, 2);
		// Made a child of the can and kept inactive; the same object is handed to the can's
		// private waterParticle field.
		WaterParticle = Add<Transform>("WaterParticle", can.transform).gameObject;
		WaterParticle.SetActive(false);
		Engine.SetField(can, "waterParticle", WaterParticle);
		Item<Fertilizer>("Fertilizer", 2, 1);

		Camera = Add<Camera>("Camera", null);
		// The camera is anchored on the centre tile, tilted 50 degrees about x and held 12 units
		// away.
		Camera.gameObject.AddComponent<CameraController>().Properties = new CameraProperties
		{
			AnchorPoint = new Vector3(2f, 0f, 2f),
			Orientation = new Vector3(50f, 0f, 0f),
			Distance = 12f,
			RelativeOffset = new Vector2(0f, 1f)
		};

		MissionManager mission = Add<MissionManager>("MissionManager", null);
		// These are set while the scene is built, before the mission manager gets Awake or Start,
		// since the engine holds messages until the builder returns.
		Engine.SetField(mission, "taskSet", taskSet);
		Engine.SetField(mission, "cardPrefab", card);
		Engine.SetField(mission, "cardsParent", Add<Transform>("Cards", null));
	}

	private static void MakePlayer(Vector3 position)
	{
		// Also stored in Garden.Player, which Session reads for input and state.
		PlayerActor actor = Player = Add<PlayerActor>("Player", null, position);
		GameObject body = actor.gameObject;
		actor.Properties = new PlayerProperties();
		// A child of the player one unit ahead, at (2,0,3) for the start position, so it moves and
		// turns with the player.
		actor.TargetTilePoint = Add<Transform>("TargetTilePoint", actor.transform, position + Vector3.forward);
		actor.Inputs = body.AddComponent<PlayerInputs>();
		actor.Movement = body.AddComponent<PlayerMovement>();
		actor.Inventory = body.AddComponent<PlayerInventory>();
		actor.Interaction = body.AddComponent<PlayerInteraction>();
		actor.TargetTile = body.AddComponent<PlayerTargetTile>();
		actor.Animations = body.AddComponent<PlayerAnimations>();
		// One chained assignment points every part's Actor back at the same actor.
		actor.Inputs.Actor = actor.Movement.Actor = actor.Inventory.Actor = actor.Interaction.Actor = actor.TargetTile.Actor = actor.Animations.Actor = actor;
		// 1 << 9 is 512, a mask holding only WallLayer.
		actor.Movement.DashMask = 1 << WallLayer;
		// 1 << 8 is 256, a mask holding only TileLayer.
		actor.TargetTile.TileLayerMask = 1 << TileLayer;
		actor.TargetTile.Range = 1f;
		actor.TargetTile.TargetTileGameObject = Add<Renderer>("TargetTileMarker", actor.transform, position);
		// The hand is placed one unit up and 0.4 units north of the player's start.
		Engine.SetField(actor.Inventory, "holdingItemSpot", Add<Transform>("Hand", actor.transform, position + new Vector3(0f, 1f, 0.4f)));
		Engine.SetField(actor.Animations, "anim", body.AddComponent<Animator>());
		Engine.SetField(body.AddComponent<PlayerAnimationEvents>(), "Actor", actor);
		body.AddComponent<Rigidbody>();
	}

	/// <summary>
	/// Places the item on tile (x,z) and fills the private model and layer-mask fields that every
	/// InteractableItem uses.
	/// </summary>
	private static T Item<T>(string name, int x, int z) where T : InteractableItem, new()
	{
		T item = Add<T>(name, null, new Vector3(x, 0f, z));
		Engine.SetField(item, "holdingModel", Add<Transform>("HoldingModel", item.transform).gameObject);
		Engine.SetField(item, "standingModel", Add<Transform>("StandingModel", item.transform).gameObject);
		Engine.SetField(item, "layerMask", (LayerMask)(1 << TileLayer));
		return item;
	}

	/// <summary>
	/// A new GameObject under the parent with the component; a Transform is the one it has.
	/// </summary>
	private static T Add<T>(string name, Transform parent, Vector3 position = default) where T : Component, new()
	{
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		// The position is set after the parent, so it is a world position; the default leaves the
		// object at the world origin, not at the parent.
		gameObject.transform.position = position;
		// A new GameObject already has a Transform, which is returned as is; a RectTransform is
		// not found, so AddComponent puts one in the Transform's place.
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}
}
