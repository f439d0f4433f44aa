/*
 * Holds button handlers and per-frame UI upkeep shared across scenes: loading scenes by build
 * index, keeping music and drive-control choices in PlayerPrefs, showing ads and keeping the total
 * stars label current. Awake initializes Unity Ads when supported, syncs the control toggles on
 * build indices 0 and 1 and applies the saved music volume, all before Start fills the stars text.
 * Handlers that leave a level reset the static flags of ParkingDetection, GameManager and
 * MissionsManagement, because static fields persist across scene loads and would otherwise carry a
 * finished mission into the next one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class UiFunctions : MonoBehaviour {

	public Text StarsCountTxt;
	public GameObject LoadingImage;
	private bool StartLoading;
	private int music;
	int control;
	public Toggle steeringcheck;
	public Toggle ButtonCheck;
	public GameObject VehicleControls;
	/// <summary>
	/// Tracks whether UnityBtn was last shown, so Update only activates it on the change to ready.
	/// </summary>
	public bool AdsPanel;
	public GameObject UnityBtn;


	// Use this for initialization
	void Start () {

		int TotalStars =PlayerPrefs.GetInt("TotalStars" , 0);
		StarsCountTxt.text = string.Empty + TotalStars;

		
	}

	void Awake()
	{

		if(Advertisement.isSupported){
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false);
		
		
		}

		if(Application.loadedLevel == 0  || Application.loadedLevel == 1)
		{
			
			// DriveControls defaults to 1, which selects the steering toggle; any other value
			// selects the button toggle.
			control= PlayerPrefs.GetInt("DriveControls" , 1);
			if(control == 1)
			{
				steeringcheck.isOn = true;
				ButtonCheck.isOn = false;

				
			}
			else{
				steeringcheck.isOn = false;
				ButtonCheck.isOn = true;
				
			}
		}

		// Music defaults to 1 for full volume; any other stored value mutes the global listener.
		music =PlayerPrefs.GetInt("Music" , 1);
		if(music == 1)
		{
			
			AudioListener.volume = 1.0f;
		}
		else{
			AudioListener.volume = 0.0f;
			
		}
	
	}
	// Update is called once per frame
	void Update () {
		// Re-read every frame so a reward granted in AdCallbackhanler shows without reloading the
		// scene.
		int TotalStars =PlayerPrefs.GetInt("TotalStars" , 0);
		StarsCountTxt.text = string.Empty + TotalStars;

		// On build index 1 the rewarded-ad button is shown while an ad is ready and hidden
		// otherwise.
		if (Application.loadedLevel == 1) {
			if (Advertisement.isInitialized && Advertisement.isReady()) {
				if (!AdsPanel) {
					AdsPanel = true;
					UnityBtn.gameObject.SetActive (true);
					
				}

			} else {
				AdsPanel = false;
				UnityBtn.gameObject.SetActive (false);
				
			}
		}
	
	}
	public void VehicleSelection()
	{
		showInterstial();
		LoadingImage.gameObject.SetActive(true);
		SceneManager.LoadScene(1);
	}
	
	public void LikeUs(string link )
	{
		
		Application.OpenURL(link);
		
	}
	public void MoreGames(string link )
	{
		
		Application.OpenURL(link);
		
	}
	public void Back()
	{
		showInterstial();
		if(Application.loadedLevel == 1)
		{
			LoadingImage.gameObject.SetActive(true);
			SceneManager.LoadScene(0);
		}
		if(Application.loadedLevel == 3)
		{
			LoadingImage.gameObject.SetActive(true);
			SceneManager.LoadScene(1);
		}
		  // Build index 2 resets mission and control state before loading build index 1; on an
		  // index other than 1, 2 or 3 nothing loads, though the interstitial is still shown.
		  if(Application.loadedLevel == 2)
		  {
			RCCCarCamera.carScript.steeringWheelControl=false;
			VehicleControls.gameObject.SetActive(false);
			ParkingDetection.firstCheck = false;
			ParkingDetection.SecondCheck=false;
			ParkingDetection.ThirdCheck=false;
			ParkingDetection.CanCompleteMission = false;
			ParkingDetection.MissionDone = false;
			GameManager.GameOver =false;
			RCCCarCamera.carScript.canControl = true;
			MissionsManagement.GameStart = false;
			ParkingDetection.MissionDone = false;
			SceneManager.LoadScene(1);

		  }
	}

	public void MainMenu()
	{
		showInterstial();
		LoadingImage.gameObject.SetActive(true);
		// Time.timeScale is global and survives scene loads, so it is put back to 1 before
		// leaving.
		Time.timeScale =1.0f;
		ParkingDetection.firstCheck = false;
		ParkingDetection.SecondCheck=false;
		ParkingDetection.ThirdCheck=false;
		ParkingDetection.CanCompleteMission = false;
		ParkingDetection.MissionDone = false;
		GameManager.GameOver =false;
		RCCCarCamera.carScript.canControl = true;
		MissionsManagement.GameStart = false;
		ParkingDetection.MissionDone = false;
		SceneManager.LoadScene(0);
	}

	
	public void Restart()
	{
		Time.timeScale =1.0f;
		ParkingDetection.firstCheck = false;
		ParkingDetection.SecondCheck=false;
		ParkingDetection.ThirdCheck=false;
		ParkingDetection.CanCompleteMission = false;
		RCCCarCamera.carScript.canControl = true;
		MissionsManagement.GameStart = false;
		ParkingDetection.MissionDone = false;
		GameManager.GameOver =false;
		// Reloads the current scene by its build index after the same state reset as MainMenu,
		// without an ad or the loading image.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex	);
	}
	/// <summary>
	/// Flips the stored Music value between 1 and 0 and applies the matching volume; a missing key
	/// counts as 1, so the first press mutes.
	/// </summary>
	public void MusicToggle()
	{
		music =PlayerPrefs.GetInt("Music" , 1);
		if(music == 1)
		{
			
			AudioListener.volume = 0.0f;
			PlayerPrefs.SetInt("Music" , 0);
		}
		else{
			AudioListener.volume = 1.0f;
			PlayerPrefs.SetInt("Music" , 1);
		}

	}

	/// <summary>
	/// Flips DriveControls between 1 and 0 and sets the two toggles to match; on build index 2 it
	/// keeps the wheel off either way, and Ok applies the saved choice afterwards.
	/// </summary>
	public void SteeringSettings()
	{
	
		control= PlayerPrefs.GetInt("DriveControls" , 1);
		if(control == 1)
		{
			if(Application.loadedLevel == 2)
			{
			     RCCCarCamera.carScript.useAccelerometerForSteer = false; 
				RCCCarCamera.carScript.steeringWheelControl=false;
			
			}
			steeringcheck.isOn = false;
			ButtonCheck.isOn = true;
			PlayerPrefs.SetInt("DriveControls" , 0);
		}
		else{
			if(Application.loadedLevel == 2)
			{
				 RCCCarCamera.carScript.useAccelerometerForSteer = false; 
				RCCCarCamera.carScript.steeringWheelControl=false;

			}
			steeringcheck.isOn = true;
			ButtonCheck.isOn = false;
			PlayerPrefs.SetInt("DriveControls" , 1);
		}
	}

	/// <summary>
	/// Applies the saved DriveControls on build index 2: 1 turns the on-screen wheel on and
	/// anything else leaves it off, while accelerometer steering stays off in both cases.
	/// </summary>
	public void Ok()
	{
		control= PlayerPrefs.GetInt("DriveControls" , 1);
		if(control == 1)
		{
			if(Application.loadedLevel == 2)
			{
				 RCCCarCamera.carScript.useAccelerometerForSteer = false; 
				RCCCarCamera.carScript.steeringWheelControl=true;
				
			}
			
			
		}
		else{
			if(Application.loadedLevel == 2)
			{
				 RCCCarCamera.carScript.useAccelerometerForSteer = false; 
				RCCCarCamera.carScript.steeringWheelControl=false;
				
			}
			
			
		}

	}
	/// <summary>
	/// Shows the given placement only when it is ready and the SDK is initialized; the outcome
	/// arrives in AdCallbackhanler.
	/// </summary>
	public void ShowUnityAd(string zone = "rewardedVideo")
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhanler;
		
		if (Advertisement.isReady (zone) && Advertisement.isInitialized) {
			Advertisement.Show (zone, options);
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		} 
		
	}
	void AdCallbackhanler(ShowResult optionsResult)
	{


		switch(optionsResult)
		{
		// A finished ad adds 10 to TotalStars, e.g. 35 becomes 45; skipped or failed ads only log.
		case ShowResult.Finished:

			Debug.Log ("Ad Finished. Rewarding player...");
			int TotalStars =PlayerPrefs.GetInt("TotalStars" , 0);
			TotalStars += 10;
			PlayerPrefs.SetInt("TotalStars" , TotalStars);
			break;
			case ShowResult.Skipped:Debug.Log("Ad Skipped");
			break;
			case ShowResult.Failed:Debug.Log("Ad failed");
			break;
		
		
		}
	}
	void showInterstial()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
