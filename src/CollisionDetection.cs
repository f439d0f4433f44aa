/*
 * Ends a run when this object collides with anything tagged Obstacle. It plays the crash clip,
 * freezes the rigidbody and turns off steering wheel control. Half a second later ItsOver sets the
 * shared GameOver flag, swaps the vehicle controls for the crash panel and shows ads.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class CollisionDetection : MonoBehaviour {

	public GameObject CrashedPanel;
	public GameObject VehicleControls;
	public AudioClip CrashSound;
	GameObject Vehicle;
	public AudioSource audio;
	void Start () {
	
	}
	void Awake (){
		if (Advertisement.isSupported) { //config the Ads of Unity ADS
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		}
	}
	// Update is called once per frame
	void Update () {
	    
	}
	
	void OnCollisionEnter(Collision other){
		Debug.Log ("hi");
		if(other.gameObject.tag == "Obstacle"){
			Debug.Log ("hi");

			audio.clip = CrashSound;
			audio.Play();
			Vehicle = transform.gameObject;
			Vehicle.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			RCCCarCamera.carScript.steeringWheelControl = false;
			// Invoke finds ItsOver by its name as a string, so renaming the method silently breaks
			// this call.
			Invoke ("ItsOver", 0.5f);
		
		}
	
	}
	void ItsOver(){
		// Integer Random.Range excludes the upper bound, so Chance is 0 to 4 and the Unity ad
		// shows on about one crash in five.
		int Chance = Random.Range (0,5);
		if(Chance == 1){
			Advertisement.Show(null);
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

		}
		Invoke ("showInterstial", 0.1f);
		GameManager.GameOver = true;
		CrashedPanel.gameObject.SetActive (true);
		VehicleControls.gameObject.SetActive (false);
	}
	void showInterstial(){  //Admob ads
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
