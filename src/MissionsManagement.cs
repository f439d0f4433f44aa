using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Runs one mission in the gameplay scene. Start enables the MissionStuff object for the saved
/// mission index, and start begins timing and shows the driving canvas. Pause and Resume toggle the
/// pause panel and time scale. Next saves the following index, clears static flags on
/// ParkingDetection, GameManager and this class, and reloads the scene.
/// </summary>
public class MissionsManagement : MonoBehaviour {


	public GameObject RccCanvas;
	public GameObject MissionPanel;
	public GameObject PausePanel;
	/// <summary>
	/// Static, and read by GameManager.Update, which runs the timer only while it is true.
	/// </summary>
	public static bool GameStart = false;
	public GameObject[] MissionStuff;
	int MissionId;
	void Start () {
		MissionId = PlayerPrefs.GetInt ("MissionToPlay", 0);
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("Playing " + (MissionId+1) + " Mission");
		}
		// MissionStuff needs an entry for the saved index, or this indexing throws.
		MissionStuff [MissionId].gameObject.SetActive (true);
	
	}
	

	void Update () {

		// GetKeyDown is true only in the frame the key goes down, so holding it pauses once.
		if (Input.GetKeyDown (KeyCode.Escape) && GameStart) {
			Pause ();
		}
	}

	public void Next(){
		MissionStuff [MissionId].gameObject.SetActive (false);
		// Saved before the reload so that the new scene's Start picks up the next mission.
		PlayerPrefs.SetInt ("MissionToPlay", MissionId + 1);
		// Static flags keep their values across the reload, so they are reset here or the next run
		// would see the old ones.
		ParkingDetection.firstCheck = false;
		ParkingDetection.SecondCheck = false;
		ParkingDetection.ThirdCheck = false;
		ParkingDetection.CanCompleteMission = false;
		RCCCarCamera.carScript.canControl = true;
		GameStart = false;
		ParkingDetection.MissionDone = false;
		GameManager.GameOver = false;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void start(){
		// GameManager measures the run's elapsed time from this moment.
		GameManager.StartTime = Time.time;
		new ParkingDetection ().StartGame ();
		GameStart = true;
		MissionPanel.gameObject.SetActive (false);
		RccCanvas.gameObject.SetActive (true);
	}
	void showInterstial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void Pause(){
		showInterstial ();
		PausePanel.gameObject.SetActive (true);
		RCCCarCamera.carScript.useAccelerometerForSteer = false;
		RCCCarCamera.carScript.steeringWheelControl = false;
		RccCanvas.gameObject.SetActive (false);
		// With timeScale at 0, Time.time and physics stop, which also freezes GameManager's timer.
		Time.timeScale = 0;
	}
	public void Resume(){

		// A saved DriveControls of 1, the default, restores steering wheel control, and any other
		// value leaves the wheel off; accelerometer steering stays off.
		int control = PlayerPrefs.GetInt ("DriveControls", 1);
		if (control == 1) {
			RCCCarCamera.carScript.useAccelerometerForSteer = false;
			RCCCarCamera.carScript.steeringWheelControl = true;
		}else {
			RCCCarCamera.carScript.useAccelerometerForSteer = false;
			RCCCarCamera.carScript.steeringWheelControl = false;

		}
		RccCanvas.gameObject.SetActive (true);
		// Restores normal time so the run and its timer continue.
		Time.timeScale = 1;
	}

}
