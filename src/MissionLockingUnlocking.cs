/*
 * Drives the mission select screen. Start reads each mission's unlock flag and medal code from
 * PlayerPrefs, shows a star or a lock, and shows the matching gold, silver or bronze icon.
 * PlayMission saves the chosen index as MissionToPlay, which GameManager and MissionsManagement
 * read, and loads build scene 2 for an unlocked mission.
 */
using UnityEngine;

public class MissionLockingUnlocking : MonoBehaviour {
	public GameObject LoadImage;
	/// <summary>
	/// Sized 19 to match the key tables; Start fills as many entries as Stars has buttons.
	/// </summary>
	private int[] MissionsUnlocked = new int[19];
	private int[] MedalsId = new int[19];
	public static string[] MissionString = new string[] { "Mission1", "Mission2", "Mission3", "Mission4", "Mission5", "Mission6", "Mission7", "Mission8",
		"Mission9", "Mission10", "Mission11", "Mission12", "Mission13", "Mission14", "Mission15", "Mission16", "Mission17", "Mission18", "Mission19"};
	public static string[] MedalsString = new string[] { "Medals1", "Medals2", "Medals3", "Medals4",
		"Medals5", "Medals6", "Medals7", "Medals8",
		"Medals9", "Medals10", "Medals11", "Medals12", "Medals13", "Medals14", "Medals15", "Medals16", "Medals17", "Medals18", "Medals19"};
	public GameObject[] Stars,GoldStars,SilverStars,BronzeStars;
	public GameObject[] locks;
	void Start () {


		// Stars and locks need at least Stars.Length entries, and each medal array needs an entry
		// wherever a medal code is saved.
		for (int i = 0; i<Stars.Length; i++) {
			MissionsUnlocked [i] = PlayerPrefs.GetInt (MissionString [i], 0);
			// The first mission counts as unlocked whatever PlayerPrefs holds.
			MissionsUnlocked [0] = 1;
			MedalsId [i] = PlayerPrefs.GetInt (MedalsString [i], 0);
			if (MissionsUnlocked [i] == 1) {
				Stars [i].gameObject.SetActive (true);
				locks [i].gameObject.SetActive (false);
			} else {
				Stars [i].gameObject.SetActive (false);
				locks [i].gameObject.SetActive (true);

			}
			// Code 0, or any code above 3, leaves the medal icons as the scene set them.
			switch (MedalsId [i]) {
			case 0:
				break;
			case 1:
				GoldStars [i].gameObject.SetActive (true);
				BronzeStars [i].gameObject.SetActive (false);
				SilverStars [i].gameObject.SetActive (false);
				break;
			case 2:
				SilverStars [i].gameObject.SetActive (true);
				GoldStars [i].gameObject.SetActive (false);
				BronzeStars [i].gameObject.SetActive (false);
				break;
			case 3:
				BronzeStars [i].gameObject.SetActive (true);
				SilverStars [i].gameObject.SetActive (false);
				GoldStars [i].gameObject.SetActive (false);
				break;
			}
		}
		
	}
	

	void Update () {
		
	}

	/// <summary>
	/// MissionBtnId is the zero-based mission index; for a locked mission the only effect is the
	/// ad.
	/// </summary>
	public void PlayMission(int MissionBtnId){
		showInterstial ();
		MissionsUnlocked [MissionBtnId] = PlayerPrefs.GetInt (MissionString [MissionBtnId], 0);
		MissionsUnlocked [0] = 1;
		if (MissionsUnlocked [MissionBtnId] == 1) {
			LoadImage.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("MissionToPlay", MissionBtnId);
			Application.LoadLevel (2);
		}
	}
	void showInterstial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
