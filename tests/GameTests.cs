/*
 * Plays the game through Game.Run commands, the same ones typed at the host, and checks the result
 * through GameObject.Find, the UI texts and the saved ints and floats. Every command runs its
 * frames, and a scene load adds a second one, so each command sees the scene that the previous
 * command loaded. PlayerPrefs live only in memory here, because Load is never called and Save has
 * no file to write. Engine, flags and prefs are all static, so tests run one at a time and the
 * constructor resets them before each test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host's scenes and commands. Static flags outlive a test as they
/// outlive a scene load, so each test clears them and starts again at the main menu.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// The first start leaves the previous test's scene, whose last frame may still set flags.
		Game.Start();
		// Clears the prefs in memory only; a test that needs saved progress sets it after the
		// reset.
		PlayerPrefs.DeleteAll();
		ParkingDetection.firstCheck = ParkingDetection.SecondCheck = ParkingDetection.ThirdCheck = false;
		ParkingDetection.MissionDone = ParkingDetection.CanCompleteMission = false;
		GameManager.GameOver = GameManager.TimeOver = MissionsManagement.GameStart = false;
		// Pausing sets the time scale to 0, and at 0 a frame adds no game time, so invokes and
		// timers would stand still in the next test.
		Time.timeScale = 1;
		// Starts again after the reset so that the main menu's scripts run their Start with
		// cleared flags and prefs.
		Game.Start();
	}

	static void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			Game.Run(line);
		}
	}

	/// <summary>
	/// Captures everything printed while the commands run, then puts the previous writer back; Run
	/// catches command errors, so the restore always takes place.
	/// </summary>
	static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Play(lines);
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// Main menu to shop, SelectVehicle to mission selection, then PlayMission with a zero-based
	/// number: mission 0 is shown as "MISSION 1".
	/// </summary>
	static void ToMission(int mission)
	{
		Play("click UI VehicleSelection", "click Vehicles SelectVehicle", "click Missions PlayMission " + mission);
	}

	/// <summary>
	/// False both for a missing object and for one hidden under an inactive parent.
	/// </summary>
	static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	/// <summary>
	/// -1 stands for an absent key or one saved as a float.
	/// </summary>
	static int Pref(string key)
	{
		return PlayerPrefs.GetInt(key, -1);
	}

	[Fact]
	public void MainMenuShowsStarsAndSavesSettings()
	{
		PlayerPrefs.SetInt("TotalStars", 12);
		Play("wait 0.1");
		Assert.Equal("12", Text("StarsCountTxt"));
		Play("click UI MusicToggle");
		Assert.Equal(0, Pref("Music"));
		Assert.Equal(0f, AudioListener.volume);
		Play("click UI MusicToggle");
		Assert.Equal(1f, AudioListener.volume);
		Play("click UI SteeringSettings");
		Assert.Equal(0, Pref("DriveControls"));
		Assert.False(GameObject.Find("SteeringWheelToggle").GetComponent<Toggle>().isOn);
		Assert.True(GameObject.Find("ButtonsToggle").GetComponent<Toggle>().isOn);
		// The link in each click is the fourth word, passed as the method's argument. The shop is
		// loaded in between so that the Vehicles object exists for the last click.
		string output = Output("click UI LikeUs https://like.example", "click UI MoreGames https://more.example", "click UI VehicleSelection", "click Vehicles RateUs https://rate.example");
		Assert.Contains("Opening https://like.example", output);
		Assert.Contains("Opening https://more.example", output);
		Assert.Contains("Opening https://rate.example", output);
	}

	[Fact]
	public void ScenesLoadForwardAndBack()
	{
		// Back goes from the shop to the menu, from mission selection to the shop and from a
		// mission to the shop, and leaving a mission clears its flags.
		Play("click UI VehicleSelection", "click UI Back");
		Assert.Equal(0, Application.loadedLevel);
		Play("click UI VehicleSelection", "click Vehicles SelectVehicle", "click UI Back");
		Assert.Equal(1, Application.loadedLevel);
		Play("click Vehicles SelectVehicle", "click Missions PlayMission 0", "click Manager start", "enter SideZone");
		Assert.Equal(2, Application.loadedLevel);
		Play("click UI Back");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(ParkingDetection.firstCheck || MissionsManagement.GameStart);
	}

	[Fact]
	public void MainMenuAndRestartClearTheFlags()
	{
		ToMission(0);
		Play("click Manager start", "enter SideZone", "click Manager Pause");
		// Pause stops game time, and Restart must set it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Play("click UI Restart");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Active("MissionPanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ParkingDetection.firstCheck || MissionsManagement.GameStart);
		Play("click Manager start", "enter SideZone", "click Manager Pause", "click UI MainMenu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ParkingDetection.firstCheck || MissionsManagement.GameStart);
	}

	[Fact]
	public void BrowsingWrapsAroundAndShowsPriceOrSelect()
	{
		Play("click UI VehicleSelection");
		Assert.True(Active("SelectBtnPanel"));
		Assert.False(Active("BuyButton"));
		Play("click Vehicles PreviousVehicle");
		// Going back from the first vehicle wraps to the eighth, priced 200. Two steps forward
		// from there land on the second, priced 50.
		Assert.True(Active("Vehicle8"));
		Assert.False(Active("Vehicle1"));
		Assert.Equal("200", Text("VehiclePrice"));
		Assert.True(Active("BuyButton") && Active("PricePanel"));
		Assert.False(Active("SelectBtnPanel"));
		Play("click Vehicles NextVehicle", "click Vehicles NextVehicle");
		Assert.True(Active("Vehicle2"));
		Assert.False(Active("Vehicle8") || Active("Vehicle1"));
		Assert.Equal("50", Text("VehiclePrice"));
	}

	[Fact]
	public void BuyingTakesStarsOrShowsNotEnoughMoney()
	{
		// 60 stars buy vehicle 2 for 50 and leave 10, which is too few for vehicle 3, so its
		// bought key stays absent.
		PlayerPrefs.SetInt("TotalStars", 60);
		Play("click UI VehicleSelection", "click Vehicles NextVehicle", "click Vehicles BuyVehicle");
		Assert.Equal(1, Pref("IsVehicle2Bought?"));
		Assert.Equal(10, Pref("TotalStars"));
		Assert.True(Active("SelectBtnPanel"));
		Play("click Vehicles NextVehicle", "click Vehicles BuyVehicle");
		Assert.True(Active("NotEnoughMoney"));
		Assert.Equal(-1, Pref("IsVehicle3Bought?"));
		Assert.Equal(10, Pref("TotalStars"));
	}

	[Fact]
	public void TheSelectedVehicleDrivesTheMission()
	{
		// Two steps forward select index 2, which is stored as SelectedVehicle 2, builds the
		// object Vehicle3 and opens mission selection.
		Play("click UI VehicleSelection", "click Vehicles NextVehicle", "click Vehicles NextVehicle", "click Vehicles SelectVehicle");
		Assert.Equal(2, Pref("SelectedVehicle"));
		Assert.Equal(3, Application.loadedLevel);
		Play("click Missions PlayMission 0");
		Assert.True(Active("Vehicle3"));
		Assert.Same(RCCCarCamera.carScript.gameObject, GameObject.Find("Vehicle3"));
	}

	[Fact]
	public void TheRewardedAdAddsTenStars()
	{
		// 45 + 10 from the ad make 55, and buying vehicle 2 for 50 leaves 5.
		PlayerPrefs.SetInt("TotalStars", 45);
		Play("click UI VehicleSelection");
		Assert.True(Active("UnityBtn"));
		Play("click UI ShowUnityAd");
		Assert.Equal(55, Pref("TotalStars"));
		Play("click Vehicles NextVehicle", "click Vehicles BuyVehicle");
		Assert.Equal(1, Pref("IsVehicle2Bought?"));
		Assert.Equal(5, Pref("TotalStars"));
		Play("click UI Back", "click UI VehicleSelection");
		Assert.True(Active("UnityBtn"));
	}

	[Fact]
	public void MissionSelectionShowsLocksAndMedalsAndPlaysUnlockedOnly()
	{
		// Missions 2 and 3 are unlocked on top of the first, and medal values 1, 2 and 3 show
		// gold, silver and bronze. Mission number 3, the fourth, is locked, so the scene stays at
		// 3.
		PlayerPrefs.SetInt("Mission2", 1);
		PlayerPrefs.SetInt("Mission3", 1);
		PlayerPrefs.SetInt("Medals1", 1);
		PlayerPrefs.SetInt("Medals2", 2);
		PlayerPrefs.SetInt("Medals3", 3);
		Play("click UI VehicleSelection", "click Vehicles SelectVehicle");
		Assert.True(Active("Stars1") && Active("Stars3") && Active("Lock4"));
		Assert.False(Active("Lock1") || Active("Lock3") || Active("Stars4"));
		Assert.True(Active("Gold1") && Active("Silver2") && Active("Bronze3"));
		Assert.False(Active("Silver1") || Active("Gold2") || Active("Gold4"));
		Play("click Missions PlayMission 3");
		Assert.Equal(3, Application.loadedLevel);
		Play("click Missions PlayMission 2");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, Pref("MissionToPlay"));
	}

	[Fact]
	public void TheMissionIsSetUpFromSavedProgress()
	{
		// A best time of 75.5 s is shown as "1:15:50": 1 minute, 15 seconds and 50 hundredths.
		PlayerPrefs.SetFloat("BestTime01", 75.5f);
		PlayerPrefs.SetInt("Medals1", 2);
		ToMission(0);
		Assert.Equal("MISSION 1", Text("MissionNoText"));
		Assert.StartsWith("Park in the highlighted", Text("MissionText"));
		Assert.Equal(new[] { "2:0:0", "3:0:0", "4:0:0" }, new[] { Text("GoldTimeText"), Text("SilverTimeText"), Text("BronzeTimeText") });
		Assert.Equal("1:15:50", Text("YourBestTimeText"));
		Assert.True(Active("GoldMedal"));
		Assert.False(Active("SilverMedal"));
		Assert.True(Active("MissionPanelStar2"));
		Assert.False(Active("MissionPanelStar3"));
		Assert.True(Active("Mission1"));
		Assert.False(Active("Mission2"));
	}

	[Fact]
	public void StartSetsSteeringAndTheTimerFollowsGameTime()
	{
		ToMission(0);
		Play("click Manager start");
		Assert.False(Active("MissionPanel"));
		Assert.True(Active("RccCanvas"));
		Assert.True(RCCCarCamera.carScript.steeringWheelControl);
		float start = GameManager.time;
		Play("wait 2");
		// "wait 2" is 20 frames of 0.1 s, so the timer gains 2 s, checked to three decimals.
		Assert.Equal(start + 2, GameManager.time, 3);
		Assert.StartsWith("0:2:", Text("TimerText"));
		// Set before Restart, so the rebuilt mission reads the new value when it is started.
		PlayerPrefs.SetInt("DriveControls", 0);
		Play("click UI Restart", "click Manager start");
		Assert.False(RCCCarCamera.carScript.steeringWheelControl);
	}

	[Fact]
	public void ParkingAfterTheSideZoneCompletesTheMission()
	{
		ToMission(0);
		Play("click Manager start", "enter SideZone");
		Assert.False(Active("Highlight"));
		Play("enter ParkingSpot");
		Assert.True(Active("MissionDone"));
		Assert.False(Active("VehicleControls"));
		Assert.Equal(RigidbodyConstraints.FreezeAll, GameObject.Find("Vehicle1").GetComponent<Rigidbody>().constraints);
		Assert.Equal(1, Pref("Mission2"));
	}

	[Fact]
	public void TheSpotAloneOrAfterTheWrongWayDoesNotComplete()
	{
		ToMission(0);
		// Entering the spot alone does not finish the mission, and entering the wrong way between
		// the side zone and the spot undoes the side zone.
		Play("click Manager start", "enter ParkingSpot");
		Assert.False(ParkingDetection.MissionDone);
		Play("enter SideZone", "enter WrongWay", "enter ParkingSpot");
		Assert.False(ParkingDetection.MissionDone || Active("MissionDone"));
		Assert.Equal(-1, Pref("Mission2"));
	}

	[Fact]
	public void RewardsPayTheBestTimeBonusOnlyForANewBest()
	{
		ToMission(0);
		// A run of about one second earns medal 1, a new best time, 6 stars and three stars on the
		// panel.
		Play("click Manager start", "wait 1", "enter SideZone", "enter ParkingSpot");
		Assert.Equal(1, Pref("Medals1"));
		Assert.Equal(GameManager.time, PlayerPrefs.GetFloat("BestTime01", 0));
		Assert.Equal(6, Pref("TotalStars"));
		Assert.Equal("6", Text("TotalRewardTxt"));
		Assert.True(Active("MissionDoneStar3"));
		// About 131 s is no new best, so the medal and best time stay; the total rises by 4, to
		// 10, and two stars show.
		Play("click UI Restart", "click Manager start", "wait 130", "enter SideZone", "enter ParkingSpot");
		Assert.Equal(1, Pref("Medals1"));
		Assert.True(PlayerPrefs.GetFloat("BestTime01", 0) < 2);
		Assert.Equal(10, Pref("TotalStars"));
		Assert.True(Active("MissionDoneStar2"));
		Assert.False(Active("MissionDoneStar3"));
		// 250 s runs past the time limit, and the next restart clears the time-up state and
		// restarts the timer from zero.
		Play("click UI Restart", "click Manager start", "wait 250", "enter SideZone", "enter ParkingSpot");
		Assert.True(GameManager.TimeOver && GameManager.GameOver);
		Play("click UI Restart", "click Manager start", "wait 1");
		Assert.False(Active("TimeUpPanel"));
		Assert.StartsWith("0:1:", Text("TimerText"));
	}

	[Fact]
	public void AnObstacleEndsTheRunAfterHalfASecond()
	{
		ToMission(0);
		// Hitting the side zone is no crash. After "hit Obstacle", its own frame plus three make
		// 0.4 s, short of the half second; the fifth frame, at 0.5 s, shows the panel.
		Play("click Manager start", "hit SideZone", "wait 1");
		Assert.False(Active("CrashedPanel") || GameManager.GameOver);
		Play("hit Obstacle", "wait 0.3");
		Assert.False(Active("CrashedPanel"));
		Play("wait 0.2");
		Assert.True(Active("CrashedPanel"));
		Assert.False(Active("VehicleControls"));
		string timer = Text("TimerText");
		Play("wait 1");
		// Once crashed, the timer text stays the same while game time runs on.
		Assert.Equal(timer, Text("TimerText"));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void PauseHoldsTheTimerAndResumeRestoresTheSavedControls(int controls, bool wheel)
	{
		PlayerPrefs.SetInt("DriveControls", controls);
		ToMission(0);
		// Escape is held for just the frame that follows the command.
		Play("click Manager start", "key Escape");
		Assert.True(Active("PausePanel"));
		Assert.False(Active("RccCanvas"));
		Assert.Equal(0f, Time.timeScale);
		string timer = Text("TimerText");
		Play("wait 1");
		// At time scale 0, the 10 frames of "wait 1" add no game time, so the timer text is
		// unchanged.
		Assert.Equal(timer, Text("TimerText"));
		Play("click Manager Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(wheel, RCCCarCamera.carScript.steeringWheelControl);
		Assert.False(RCCCarCamera.carScript.useAccelerometerForSteer);
	}

	[Fact]
	public void NextLoadsTheFollowingMission()
	{
		ToMission(0);
		// Next stores mission index 1 and loads the mission scene again, which shows "MISSION 2"
		// with a fresh panel and cleared flags.
		Play("click Manager start", "enter SideZone", "enter ParkingSpot", "click Manager Next");
		Assert.Equal(1, Pref("MissionToPlay"));
		Assert.Equal("MISSION 2", Text("MissionNoText"));
		Assert.True(Active("Mission2") && Active("MissionPanel"));
		Assert.False(Active("Mission1") || ParkingDetection.MissionDone);
	}

	[Fact]
	public void ThePoolReusesFreeCopiesAndGrowsOnlyWhenAllowed()
	{
		ToMission(0);
		ObjectPoolerScript pool = ObjectPoolerScript.current;
		// While no copy is switched on, each request returns the same free copy.
		GameObject[] copies = Enumerable.Range(0, 20).Select(i => pool.GetPooledObjectType1()).ToArray();
		Assert.All(copies, c => Assert.False(c.activeSelf));
		Assert.Single(copies.Distinct());
		for (int i = 0; i < 20; i++)
		{
			copies[i] = pool.GetPooledObjectType1();
			copies[i].SetActive(true);
		}
		// Switching each copy on before the next request gives 20 different copies; the 21st
		// request adds a new one, and with growing turned off it returns null.
		Assert.Equal(20, copies.Distinct().Count());
		GameObject grown = pool.GetPooledObjectType1();
		Assert.True(grown.activeSelf);
		Assert.DoesNotContain(grown, copies);
		pool.willGrow = false;
		Assert.Null(pool.GetPooledObjectType1());
	}
}
