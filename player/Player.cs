// The start: does Unity's part for the game in src/. It builds the scene from src/'s components, runs frames, and
// turns typed lines into input (tap X Y, click NAME, drag NAME VALUE, wait SECONDS, quit), printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player {
	/// <summary>
	/// Build refills these lists each time it runs. Screen reports the panels and popups that are
	/// active in the hierarchy, in the order they were created, and the labels in the same way.
	/// </summary>
	static List<GameObject> panels, popups;
	static List<UILabel> labels;
	static Dictionary<string, UIScrollBar> bars;
	/// <summary>
	/// Each click name maps to the object whose behaviours get a message of that name, and to the
	/// panels that gate it. An empty array means the button is never gated. Registering the same
	/// name again replaces the earlier entry.
	/// </summary>
	static Dictionary<string, (GameObject target, GameObject[] on)> buttons;
	/// <summary>
	/// The second camera, whose rect and orthographic size Screen prints.
	/// </summary>
	static Camera viewport;

	/// <summary>
	/// The position is set before the parent. Attaching a parent leaves the position alone, so x, y
	/// and z stay world coordinates.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent == null ? null : parent.transform;
		return g;
	}

	/// <summary>
	/// The box is w by h by d, centred on the position. A trigger reports bodies that enter it. A
	/// solid box with no rigidbody pushes bodies along when it moves.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, float w, float h, float d, bool trigger = false) {
		GameObject g = Make(name, x, y, z);
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(w, h, d);
		c.isTrigger = trigger;
		return g;
	}

	// A coin or a prize: tagged, with a rigidbody and a collider.
	static GameObject Body(GameObject g, string tag, float size) {
		g.tag = tag;
		// Each frame the velocity is multiplied by 1 - 1 × 1/60, which leaves about 98% of it.
		g.AddComponent<Rigidbody>().drag = 1;
		g.AddComponent<Collider>().size = new Vector3(size, size, 0.2f);
		return g;
	}

	// A prefab of plain coins at the points given, as x, y pairs.
	static GameObject Group(string name, params float[] xy) {
		// The root and its coins are prefabs outside the scene, so nothing in the group acts until
		// it is instantiated. Each coin is placed before it is parented, which keeps it at its
		// world point.
		GameObject root = Engine.Prefab(name);
		for (int i = 0; i < xy.Length; i += 2) {
			GameObject coin = Body(Engine.Prefab("Coin"), "Coin", 0.5f);
			coin.transform.position = new Vector3(xy[i], xy[i + 1], 0);
			coin.transform.parent = root.transform;
		}
		return root;
	}

	static GameObject Panel(string name, GameObject parent = null, bool active = true) {
		GameObject g = Make(name, parent: parent);
		// A child panel is shown only while its parent is also active.
		g.SetActive(active);
		panels.Add(g);
		return g;
	}

	/// <summary>
	/// Screen lists a label only while its object is active in the hierarchy.
	/// </summary>
	static UILabel Label(string name, GameObject parent) {
		UILabel l = Make(name, parent: parent).AddComponent<UILabel>();
		labels.Add(l);
		return l;
	}

	static UIScrollBar Bar(string name, GameObject parent) {
		// A second bar with the same name would replace the first in the dictionary.
		return bars[name] = Make(name, parent: parent).AddComponent<UIScrollBar>();
	}

	// Buttons whose handlers are on the target's object, pressable only while one of the panels that hold them
	// is shown; those on no one panel, from every screen.
	static void Buttons(Component target, string names, params GameObject[] on) {
		// Names are separated by single spaces.
		foreach (string b in names.Split(' ')) {
			buttons[b] = (target.gameObject, on);
		}
	}

	static bool Pressable(string name) {
		// For example, "p3GC" is gated by PrizeMenu, so it can be pressed only while PrizeMenu is
		// active.
		return buttons.ContainsKey(name) && (buttons[name].on.Length == 0 || buttons[name].on.Any(p => p.activeInHierarchy));
	}

	// The scene, every component joined as its fields say. The table lies across x and y, seen from the camera
	// along +z: the pusher sweeps down toward the tray below y = 0, the drop area lies in its sweep, and the
	// gutters lie beside the table.
	public static void Build() {
		// The engine scene and the billing listeners are dropped, and the lists are recreated, so
		// Build can start a fresh session more than once.
		Engine.NewScene();
		Unibiller.Reset();
		panels = new List<GameObject>();
		popups = new List<GameObject>();
		labels = new List<UILabel>();
		bars = new Dictionary<string, UIScrollBar>();
		buttons = new Dictionary<string, (GameObject, GameObject[])>();

		// With orthographicSize 8 on the 800 by 800 screen, this camera sees world x and y from -8
		// to 8.
		GameObject cam = Make("Main Camera", 0, 0, -10);
		cam.tag = "MainCamera";
		// Camera.main finds this camera by its tag.
		cam.AddComponent<Camera>().orthographicSize = 8;

		// AddComponent on an active scene object runs Awake and OnEnable at once. Each component
		// below therefore wakes before Build sets its fields. Start waits for the first Frame,
		// after Build has finished.
		CoinSpawner spawner = Make("CoinSpawner").AddComponent<CoinSpawner>();
		Make("GameManager").AddComponent<GameManager>();
		Make("Preferences").AddComponent<Preferences>();
		Make("UnibillAPI").AddComponent<UnibillAPI>();

		SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
		// Every public AudioSource field gets a new source on the same object. Every AudioClip
		// field gets a blank clip named after the field, so each played sound logs that field's
		// name.
		foreach (FieldInfo f in typeof(SoundManager).GetFields()) {
			if (f.FieldType == typeof(AudioSource)) {
				f.SetValue(sound, sound.gameObject.AddComponent<AudioSource>());
			}
			else if (f.FieldType == typeof(AudioClip)) {
				f.SetValue(sound, new AudioClip { name = f.Name });
			}
		}

		GUIManager gui = Make("GUIManager").AddComponent<GUIManager>();
		gui.welcomeMenu = Panel("WelcomeMenu");
		gui.levelMenu = Panel("LevelMenu");
		gui.gameoverMenu = Panel("GameOverMenu");
		gui.prizeMenu = Panel("PrizeMenu");
		gui.settingsMenu = Panel("SettingsMenu");
		gui.coinShopMenu = Panel("CoinShopMenu");
		gui.gameHUD = Panel("GameHUD");
		gui.specialCoins = Panel("SpecialCoins");
		gui.tapHere = Panel("TapHere", gui.gameHUD);
		// Every panel starts active except this one and FreeCoinsLabel.
		gui.popUpGetMoreCoins = Panel("PopUpGetMoreCoins", active: false);
		gui.FreeCoinsLabel = Panel("FreeCoinsLabel", gui.coinShopMenu, false);
		gui.coinsGameLabel = Label("CoinsLabel", gui.gameHUD);
		gui.coinsSpawnTimeRemLabel = Label("CoinTimerLabel", gui.gameHUD);
		gui.levelLabel = Label("LevelLabel", gui.gameHUD);
		gui.prizeGameLabel = Label("PrizeCoinsLabel", gui.prizeMenu);
		gui.bonusCoinsLabel = Label("BonusCoinsLabel", gui.welcomeMenu);
		gui.regenLimitLabel = Label("RegenLimitLabel", gui.welcomeMenu);
		gui.shakeMeterSB = Bar("ShakeMeter", gui.gameHUD);
		gui.levelMeterSB = Bar("LevelMeter", gui.gameHUD);
		sound.vol = Bar("VolumeSlider", gui.settingsMenu);
		gui.numCoinsPopupTimeSet = 1;
		gui.numPrizesPopupTimeSet = 1;
		gui.cameraShakeMeterTime = 1;
		gui.forceSM = 2;
		// Ten inactive popups share these two points. They are listed so that Screen shows
		// whichever ones are active.
		GameObject popupStart = Make("PopupStart", 0, -2, -9), popupEnd = Make("PopupEnd", 0, 4, -9);
		for (int i = 0; i < 10; i++) {
			GameObject g = Make("Popup" + i);
			g.SetActive(false);
			PopupObject p = g.AddComponent<PopupObject>();
			p.startPos = popupStart;
			p.endPos = popupEnd;
			p.timeT = 1.5f;
			popups.Add(g);
		}
		gui.popups = popups;
		// These buttons have no gating panel, so they can be pressed from every screen.
		Buttons(gui, "FbLike MoreGames SpecialCoins MainGameScreen Settings CoinScreen PrizeScreen WelcomeScreen");
		Buttons(gui, "CoinGet55 CoinGet350 CoinGet850 CoinGet2200 FreeCoins", gui.coinShopMenu);
		Buttons(gui, "ShowPopGetCoinsNo ShowPopGetCoinsYes", gui.popUpGetMoreCoins);
		Buttons(gui, "ShakeMeter", gui.gameHUD);
		Buttons(gui, "WelcomeContinue", gui.welcomeMenu);

		// CoinManager and PrizeManager share these three points at y 2.5.
		List<GameObject> spawns = new List<GameObject> { Make("Spawn1", -2, 2.5f), Make("Spawn2", 0, 2.5f), Make("Spawn3", 2, 2.5f) };
		CoinManager coins = Make("CoinManager").AddComponent<CoinManager>();
		// Each prefab is tagged with its own name, the same tags Screen counts on the table. Index
		// 0, the plain Coin, becomes the spawner's coin.
		coins.coin_prefab = new[] { "Coin", "coinprize", "coinshower", "coinwall", "coinpurple" }
			.Select(t => Body(Engine.Prefab(t), t, 0.5f)).ToList();
		// Eight coins in two columns at x ±4.75 and y 1, 3, 5, 7.
		coins.FirstTimeCoins = Group("FirstTimeCoins", -4.75f, 1, -4.75f, 3, -4.75f, 5, -4.75f, 7, 4.75f, 1, 4.75f, 3, 4.75f, 5, 4.75f, 7);
		// Six coins in a row at y 2.2, from x -2.5 to 2.5 in steps of 1.
		coins.coinShowerPrefab = Group("CoinShower", -2.5f, 2.2f, -1.5f, 2.2f, -0.5f, 2.2f, 0.5f, 2.2f, 1.5f, 2.2f, 2.5f, 2.2f);
		coins.CoinTimer = 30;
		coins.coinRegenLimit = 20;
		coins.coinBonusMinTime = 30;
		coins.coinBonusMaxTime = 60;
		coins.coinBonusPosSpawn = spawns;
		coins.testPos = Make("TestPoint", 0, 2);
		Buttons(coins, "TestCoinWall TestCoinShower TestCoinPrize TestCoinPurple");
		spawner.Coin = coins.coin_prefab[0];

		PrizeManager prizes = Make("PrizeManager").AddComponent<PrizeManager>();
		prizes.prizesPosSpawn = spawns;
		// Prize i sits at index i - 1 in prizes, prizesCount and prizesCountLabel. It is tagged
		// "p" + i, and its sell button is gated by PrizeMenu.
		for (int i = 1; i <= 40; i++) {
			prizes.prizes.Add(Body(Engine.Prefab("Prize" + i), "p" + i, 0.8f));
			prizes.prizesCount.Add(0);
			prizes.prizesCountLabel.Add(Label("p" + i + "Count", gui.prizeMenu));
			Buttons(prizes, "p" + i + "GC", gui.prizeMenu);
		}
		for (int i = 0; i < 10; i++) {
			prizes.prizesPopupSell.Add(Panel("SellPopup" + i, gui.prizeMenu));
		}
		// These buttons work while any sell popup is active in the hierarchy, which also requires
		// PrizeMenu to be active.
		Buttons(prizes, "SellPrizeSell SellPrizeClose", prizes.prizesPopupSell.ToArray());
		Buttons(prizes, "TestPrize");

		// The box spans y 3 to 7 at PusherStart. Moving 4 down to PusherEnd takes it to y -1 to 3.
		// Being solid with no rigidbody, it shifts any body it newly contains by the same step.
		GameObject pusher = Box("Pusher", 0, 5, 0, 9, 4, 19);
		Pusher push = pusher.AddComponent<Pusher>();
		push.startPoint = Make("PusherStart", 0, 5);
		push.EndPoint = Make("PusherEnd", 0, 1);
		// The drop area spans x -4.5 to 4.5, y 0 to 3 and z -5.5 to -5.
		Box("DropArea", 0, 1.5f, -5.25f, 9, 3, 0.5f).tag = "coinspawn";
		// The tray is a trigger spanning y -6 to 0. Bodies entering it send OnTriggerEnter to
		// Collector.
		Box("Tray", 0, -3, 0, 10, 6, 19, true).AddComponent<Collector>();
		// The gutters are triggers spanning x from 5.5 to 8.5 on each side and y from -6 to 10.
		Box("LeftGutter", -7, 2, 0, 3, 16, 19, true).AddComponent<Destroy>();
		Box("RightGutter", 7, 2, 0, 3, 16, 19, true).AddComponent<Destroy>();

		// WallsBelow is the starting point, z 3, where the wall boxes (z 2 to 4) miss bodies lying
		// at z 0. At WallsAbove, z 0, the boxes reach the table's plane.
		GameObject wall = Make("Walls", 0, 5, 3);
		Walls walls = wall.AddComponent<Walls>();
		walls.belowPoint = Make("WallsBelow", 0, 5, 3);
		walls.abovePoint = Make("WallsAbove", 0, 5, 0);
		walls.toatlTime = 8;
		walls.wallMoveTime = 2;
		// The wall boxes are placed before they are parented, so they keep their world positions
		// and then move with Walls.
		Box("LeftWall", -5.25f, 5, 3, 0.5f, 10, 2).transform.parent = wall.transform;
		Box("RightWall", 5.25f, 5, 3, 0.5f, 10, 2).transform.parent = wall.transform;

		// This camera has no MainCamera tag, so Camera.main never returns it.
		GameObject view = Make("ViewportCamera", 0, 0, -10);
		viewport = view.AddComponent<Camera>();
		UIViewport port = view.AddComponent<UIViewport>();
		port.topLeft = Make("ViewportTopLeft", -2, 6).transform;
		port.bottomRight = Make("ViewportBottomRight", 2, 2).transform;
	}

	// A fresh game on its first frame.
	public static void Start() {
		Build();
		// This one frame runs Start on every active behaviour before the first Screen is printed.
		Engine.Frame();
	}

	static bool Number(string s, out float f) {
		// Parsing uses the invariant culture, so "0.5" reads the same in every locale.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	// One typed command; a wrong one, or one on a control not shown, says so and changes nothing.
	public static bool Do(string line) {
		// Empty entries are removed, so extra spaces between words are ignored.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float a, b;
		// Tap coordinates are screen pixels with y pointing up. For example, on the main camera
		// "tap 400 450" points at world x (400/800 × 2 - 1) × 8 = 0 and y (450/800 × 2 - 1) × 8 =
		// 1.
		if (w.Length == 3 && w[0] == "tap" && Number(w[1], out a) && Number(w[2], out b)) {
			// Engine.Click sets the press for the next frame only, and Frame clears it afterwards.
			Engine.Click(a, b);
			Engine.Frame();
		}
		else if (w.Length == 2 && w[0] == "click" && Pressable(w[1])) {
			// SendMessage reaches every behaviour on the target's object, private methods
			// included.
			buttons[w[1]].target.SendMessage(w[1]);
			Engine.Frame();
		}
		else if (w.Length == 3 && w[0] == "drag" && bars.ContainsKey(w[1]) && bars[w[1]].gameObject.activeInHierarchy
			&& Number(w[2], out a)) {
			// The value is written unclamped, and the frame that follows lets the game read it.
			bars[w[1]].scrollValue = a;
			Engine.Frame();
		}
		else if (w.Length == 2 && w[0] == "wait" && Number(w[1], out a) && a >= 0) {
			// Run plays seconds × 60 frames, rounded. "wait 0.5" plays 30 frames, and "wait 0"
			// plays none but still prints the screen.
			Engine.Run(a);
		}
		else if (w.Length == 2 && w[0] == "click" && buttons.ContainsKey(w[1])
			|| w.Length == 3 && w[0] == "drag" && bars.ContainsKey(w[1]) && Number(w[2], out a)) {
			Console.WriteLine("Not on the screen shown: " + line);
			return false;
		}
		else {
			Console.WriteLine("Unknown command or name: " + line);
			return false;
		}
		return true;
	}

	public static string Screen() {
		StringBuilder s = new StringBuilder();
		GameManager game = GameManager.Instance;
		s.AppendLine("== state " + game.mainstate + ", coins " + CoinManager.Instance.coins + ", level " + game.level
			+ ", " + game.totalCoinsGainedForLevel + " of " + game.coinsToNextLevel + " to the next level");
		s.AppendLine("panels: " + string.Join(" ", panels.Concat(popups).Where(g => g.activeInHierarchy).Select(g => g.name)));
		s.AppendLine("labels: " + string.Join(", ", labels.Where(l => l.gameObject.activeInHierarchy).Select(l => l.name + " " + l.text)));
		s.AppendLine("meters: shake " + F(bars["ShakeMeter"].barSize) + ", level " + F(bars["LevelMeter"].barSize)
			+ ", volume " + F(bars["VolumeSlider"].scrollValue));
		Rect r = viewport.rect;
		s.AppendLine("viewport: " + F(r.x) + " " + F(r.y) + " " + F(r.width) + " " + F(r.height) + ", size " + F(viewport.orthographicSize));
		// Only active scene objects are counted, so prefabs never appear. Tags with no objects are
		// left out, giving a line such as "3 Coin, 1 p7".
		IEnumerable<string> tags = new[] { "Coin", "coinprize", "coinshower", "coinwall", "coinpurple" }.Concat(Enumerable.Range(1, 40).Select(i => "p" + i));
		s.AppendLine("table: " + string.Join(", ", tags.Select(t => (t, GameObject.FindGameObjectsWithTag(t).Length)).Where(c => c.Item2 > 0).Select(c => c.Item2 + " " + c.t)));
		return s.ToString();
	}

	static string F(float f) {
		// The value is formatted to two decimals, so 0.5 prints as "0.50" and 1.234 as "1.23".
		return f.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public static void Main() {
		Start();
		Console.Write(Screen());
		string line;
		// The loop ends at the end of input or on a trimmed "quit". Blank lines are skipped, and a
		// failed command prints its message without a screen.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			if (line.Trim() != "" && Do(line)) {
				Console.Write(Screen());
			}
		}
		// Engine.Quit sends OnApplicationQuit and then saves PlayerPrefs, so ending the input by
		// either route saves.
		Engine.Quit();
	}
}
