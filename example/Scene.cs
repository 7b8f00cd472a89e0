// The host's part, as Unity would load it: the scene's objects, components, inspector values and
// button wiring. Its data is made up. Run drives frames and input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole object tree in code and keeps its own registries of panels, buttons, labels and
/// bars in creation order. Run uses them to click buttons by name and to print only what is active
/// in the hierarchy.
/// </summary>
public class Scene
{
	public GameObject root, mainMenu, levelsPanel, garageWorld, gameContainer;
	public GameHud hud;
	public Garage garage;
	public UserInterface ui;
	/// <summary>
	/// Nine buses, one for each slot of PersistentObject's nine-entry car arrays.
	/// </summary>
	public GameObject[] buses = new GameObject[9];
	public Transform[] traffic;
	/// <summary>
	/// One button for each career level; Load builds three levels.
	/// </summary>
	public LevelButton[] levelButtons = new LevelButton[3];
	public ItemButtonStore storeItem;
	public TrafficSystemTrafficLight trafficLight;
	List<GameObject> panels = new List<GameObject>();
	List<Button> buttons = new List<Button>();
	List<Text> labels = new List<Text>();
	List<Image> bars = new List<Image>();
	/// <summary>
	/// Set by arrive and cleared by leave; while it is set, every frame first calls
	/// closeToPark(true).
	/// </summary>
	bool atStop;
	/// <summary>
	/// The last scene built. Build destroys its root, so the old objects leave GameObject.all and
	/// FindObjectOfType finds only the new scene's objects.
	/// </summary>
	static Scene current;

	public static Scene Build()
	{
		if (current != null)
			UnityEngine.Object.Destroy(current.root);
		current = new Scene();
		current.Load();
		// Load builds under an inactive root, so no Awake runs during the build. Activating the
		// root then sends Awake and OnEnable depth first in creation order, which lets
		// DataManager, the first child, set its Instance before any later component runs.
		current.root.SetActive(true);
		// One frame runs Start on every component and prints the opening state; a zero wait still
		// runs a frame.
		current.Run("wait 0");
		return current;
	}

	/// <summary>
	/// Parents first and only then sets the active state, so an object made under the inactive root
	/// does not start its lifecycle early; objects are active by default.
	/// </summary>
	GameObject Obj(string name, GameObject parent, bool active = true)
	{
		var item = new GameObject(name);
		item.transform.parent = parent.transform;
		item.SetActive(active);
		return item;
	}

	/// <summary>
	/// Panels start hidden unless asked otherwise and are listed for Run's output.
	/// </summary>
	GameObject AddPanel(string name, GameObject parent, bool active = false)
	{
		var panel = Obj(name, parent, active);
		panels.Add(panel);
		return panel;
	}

	Text AddLabel(string name, GameObject parent)
	{
		var label = Obj(name, parent).AddComponent<Text>();
		labels.Add(label);
		return label;
	}

	Image AddBar(string name, GameObject parent)
	{
		var bar = Obj(name, parent).AddComponent<Image>();
		bars.Add(bar);
		return bar;
	}

	/// <summary>
	/// A null click adds no listener here, but the button is still listed, so click can find it.
	/// </summary>
	Button AddButton(string name, GameObject parent, Action click)
	{
		var button = Obj(name, parent).AddComponent<Button>();
		if (click != null)
			button.onClick.AddListener(click);
		buttons.Add(button);
		return button;
	}

	GameObject Bus(int index, GameObject parent)
	{
		// Only Bus1 starts active. Stats grow with the index: Bus1 has speed 60, brake 30000,
		// drive 40000 and capacity 20; Bus9 has 100, 70000, 80000 and 60.
		var bus = Obj("Bus" + (index + 1), parent, index == 0);
		var physics = bus.AddComponent<VehicleController>();
		physics.maxSpeedForward = 60 + 5 * index;
		physics.maxBrakeForce = 30000 + 5000 * index;
		physics.maxDriveForce = 40000 + 5000 * index;
		var controls = bus.AddComponent<BusControls>();
		controls.capacity = 20 + 5 * index;
		controls.doors = new[] { Obj("FrontDoor", bus).AddComponent<BusDoor>(), Obj("BackDoor", bus).AddComponent<BusDoor>() };
		controls.lights = AddPanel("BusLights", bus);
		controls.passengers = Obj("Passengers", bus).transform;
		bus.AddComponent<CarCollider>();
		// Five colour objects with only Colour1 active, which matches CarProperties.index starting
		// at 0.
		bus.AddComponent<CarProperties>().colors = Enumerable.Range(1, 5).Select(c => Obj("Colour" + c, bus, c == 1)).ToArray();
		return bus;
	}

	/// <summary>Each stop is a time, boarding and leaving triple.</summary>
	LevelClass Level(string name, int weather, params int[] stops)
	{
		// Levels start hidden. stops.Length / 3 counts whole triples, so trailing values that do
		// not fill a triple are dropped.
		var level = Obj(name, gameContainer, false).AddComponent<LevelClass>();
		level.weather = weather;
		level.busStations = new BusStation[stops.Length / 3];
		for (int i = 0; i < level.busStations.Length; i++)
		{
			var station = level.busStations[i] = Obj("Stop" + (i + 1), level.gameObject).AddComponent<BusStation>();
			station.time = stops[3 * i];
			station.passengers = new BusStation.Passengers { boardingPassengers = stops[3 * i + 1], leavingPassengers = stops[3 * i + 2] };
			// Each stop's focus panel is named after its level and stop, so Run's output shows
			// which stop is focused.
			station.focus = AddPanel(name + " stop " + (i + 1), station.gameObject);
			station.waitingPassengers = Obj("Waiting", station.gameObject);
		}
		return level;
	}

	/// <summary>
	/// Each end button hides its own panel before calling the hud, so the same four buttons work on
	/// the pause, complete, arcade-end and fail panels.
	/// </summary>
	void EndButtons(GameObject panel)
	{
		AddButton("Restart", panel, () => { panel.SetActive(false); hud.restartClick(); });
		AddButton("Menu", panel, () => { panel.SetActive(false); hud.menuClick(); });
		AddButton("Garage", panel, () => { panel.SetActive(false); hud.garageClick(); hud.menuClick(); });
		AddButton("Levels", panel, () => { panel.SetActive(false); hud.levelClick(); });
	}

	void Load()
	{
		root = new GameObject("Scene");
		root.SetActive(false);
		Obj("DataManager", root).AddComponent<DataManager>();
		Obj("LocalDataManager", root).AddComponent<LocalDataManager>();
		Obj("RateMe", root).AddComponent<RateMeHandlerHandler>();
		Obj("TestAd", root).AddComponent<TestAd>();
		var camera = Obj("Main Camera", root);
		camera.AddComponent<Camera>();
		var cameraController = camera.AddComponent<VehicleCameraController>();
		trafficLight = Obj("TrafficLight", root).AddComponent<TrafficSystemTrafficLight>();
		// AIOptimizer and EnvironmentManager share the two traffic transforms. Their positions are
		// set before the root is activated, so EnvironmentManager's Awake records z 50 and 120 as
		// the start positions that ResetMap restores.
		traffic = new[] { AddPanel("NearCar", root, true).transform, AddPanel("FarCar", root, true).transform };
		traffic[0].position = new Vector3(0, 0, 50);
		traffic[1].position = new Vector3(0, 0, 120);
		Obj("AIOptimizer", root).AddComponent<AIOptimizer>().cars = traffic;
		garageWorld = Obj("GarageWorld", root, false);
		var busesObject = Obj("Buses", root);
		for (int i = 0; i < buses.Length; i++)
			buses[i] = Bus(i, busesObject);

		gameContainer = Obj("GameContainer", root);
		var container = gameContainer.AddComponent<LevelContainer>();
		// Each stop is a triple of time, boarding and leaving. Level1 has four stops: 5 + 3 + 4 =
		// 12 passengers board and 0 + 2 + 3 + 7 = 12 leave. Level2 (three stops) and Level3 (four
		// stops) also balance, and only Level2 uses weather 1.
		container.levels = new[] { Level("Level1", 0, 60, 5, 0, 45, 3, 2, 45, 4, 3, 40, 0, 7), Level("Level2", 1, 50, 6, 0, 40, 4, 3, 40, 0, 7), Level("Level3", 0, 40, 8, 0, 35, 5, 4, 35, 3, 5, 30, 0, 7) };
		container.arcadeLevel = Level("ArcadeLevel", 0, 30, 5, 0, 30, 3, 3, 30, 0, 5);
		gameContainer.AddComponent<PlayerCar>().cars = buses;
		// Weather index 0 shows Sunny and index 1 shows Rain, as chosen by each level's weather.
		gameContainer.AddComponent<WeatherManager>().weathers = new[] { AddPanel("Sunny", gameContainer), AddPanel("Rain", gameContainer) };
		gameContainer.AddComponent<EnvironmentManager>().mapObjects = traffic;

		var uiObject = Obj("UI", root);
		ui = uiObject.AddComponent<UserInterface>();
		ui.audioListener = camera.AddComponent<AudioListener>();
		var title = AddPanel("Titlescreen", uiObject, true);
		var game = AddPanel("Game", uiObject);
		// The order follows ScreenName: Titlescreen is 0 and Game is 1.
		ui.screens = new[] { title, game };
		mainMenu = AddPanel("MainMenu", title, true);
		levelsPanel = AddPanel("Levels", title);
		var garageScreen = AddPanel("Garage", title);
		// Index 0 is the main menu and index 1 is the garage screen, for
		// DataManager.defaultScreen.
		ui.titlePanels = new[] { mainMenu, garageScreen };
		AddButton("Career", mainMenu, ShowLevels);
		AddButton("Arcade", mainMenu, () => OpenGarage(GameType.Arcade));
		AddButton("Reset", mainMenu, () => hud.resetProgress());
		for (int i = 0; i < levelButtons.Length; i++)
		{
			// Level buttons get no listener here; ShowLevels passes PlayLevel to each one through
			// setButton.
			var button = levelButtons[i] = AddButton("Level" + (i + 1), levelsPanel, null).gameObject.AddComponent<LevelButton>();
			button.levelIndex = AddLabel("Level" + (i + 1) + " number", button.gameObject);
			button.completed = AddPanel("Level" + (i + 1) + " done", button.gameObject);
			button.locked = AddPanel("Level" + (i + 1) + " locked", button.gameObject);
			button.unlockButton = AddPanel("Level" + (i + 1) + " unlock", button.gameObject);
		}

		garage = garageScreen.AddComponent<Garage>();
		var garagePanel = garage.menuPanel = garage.panel = AddPanel("GaragePanel", garageScreen);
		garage.garageObject = garageWorld;
		garage.playButton = AddButton("Play", garagePanel, null).gameObject;
		garage.buyButton = AddButton("Buy", garagePanel, null).gameObject;
		garage.buyLabel = AddLabel("Price", garagePanel);
		garage.buyColorButton = AddButton("BuyColour", garagePanel, null).gameObject;
		garage.leftColorButton = AddButton("ColourLeft", garagePanel, null).gameObject;
		garage.rightColorButton = AddButton("ColourRight", garagePanel, null).gameObject;
		garage.leftButton = AddButton("Left", garagePanel, null).gameObject;
		garage.rightButton = AddButton("Right", garagePanel, null).gameObject;
		garage.carsArray = garage.performanceArray = buses;
		// Bars print their x scale; nosFill appears as BrakeBar and handlingFill as DriveBar.
		garage.speedFill = AddBar("SpeedBar", garagePanel);
		garage.nosFill = AddBar("BrakeBar", garagePanel);
		garage.handlingFill = AddBar("DriveBar", garagePanel);
		garage.busCapacity = AddLabel("Capacity", garagePanel);
		garage.colorPriceText = AddLabel("ColourPrice", garagePanel);
		var diamonds = AddLabel("Diamonds", garagePanel);
		diamonds.gameObject.AddComponent<CurrencyPanel>().coinsLabel = diamonds;
		ui.storePanel = AddPanel("Store", title);
		storeItem = Obj("Item", ui.storePanel).AddComponent<ItemButtonStore>();
		storeItem.currencyLabel = AddLabel("ItemDiamonds", storeItem.gameObject);
		storeItem.localPriceLabel = AddLabel("ItemPrice", storeItem.gameObject);
		storeItem.icon = storeItem.gameObject.AddComponent<ImageArray>();
		storeItem.icon.image = storeItem.gameObject.AddComponent<Image>();
		storeItem.icon.sprites = new[] { new Sprite(), new Sprite() };
		// This is called while the root is still inactive, so it runs before any component's
		// Awake.
		storeItem.setButton("5000 diamonds", "0.99 $", 1);
		AddButton("Back", ui.storePanel, ui.backToPanel);

		hud = game.AddComponent<GameHud>();
		game.AddComponent<CameraCycles>().cameraController = cameraController;
		game.AddComponent<PassengerManagement>();
		game.AddComponent<NotificationHandler>();
		var controller = game.AddComponent<GameController>();
		hud.garageObject = garageWorld;
		hud.gameContainer = gameContainer;
		hud.processTraffic = gameContainer.AddComponent<ProcessAllTraffic>();
		// NotificationHandler shows these amounts: a green light gives 100 in career and 50 in
		// arcade, a station gives 300 in career and 200 in arcade, and any red light takes off
		// 150.
		hud.greenLCR = 100;
		hud.greenLAR = 50;
		hud.arcadeSR = 200;
		hud.careerSR = 300;
		hud.redLCP = 150;
		hud.hudPanel = AddPanel("HUD", game);
		hud.timeLabel = AddLabel("Time", hud.hudPanel);
		hud.pausePanel = AddPanel("Paused", game);
		// Pause hides the top panel and pushes the pause panel onto UserInterface's stack; Resume
		// pops it.
		AddButton("Pause", hud.hudPanel, () => ui.goToPanel(hud.pausePanel));
		AddButton("Resume", hud.pausePanel, ui.backToPanel);
		EndButtons(hud.pausePanel);
		hud.boardButton = AddButton("Board", hud.hudPanel, hud.BoardPassengers);
		hud.boardButton.gameObject.AddComponent<BoardButton>();
		AddButton("Lights", hud.hudPanel, hud.ToggleLights);
		// Starts shown, which matches GameController.showControls starting true.
		controller.controls = AddPanel("Controls", hud.hudPanel, true);
		hud.busHUD = AddPanel("BusHUD", game);
		hud.gameStatus = Obj("Status", hud.busHUD).AddComponent<GameStatus>();
		var status = hud.gameStatus.textObjects;
		status.currency = AddLabel("Money", hud.gameStatus.gameObject);
		status.statusReward = AddLabel("Reward", hud.gameStatus.gameObject);
		status.passengersImage = Obj("Mood", hud.gameStatus.gameObject).AddComponent<PassegersArray>();
		// Mood images sit at index 0 for Happy, 1 for Neutral and 2 for Mad, for
		// PassegersArray.Show.
		status.passengersImage.images = new[] { AddPanel("Happy", status.passengersImage.gameObject), AddPanel("Neutral", status.passengersImage.gameObject), AddPanel("Mad", status.passengersImage.gameObject) };
		hud.tutorialPanel = AddPanel("Tutorial", game);
		AddButton("Start", hud.tutorialPanel, hud.endTutorial);
		hud.completePanel = AddPanel("Complete", game);
		AddButton("Next", hud.completePanel, () => { hud.SetReward(); hud.clickContinueFromWin(); });
		EndButtons(hud.completePanel);
		hud.arcadePanel = AddPanel("ArcadeEnd", game);
		EndButtons(hud.arcadePanel);
		hud.failPanel = AddPanel("Fail", game);
		hud.failPanel.AddComponent<FailPanel>().nextLevel = AddButton("Continue", hud.failPanel, hud.clickContinueFromLose).gameObject;
		EndButtons(hud.failPanel);
	}

	void ShowLevels()
	{
		var data = DataManager.Instance;
		// The buttons are rebuilt on each Career click. With one level done in the pack, level 1
		// is open and completed, level 2 is open, and level 3 is locked.
		for (int i = 0; i < levelButtons.Length; i++)
			levelButtons[i].setButton(i, data.isLevelActive(data.currentPack, i), i < data.levelsDone(data.currentPack), PlayLevel);
		mainMenu.SetActive(false);
		levelsPanel.SetActive(true);
	}

	void PlayLevel(int index)
	{
		// A locked index is ignored. Otherwise currentLevel is set before the garage opens, so
		// LevelContainer.currentLevel points at the chosen level.
		if (!DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, index))
			return;
		DataManager.Instance.currentLevel = index;
		OpenGarage(GameType.Career);
	}

	void OpenGarage(GameType type)
	{
		DataManager.Instance.currentGameType = type;
		mainMenu.SetActive(false);
		levelsPanel.SetActive(false);
		garage.gameObject.SetActive(true);
	}

	/// <summary>Runs one command; each runs at least one frame of 1/30 s, then prints what shows.</summary>
	public void Run(string command)
	{
		// Words are split on spaces with empty entries dropped; words after the second are
		// ignored, and a missing argument becomes an empty string.
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : "";
		float seconds = 0;
		// An empty line falls to default, which prints an error. Every error path returns before
		// any frame runs or any state is printed.
		switch (words.Length > 0 ? words[0] : "")
		{
			case "click":
				// Button names repeat across panels, so the first active button with that name in
				// creation order wins; for example, only the Restart on the visible end panel
				// matches.
				var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.gameObject.name == argument);
				if (button == null)
				{
					Console.WriteLine("error: no active button " + argument);
					return;
				}
				button.onClick.Invoke();
				break;
			case "wait":
				// Parsing uses the invariant culture, so 0.5 parses in any locale; wait 2 runs 60
				// frames.
				if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Console.WriteLine("error: wait takes seconds");
					return;
				}
				break;
			case "arrive":
				// This only sets the flag; closeToPark(true) runs in the frame loop below,
				// starting with this command's own frame.
				atStop = true;
				break;
			case "leave":
				atStop = false;
				// closeToPark(false) is called once here, not once per frame.
				hud.closeToPark(false);
				break;
			case "crash":
				hud.OnPlayerCollision();
				break;
			case "light":
				if (argument != "red" && argument != "green")
				{
					Console.WriteLine("error: light red or light green");
					return;
				}
				trafficLight.status = argument == "red" ? TrafficSystemTrafficLight.Status.Red : TrafficSystemTrafficLight.Status.Green;
				hud.CheckLights(trafficLight);
				break;
			default:
				Console.WriteLine("error: unknown command " + command);
				return;
		}
		// The frame count is seconds × 30, rounded, with a minimum of one. wait 0.5 runs 15
		// frames; a zero or negative wait, like every other command, runs one frame.
		for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds * 30)); frame++)
		{
			// This is called before each frame's Start and Update calls.
			if (atStop)
				hud.closeToPark(true);
			Host.Frame(1 / 30f);
		}
		// Only objects active in the hierarchy are printed, in creation order.
		Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		Console.WriteLine("buttons: " + string.Join(", ", buttons.Where(b => b.gameObject.activeInHierarchy).Select(b => b.gameObject.name)));
		foreach (var label in labels.Where(l => l.gameObject.activeInHierarchy))
			Console.WriteLine("  " + label.gameObject.name + ": " + label.text);
		foreach (var bar in bars.Where(b => b.gameObject.activeInHierarchy))
			Console.WriteLine("  " + bar.gameObject.name + ": " + bar.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
	}
}
