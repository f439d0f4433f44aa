/*
 * Decides when the player's vehicle has parked by tracking a sequence of tagged trigger volumes
 * through static flags shared with the reset volumes and the UI. Entering a ComeFromRightSide
 * trigger arms firstCheck. Entering a secondcollider trigger while armed freezes the vehicle,
 * unlocks the next mission in PlayerPrefs, swaps the controls for the mission-done panel and shows
 * an interstitial ad. The flags are static, so they outlive scene loads and are cleared by the
 * UI's Back, MainMenu and Restart.
 */
using UnityEngine;

public class ParkingDetection : MonoBehaviour {
	public GameObject MissionDonePanel;
	public GameObject VehicleControls;
	public static bool firstCheck = false;
	public static bool SecondCheck;
	public static bool ThirdCheck;
	public static bool MissionDone=false;
	public static bool CanCompleteMission=false;
	GameObject Vehicle;

	// Use this for initialization
	void Start () {
	// Starts with accelerometer and steering-wheel steering off; StartGame turns the wheel on when
	// the saved DriveControls value is 1.
	RCCCarCamera.carScript.useAccelerometerForSteer=false;
	RCCCarCamera.carScript.steeringWheelControl=false;
	}
	
	void Awake () {
	
	}

	void Update(){
		if(firstCheck  && SecondCheck && CanCompleteMission &&!oneTime){
			oneTime=true;
		}
	
	}
	private bool oneTime =false;
	void OnTriggerEnter(Collider other)
	{
	

		if(other.tag == "Player")
		{

			if(this.gameObject.tag == "ComeFromRightSide" && !SecondCheck  ){
				firstCheck =true;
		
			}

			if(this.gameObject.tag == "secondcollider" && firstCheck ){
				Invoke("showInterstial", 0.1f);
				// Assumes the Player-tagged collider sits two levels below the object holding the
				// Rigidbody.
				Vehicle = other.transform.parent.parent.gameObject;
				Vehicle.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
				Debug.Log(firstCheck );
				SecondCheck=true;
				RCCCarCamera.carScript.steeringWheelControl=false;
				MissionDone=true;
				// MissionToPlay defaults to 0; the key at the next index of MissionString is set
				// to 1 only if it is still 0 and the current index is under 17, e.g. index 4
				// unlocks MissionString[5].
				int MissionToPlay = PlayerPrefs.GetInt("MissionToPlay" , 0	);
				if(PlayerPrefs.GetInt(MissionLockingUnlocking.MissionString[MissionToPlay +1] , 0) == 0 && MissionToPlay < 17)
				{
					
					PlayerPrefs.SetInt(MissionLockingUnlocking.MissionString[MissionToPlay +1] , 1);
					
				}
				VehicleControls.gameObject.SetActive(false);
				MissionDonePanel.gameObject.SetActive(true);
			}

			if(this.gameObject.tag == "secondcollider" && !firstCheck  ){
				firstCheck =false;
				SecondCheck=false;
				
			}

			if(this.gameObject.tag == "thirdcollider" && ThirdCheck){
				firstCheck =true;
				SecondCheck=true;
			}

			if(this.gameObject.tag == "ComeFromRightSide" && SecondCheck  ){
				SecondCheck=false;
			}


		}


	}
	public void StartGame()
	{
	
		int control = PlayerPrefs.GetInt("DriveControls" , 1);
		if(control == 1)
		{
			RCCCarCamera.carScript.useAccelerometerForSteer=false;
			RCCCarCamera.carScript.steeringWheelControl=true;
		
		}
		else
		{
		
			RCCCarCamera.carScript.useAccelerometerForSteer=false;
			RCCCarCamera.carScript.steeringWheelControl=false;
		
		}
	}
	void showInterstial()
	{
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
