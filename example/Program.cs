// The host program: it does the engine's part for the game's scripts. It builds each scene in code
// when it is loaded, wiring the scripts' fields as the scenes would, runs the frames and plays the
// commands typed on standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Game-time seconds that one frame adds at time scale 1; "wait" turns seconds into frames with
	/// it, so "wait 2" runs round(2 / 0.1) = 20 frames.
	/// </summary>
	public const float Step = 0.1f;
	/// <summary>
	/// The mission car's collider, tagged "Player", which BuildMission sets; it keeps its value
	/// after the mission scene is left, so Car() checks the scene before handing it out.
	/// </summary>
	static Collider car;

	/// <summary>
	/// Prefs are read once before the first frame and written once, after standard input ends; each
	/// typed line becomes one Run call.
	/// </summary>
	public static void Main(string[] args)
	{
		PlayerPrefs.Load(args.Length > 0 ? args[0] : "playerprefs.txt");
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// With piped input, the command is echoed so that a transcript shows each command
			// above the output it caused.
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			Run(line);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads the main menu.
	/// </summary>
	public static void Start()
	{
		// Builder must be set before the first frame, because Engine.Frame calls it to build the
		// scene that LoadScene only marks as pending.
		Engine.Builder = Build;
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Frame();
	}

	/// <summary>
	/// Carries out one command, then runs one frame, or the frames that "wait" asks for.
	/// </summary>
	public static void Run(string line)
	{
		// Repeated spaces give no empty words; an empty line matches no command and reaches the
		// error message, and then no frame runs.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try
		{
			switch (words.Length == 0 ? "" : words[0])
			{
			case "click":
				// The optional fourth word is passed as a string that Engine.Call converts to the
				// method's parameter type, so "click Missions PlayMission 2" passes the int 2. A
				// method missing on every script only prints a notice, so the frame still runs.
				Target(words).SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "enter":
				// The trigger message goes to the named object with the car's collider as the
				// other party; outside a mission, Car() throws and nothing is sent.
				Engine.Message(Target(words), "OnTriggerEnter", Car());
				break;
			case "hit":
				// The collision goes to the vehicle, two parents above the collider
				// (PlayerCollider, Body, vehicle), and carries the named object as the thing that
				// was hit.
				Engine.Message(Car().transform.parent.parent.gameObject, "OnCollisionEnter", new Collision(Target(words)));
				break;
			case "key":
				// The key name must match a KeyCode member exactly. The key is held only until the
				// end of the frame that follows, so GetKeyDown sees it in a single Update.
				Engine.Hold((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				// Parsed with the invariant culture, so "0.5" works under any locale. "wait 0.3"
				// runs 3 frames, and "wait 0" or a negative time runs none.
				frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step);
				break;
			case "show":
				// Show prints state and returns before the frame loop, so it never advances game
				// time.
				Show();
				return;
			default:
				throw new ArgumentException("unknown command; use click, enter, hit, key, wait or show");
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Can't run \"" + line + "\": " + e.Message);
			return;
		}
		for (int i = 0; i < frames; i++)
		{
			Frame();
		}
	}

	/// <summary>
	/// Runs a frame; after a scene load, one more, so that the new scene's scripts have started.
	/// </summary>
	static void Frame()
	{
		// A frame that applies a scene load only builds the objects; the second frame runs their
		// Awake and Start and then their first Update.
		if (Engine.Frame(Step))
		{
			Engine.Frame(Step);
		}
	}

	static GameObject Target(string[] words)
	{
		// Only objects active in their hierarchy are found, and the first in creation order wins.
		// Among the 18 "SideZone" objects, the one found is the one whose mission parent is
		// active.
		GameObject target = GameObject.Find(words[1]);
		if (target == null)
		{
			throw new ArgumentException("no active object named " + words[1]);
		}
		return target;
	}

	static Collider Car()
	{
		// Scene 2 is the mission scene, the only one that BuildMission builds.
		if (Application.loadedLevel != 2)
		{
			throw new InvalidOperationException("there is no car outside a mission");
		}
		return car;
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			Console.WriteLine("  " + o.name + string.Concat(o.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => " [" + c.GetType().Name + Fields(c) + "]")));
		}
		Console.Write("PlayerPrefs:\n" + PlayerPrefs.Contents());
	}

	/// <summary>
	/// Lists only public instance members declared by the component's own type, so inherited ones
	/// such as name and tag are left out. Members whose value is a non-null string, a primitive or
	/// an enum are shown, and newlines become spaces. A Text with "12" shows as "text=12".
	/// </summary>
	static string Fields(Component c)
	{
		string text = "";
		foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			object value = m is FieldInfo ? ((FieldInfo)m).GetValue(c) : m is PropertyInfo ? ((PropertyInfo)m).GetValue(c) : null;
			if (value is string || value != null && (value.GetType().IsPrimitive || value.GetType().IsEnum))
			{
				text += " " + m.Name + "=" + value.ToString().Replace("\n", " ");
			}
		}
		return text;
	}

	/// <summary>
	/// The GameObject constructor adds the object to the engine's list, so every call made during
	/// Build puts the object into the scene being built.
	/// </summary>
	static GameObject Obj(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		o.tag = tag;
		o.transform.parent = parent == null ? null : parent.transform;
		return o;
	}

	/// <summary>
	/// Names are numbered from 1 while array indexes start at 0, so element 0 of Objs("Lock", 18,
	/// ...) is "Lock1".
	/// </summary>
	static GameObject[] Objs(string name, int count, bool active, GameObject parent = null)
	{
		return Enumerable.Range(1, count).Select(i => Obj(name + i, active, parent)).ToArray();
	}

	static Text Txt(string name)
	{
		return Obj(name).AddComponent<Text>();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The object is named "UI", which is the target of every "click UI ..." command; LoadingImage
	/// starts hidden.
	/// </summary>
	static UiFunctions Ui()
	{
		UiFunctions ui = Obj("UI").AddComponent<UiFunctions>();
		ui.StarsCountTxt = Txt("StarsCountTxt");
		ui.LoadingImage = Obj("LoadingImage", false);
		ui.steeringcheck = Obj("SteeringWheelToggle").AddComponent<Toggle>();
		ui.ButtonCheck = Obj("ButtonsToggle").AddComponent<Toggle>();
		return ui;
	}

	/// <summary>
	/// A panel with StarsManagement and its three stars, all off.
	/// </summary>
	static GameObject Panel(string name, bool active)
	{
		GameObject panel = Obj(name, active);
		panel.AddComponent<StarsManagement>().Stars = Objs(name + "Star", 3, false, panel);
		return panel;
	}

	/// <summary>
	/// Scene indexes: 0 is the main menu, 1 the vehicle shop, 3 mission selection and 2 a mission.
	/// Any other index builds nothing and leaves an empty scene.
	/// </summary>
	static void Build(int scene)
	{
		switch (scene)
		{
		case 0:
			Ui();
			break;
		case 1:
			Ui().UnityBtn = Obj("UnityBtn", false);
			VehicleSelection shop = Obj("Vehicles").AddComponent<VehicleSelection>();
			shop.Vehicle = Objs("Vehicle", 8, false);
			// Vehicle1 starts shown and the other seven hidden.
			shop.Vehicle[0].SetActive(true);
			shop.SelectBtnPanel = Obj("SelectBtnPanel");
			shop.PricePanel = Obj("PricePanel");
			shop.NotEnoughMoney = Obj("NotEnoughMoney", false);
			shop.LoadImage = Obj("LoadImage", false);
			shop.BuyButton = Obj("BuyButton");
			shop.CoinsTxt = Txt("CoinsTxt");
			shop.VehiclePrice = Txt("VehiclePrice");
			shop.audio = shop.gameObject.AddComponent<AudioSource>();
			shop.ButtonClickSound = Clip("ButtonClick");
			break;
		case 3:
			Ui();
			MissionLockingUnlocking missions = Obj("Missions").AddComponent<MissionLockingUnlocking>();
			missions.LoadImage = Obj("LoadImage", false);
			// There are 18 of each, one per mission. Star rows and locks start shown and the three
			// medal sets start hidden.
			missions.Stars = Objs("Stars", 18, true);
			missions.locks = Objs("Lock", 18, true);
			missions.GoldStars = Objs("Gold", 18, false);
			missions.SilverStars = Objs("Silver", 18, false);
			missions.BronzeStars = Objs("Bronze", 18, false);
			break;
		case 2:
			BuildMission();
			break;
		}
	}

	static void BuildMission()
	{
		GameObject controls = Obj("VehicleControls");
		UiFunctions ui = Ui();
		ui.VehicleControls = controls;

		// The object's name is one above the saved index: a SelectedVehicle of 2 builds
		// "Vehicle3", and a missing key builds "Vehicle1".
		GameObject vehicle = Obj("Vehicle" + (PlayerPrefs.GetInt("SelectedVehicle", 0) + 1));
		vehicle.AddComponent<Rigidbody>();
		RCCCarCamera.carScript = vehicle.AddComponent<CarController>();
		CollisionDetection crash = vehicle.AddComponent<CollisionDetection>();
		crash.CrashedPanel = Obj("CrashedPanel", false);
		crash.VehicleControls = controls;
		crash.CrashSound = Clip("Crash");
		crash.audio = vehicle.AddComponent<AudioSource>();
		// The collider sits two levels below the vehicle, and the "hit" command climbs back up
		// exactly these two parents.
		car = Obj("PlayerCollider", true, Obj("Body", true, vehicle), "Player").AddComponent<Collider>();

		GameManager game = Obj("GameManager").AddComponent<GameManager>();
		game.TimerText = Txt("TimerText");
		game.GoldTimeText = Txt("GoldTimeText");
		game.SilverTimeText = Txt("SilverTimeText");
		game.BronzeTimeText = Txt("BronzeTimeText");
		game.YourBestTimeText = Txt("YourBestTimeText");
		game.LevelStarText = Txt("LevelStarText");
		game.TotalRewardTxt = Txt("TotalRewardTxt");
		game.BestTimeStarsText = Txt("BestTimeStarsText");
		game.MissionText = Txt("MissionText");
		game.MissionNoText = Txt("MissionNoText");
		game.TimeUpPanel = Obj("TimeUpPanel", false);
		game.medals = new[] { Obj("GoldMedal", false), Obj("SilverMedal", false), Obj("BronzeMedal", false) };
		game.MissionCompletedSound = Clip("MissionCompleted");
		game.audio = game.gameObject.AddComponent<AudioSource>();

		// A single MissionDone panel is shared by every mission's ParkingSpot.
		GameObject done = Panel("MissionDone", false);
		MissionsManagement manager = Obj("Manager").AddComponent<MissionsManagement>();
		manager.RccCanvas = Obj("RccCanvas", false);
		manager.MissionPanel = Panel("MissionPanel", true);
		manager.PausePanel = Obj("PausePanel", false);
		// All 18 mission roots start inactive, so their children are neither found nor updated
		// until a root is switched on. Each root gets the same tagged zones.
		manager.MissionStuff = Objs("Mission", 18, false);
		foreach (GameObject stuff in manager.MissionStuff)
		{
			GameObject side = Obj("SideZone", true, stuff, "ComeFromRightSide");
			side.AddComponent<ResetConditions>().HiglightedParticle = Obj("Highlight", true, stuff);
			side.AddComponent<ParkingDetection>();
			ParkingDetection spot = Obj("ParkingSpot", true, stuff, "secondcollider").AddComponent<ParkingDetection>();
			spot.MissionDonePanel = done;
			spot.VehicleControls = controls;
			Obj("StillCanPark", true, stuff, "StillCanPark").AddComponent<ResetConditions>();
			Obj("ThirdZone", true, stuff, "thirdcollider").AddComponent<ParkingDetection>();
			Obj("WrongWay", true, stuff, "WrongWay").AddComponent<ResetConditions>();
			Obj("Obstacle", true, stuff, "Obstacle");
		}

		Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		// The template Cone sits under an inactive Prefabs object, so it is hidden in the
		// hierarchy, Find cannot reach it and its scripts never run.
		Obj("Pool").AddComponent<ObjectPoolerScript>().pooledObjectType1 = Obj("Cone", true, Obj("Prefabs", false));
	}
}
