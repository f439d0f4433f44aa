/*
 * Trigger volumes that move the static parking flags in ParkingDetection as the player passes
 * through them.
 */
using UnityEngine;

public class ResetConditions : MonoBehaviour {
public GameObject HiglightedParticle;
	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		// The first pass through a ComeFromRightSide volume hides the highlight and arms
		// firstCheck; later passes clear SecondCheck and ThirdCheck instead.
		if(this.tag == "ComeFromRightSide" && !ParkingDetection.firstCheck && other.gameObject.tag == "Player" )
		{
			HiglightedParticle.gameObject.SetActive(false);
			ParkingDetection.firstCheck =true;
		}
		else if(this.tag == "ComeFromRightSide" && ParkingDetection.firstCheck && other.gameObject.tag == "Player" )
		{
			ParkingDetection.SecondCheck =false;
			ParkingDetection.ThirdCheck =false;
		}
		if( this.tag == "StillCanPark" && other.gameObject.tag == "Player")
		{
			
			ParkingDetection.SecondCheck = false;
			ParkingDetection.ThirdCheck =true;
		}
		// Any other tag clears all three flags, so the player must start again from a
		// ComeFromRightSide volume.
		if(other.tag == "Player" && this.tag != "ComeFromRightSide" && this.tag != "StillCanPark" )
		{
			ParkingDetection.ThirdCheck = false;
			ParkingDetection.firstCheck = false;
			ParkingDetection.SecondCheck = false;
		}

		
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
