/*
 * Runs the timer and scoring for one parking mission. Start reads the mission index saved as
 * MissionToPlay and sets that mission's star rewards and gold, silver and bronze thresholds. It
 * also loads the stored best time and fills the medal and time labels. Update advances the timer
 * only while a run is live. On the first frame that ParkingDetection.MissionDone is true it saves
 * the medal, best time and star total, and on the first frame TimeOver is true it shows the
 * time-up panel. Static fields such as GameOver, time and the thresholds are shared with other
 * scripts and outlive scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour {
	public GameObject TimeUpPanel;
	public Text TimerText, GoldTimeText,SilverTimeText, BronzeTimeText, YourBestTimeText;
	public Text LevelStarText, TotalRewardTxt, BestTimeStarsText;
	/// <summary>
	/// Static, so CollisionDetection sets it, MissionsManagement.Next clears it, and it keeps its
	/// value across scene reloads.
	/// </summary>
	public static bool GameOver = false;
	public static bool TimeOver = false;
	public static bool GoldTime = true,SilverTime = false, BronzeTime = false;
	/// <summary>
	/// Thresholds in seconds, overwritten by Start for the chosen mission; a finishing time below a
	/// threshold earns that medal.
	/// </summary>
	public static float TimeForGold = 10f, TimeForSilver = 300f, TimeForBronze = 480f;
	/// <summary>
	/// StartTime is set by MissionsManagement.start, and time holds the seconds elapsed since then.
	/// </summary>
	public static float StartTime = 0f, time = 0f;
	public GameObject[] medals;
	/// <summary>
	/// PlayerPrefs keys for each mission's best time, indexed by MissionId 0 to 17.
	/// </summary>
	public static string[] BestTimeString = new string[] { "BestTime01", "BestTime02", "BestTime03", "BestTime04", "BestTime05", "BestTime06", "BestTime07",
		"BestTime08", "BestTime09", "BestTime10", "BestTime11", "BestTime12", "BestTime13", "BestTime14", "BestTime15", "BestTime16", "BestTime17", "BestTime18"};
	public Text MissionText, MissionNoText;

	/// <summary>
	/// When no best time is saved, Start reads 10000, and it treats 10000 or 0 as having no best
	/// time yet.
	/// </summary>
	float BestTime;
	/// <summary>
	/// LevelStars is the mission's base reward, and BestTimeStars is added to it when a run beats
	/// the saved best.
	/// </summary>
	int LevelStars = 0, BestTimeStars = 0;

	int MissionId;
	/// <summary>
	/// Makes the completion or time-up handling in Update run only once per scene load.
	/// </summary>
	bool OneTimeCheck = false;
	public AudioClip MissionCompletedSound;
	public AudioSource audio;
	void Start () {



		// Both steering modes start off here; of the shown code, MissionsManagement.Resume is what
		// turns the wheel back on.
		RCCCarCamera.carScript.useAccelerometerForSteer = false;
		RCCCarCamera.carScript.steeringWheelControl = false;

		// An index outside 0 to 17 matches no case, leaving the static thresholds unchanged, zero
		// stars and a BestTime of 0.
		MissionId = PlayerPrefs.GetInt ("MissionToPlay", 0);
		switch (MissionId) {
		// Each case sets base stars, the new-best bonus, the saved best for its slot and three
		// thresholds. For example, index 2 pays 8 stars, plus 4 for a new best, with gold under 80
		// s.
		case 0:
			LevelStars = 4;
			BestTimeStars = 2;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [0], 10000f);
			TimeForGold = 120;
			TimeForSilver = 180;
			TimeForBronze = 240;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 1";
			break;
		case 1:
			LevelStars = 5;
			BestTimeStars = 3;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [1], 10000f);
			TimeForGold = 120;
			TimeForSilver = 180;
			TimeForBronze = 240;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 2";
			break;
		case 2:
			LevelStars = 8;
			BestTimeStars = 4;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [2], 10000f);
			TimeForGold = 80;
			TimeForSilver = 100;
			TimeForBronze = 120;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 3";
			break;
		case 3:
			LevelStars = 10;
			BestTimeStars = 5;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [3], 10000f);
			TimeForGold = 60;
			TimeForSilver = 100;
			TimeForBronze = 120;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 4";
			break;
		case 4:
			LevelStars = 12;
			BestTimeStars = 8;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [4], 10000f);
			TimeForGold = 70;
			TimeForSilver = 80;
			TimeForBronze = 100;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 5";
			break;
		case 5:
			LevelStars = 15;
			BestTimeStars = 10;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [5], 10000f);
			TimeForGold = 70;
			TimeForSilver = 100;
			TimeForBronze = 120;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 6";
			break;
		case 6:
			LevelStars = 18;
			BestTimeStars = 12;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [6], 10000f);
			TimeForGold = 50;
			TimeForSilver = 60;
			TimeForBronze = 80;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 7";
			break;
		case 7:
			LevelStars = 20;
			BestTimeStars = 14;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [7], 10000f);
			TimeForGold = 40;
			TimeForSilver = 60;
			TimeForBronze = 70;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 8";
			break;
		case 8:
			LevelStars = 25;
			BestTimeStars = 15;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [8], 10000f);
			TimeForGold = 50;
			TimeForSilver = 70;
			TimeForBronze = 80;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 9";
			break;
		case 9:
			LevelStars = 30;
			BestTimeStars = 18;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [9], 10000f);
			TimeForGold = 60;
			TimeForSilver = 70;
			TimeForBronze = 80;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 10";
			break;
		case 10:
			LevelStars = 32;
			BestTimeStars = 20;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [10], 10000f);
			TimeForGold = 70;
			TimeForSilver = 80;
			TimeForBronze = 100;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 11";
			break;
		case 11:
			LevelStars = 35;
			BestTimeStars = 22;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [11], 10000f);
			TimeForGold = 60;
			TimeForSilver = 70;
			TimeForBronze = 80;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 12";
			break;
		case 12:
			LevelStars = 38;
			BestTimeStars = 25;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [12], 10000f);
			TimeForGold = 60;
			TimeForSilver = 65;
			TimeForBronze = 80;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 13";
			break;
		case 13:
			LevelStars = 40;
			BestTimeStars = 28;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [13], 10000f);
			TimeForGold = 70;
			TimeForSilver = 80;
			TimeForBronze = 100;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 14";
			break;
		case 14:
			LevelStars = 42;
			BestTimeStars = 30;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [14], 10000f);
			TimeForGold = 70;
			TimeForSilver = 80;
			TimeForBronze = 100;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 15";
			break;
		case 15:
			LevelStars = 45;
			BestTimeStars = 32;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [15], 10000f);
			TimeForGold = 80;
			TimeForSilver = 90;
			TimeForBronze = 100;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 16";
			break;
		case 16:
			LevelStars = 48;
			BestTimeStars = 35;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [16], 10000f);
			TimeForGold = 50;
			TimeForSilver = 60;
			TimeForBronze = 75;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 17";
			break;
		case 17:
			LevelStars = 50;
			BestTimeStars = 40;
			BestTime = PlayerPrefs.GetFloat (BestTimeString [17], 10000f);
			TimeForGold = 50;
			TimeForSilver = 60;
			TimeForBronze = 80;
			MissionText.text = "Park in the highlighted \narea.\nUse Accelerator to drive \nand Handbrake to stop.";
			MissionNoText.text = "MISSION 18";
			break;

		}

		// Picks the medal shown before the run from the saved best. For example, a best of 150 s
		// on index 0 (gold 120, silver 180) lights medals[1], while the 10000 default lights none.
		if (BestTime < TimeForGold) {
			medals [0].gameObject.SetActive (true);
		} else if (BestTime < TimeForSilver) {
			medals [1].gameObject.SetActive (true);
		} else if (BestTime < TimeForBronze) {
			medals [2].gameObject.SetActive (true);
		}

		// Leaves the label at its scene text when no best time has been saved.
		if (BestTime != 10000f && BestTime != 0) {
			// Example: 75.5 seconds gives 1 minute, 75 % 60 = 15 seconds and 7550 % 100 = 50
			// hundredths, so the text reads "1:15:50"; whole seconds are truncated, not rounded.
			string Minutes = ((int)BestTime / 60).ToString ();
			string Seconds = ((int)BestTime % 60).ToString ();
			string Hundredths = ((BestTime * 100) % 100).ToString ("f0");
			YourBestTimeText.text = Minutes + ":" + Seconds + ":" + Hundredths;
		}
		// Thresholds are whole seconds and nothing is zero-padded, so 120 reads "2:0:0".
		GoldTimeText.text = ((int)TimeForGold / 60).ToString ()+":" + (TimeForGold % 60).ToString ("f0") + ":" + ((TimeForGold*100) % 100).ToString ("f0");
		SilverTimeText.text = ((int)TimeForSilver / 60).ToString ()+":" + (TimeForSilver % 60).ToString ("f0") + ":" + ((TimeForSilver*100) % 100).ToString ("f0");
		BronzeTimeText.text = ((int)TimeForBronze / 60).ToString ()+":" + (TimeForBronze % 60).ToString ("f0") + ":" + ((TimeForBronze*100) % 100).ToString ("f0");
		
		// time and TimeOver are static, so they keep the last run's values after a scene reload
		// and must be cleared here before the next run.
		time = 0f;
		TimeOver = false;

	}

	void Update () {
		if (!TimeOver && !GameOver && !ParkingDetection.MissionDone && MissionsManagement.GameStart) {
			// Time.time stops advancing while Pause sets timeScale to 0, so paused time is not
			// counted. Once any stop flag is set, time keeps its last value, which is then used
			// for scoring.
			time = Time.time - StartTime;
			string Minutes = ((int)time / 60).ToString ();
			string Seconds = ((int)time % 60).ToString ();
			string Hundredths = ((time * 100) % 100).ToString ("f0");
			TimerText.text = Minutes + ":" + Seconds + ":" + Hundredths;
		
		}

		if (ParkingDetection.MissionDone && !OneTimeCheck) {
			// Medal codes are 1 gold, 2 silver, 3 bronze and 0 none. A saved better medal is never
			// replaced by a worse one, so a saved 1 with a silver-range time stays 1, and a time
			// over bronze writes nothing.
			int alreadyHaveMedal = PlayerPrefs.GetInt (MissionLockingUnlocking.MedalsString [MissionId], 0);
			if (time < TimeForGold) {
				PlayerPrefs.SetInt (MissionLockingUnlocking.MedalsString [MissionId], 1);
			} else if (time < TimeForSilver && alreadyHaveMedal != 1) {
				PlayerPrefs.SetInt (MissionLockingUnlocking.MedalsString [MissionId], 2);
			} else if (time < TimeForBronze && alreadyHaveMedal != 1 && alreadyHaveMedal != 2) {
				PlayerPrefs.SetInt (MissionLockingUnlocking.MedalsString [MissionId], 3);
			}
			OneTimeCheck = true;

			audio.clip = MissionCompletedSound;
			audio.Play();
			// Base stars are shown before any bonus is added, so this label and TotalRewardTxt
			// differ when the run sets a new best.
			LevelStarText.text = "" + LevelStars;
			// A time under the saved best always beats the 10000 default. In that case the bonus
			// stars are added and time is saved as the new best.
			if (time < BestTime || BestTime == 0) {
				BestTimeStarsText.text = "" + BestTimeStars;
				LevelStars = LevelStars + BestTimeStars;
				PlayerPrefs.SetFloat (BestTimeString [MissionId], time);
			}
			TotalRewardTxt.text = "" + LevelStars;
			// Rewards add to the running total on every completion, including repeats of the same
			// mission.
			int previousStars = PlayerPrefs.GetInt ("TotalStars", 0);
			previousStars += LevelStars;
			PlayerPrefs.SetInt ("TotalStars", previousStars);




		}

		// OneTimeCheck is shared with the completion branch, so whichever of the two fires first
		// blocks the other for this scene load.
		if (TimeOver && !OneTimeCheck) {
			OneTimeCheck = true;
			showInterstial();
			TimeUpPanel.gameObject.SetActive (true);
		
		}
	}

	void showInterstial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
