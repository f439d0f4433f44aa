/*
 * Lights star icons for either the saved medal of the selected mission or the time just achieved,
 * depending on the name of the object it sits on.
 */
using UnityEngine;

public class StarsManagement : MonoBehaviour {

	public GameObject[] Stars;
	// Use this for initialization
	void Start () {

		if(this.gameObject.name == "MissionPanel")
		{
			int MissionSelected =PlayerPrefs.GetInt("MissionToPlay" , 0) ;
			int MissionMedal =PlayerPrefs.GetInt(MissionLockingUnlocking.MedalsString[MissionSelected] , 0 );

			// Saved medal 1 lights Stars[2], 2 lights Stars[1] and 3 lights Stars[0]; 0 or any
			// other value lights none.
			if(MissionMedal == 1)
			{
			
				Stars[2].gameObject.SetActive(true);
			}
			if(MissionMedal == 2)
			{
				Stars[1].gameObject.SetActive(true);
			}
			if(MissionMedal == 3)
			{
				Stars[0].gameObject.SetActive(true);
			}


		}
		


	}
	
	// Update is called once per frame
	void Update () {

if(ParkingDetection.MissionDone && this.gameObject.name == "MissionDone")
{
// Checked every frame once MissionDone is set; only the first threshold the time is under lights a
// star, e.g. a time at or above TimeForGold but under TimeForSilver lights Stars[1].
if(GameManager.time < GameManager.TimeForGold )
	{
		Stars[2].gameObject.SetActive(true);
	}
	else if( GameManager.time < GameManager.TimeForSilver )
	{
		Stars[1].gameObject.SetActive(true);
		
	}
	else if( GameManager.time < GameManager.TimeForBronze )
	{
		Stars[0].gameObject.SetActive(true);
		
	}

	if(GameManager.time > GameManager.TimeForGold){
		
		GameManager.GoldTime = false;
	}
	if(GameManager.time > GameManager.TimeForSilver){
		GameManager.SilverTime=false;
		
	}
	// A time above TimeForBronze also flags the game as over and timed out.
	if(GameManager.time > GameManager.TimeForBronze){
		GameManager.BronzeTime=false;
		GameManager.GameOver = true;
		GameManager.TimeOver = true;
	}
}

	
	}
}
