/*
 * Runs a vehicle-selection screen that shows one vehicle at a time at a fixed spot and lets the
 * player cycle through them, buy locked ones with stars, or pick an owned one. Ownership flags and
 * the star total live in PlayerPrefs: Start loads them into VehicleBought and Stars, and
 * BuyVehicle writes both back. Each frame, Update reads VehicleNumber and VehicleBought to switch
 * between the buy and select panels and to set the price text. SelectVehicle saves the chosen
 * index, shows an interstitial ad and loads scene build index 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

	public GameObject[] Vehicle;
	/// <summary>
	/// Shared index into both Vehicle and VehicleBought. It starts at 0, and Next/Previous hide
	/// only the vehicle they leave, so one vehicle stays active only if the scene starts with just
	/// Vehicle[0] shown.
	/// </summary>
	private int VehicleNumber;
	/// <summary>
	/// 1 means owned and 0 means locked; entry i is stored under the PlayerPrefs key
	/// "IsVehicle{i+1}Bought?".
	/// </summary>
	private int[] VehicleBought = new int[9];
	public GameObject SelectBtnPanel;
	public GameObject PricePanel;
	public GameObject NotEnoughMoney;
	public GameObject LoadImage;
	public GameObject BuyButton;
	public Text CoinsTxt;
	public Text VehiclePrice;
	private int Stars;
	public AudioSource audio;
	public AudioClip ButtonClickSound;
	private int Music;
	/// <summary>
	/// Captured from Vehicle[0] in Start; each newly shown vehicle is moved here so every vehicle
	/// appears in the same place.
	/// </summary>
	private Vector3 pos;
	private float Speed=20f;

	// Use this for initialization
	void Start () {
	
		pos=Vehicle[0].transform.position;
		Stars=PlayerPrefs.GetInt("TotalStars",0);
		// Defaults to 1, unlike the others, so the first vehicle is owned on a fresh install.
		VehicleBought[0]=PlayerPrefs.GetInt("IsVehicle1Bought?",1);
		VehicleBought[1]=PlayerPrefs.GetInt("IsVehicle2Bought?",0);
		VehicleBought[2]=PlayerPrefs.GetInt("IsVehicle3Bought?",0);
		VehicleBought[3]=PlayerPrefs.GetInt("IsVehicle4Bought?",0);
		VehicleBought[4]=PlayerPrefs.GetInt("IsVehicle5Bought?",0);
		VehicleBought[5]=PlayerPrefs.GetInt("IsVehicle6Bought?",0);
		VehicleBought[6]=PlayerPrefs.GetInt("IsVehicle7Bought?",0);
		VehicleBought[7]=PlayerPrefs.GetInt("IsVehicle8Bought?",0);
		VehicleBought[8]=PlayerPrefs.GetInt("IsVehicle9Bought?",0);


	}
	
	// Update is called once per frame
	void Update () {
		// Because this runs every frame, a successful purchase hides the buy button and price
		// panel on the next frame with no extra call.
		if(VehicleBought[VehicleNumber]==0)
		{
			BuyButton.gameObject.SetActive(true);
			SelectBtnPanel.gameObject.SetActive(false);
			PricePanel.gameObject.SetActive(true);
		}
		else
		{
			BuyButton.gameObject.SetActive(false);
			SelectBtnPanel.gameObject.SetActive(true);
			PricePanel.gameObject.SetActive(false);

		}
		// These displayed prices are hard-coded separately from the thresholds in BuyVehicle and
		// must match them, e.g. index 3 shows "100" and costs 100.
		if(VehicleNumber==1)
		{
			VehiclePrice.text="50";
			
		}
		if(VehicleNumber==2)
		{
			VehiclePrice.text="70";
			
		}
		if(VehicleNumber==3)
		{
			VehiclePrice.text="100";
			
		}
		if(VehicleNumber==4)
		{
			VehiclePrice.text="150";
			
		}
		if(VehicleNumber==5)
		{
			VehiclePrice.text="150";
			
		}
		if(VehicleNumber==6)
		{
			VehiclePrice.text="175";
			
		}
		if(VehicleNumber==7)
		{
			VehiclePrice.text="200";
			
		}

	}

	public void NextVehicle()
	{
		// At the last index this wraps to 0: with 9 vehicles, index 8 goes to 0, and Vehicle[8] is
		// hidden.
		if(VehicleNumber!=Vehicle.Length-1)
		{
			VehicleNumber=VehicleNumber+1;
			
			Vehicle[VehicleNumber].transform.position=pos;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[VehicleNumber-1].gameObject.SetActive(false);
		}
		else
		{
			VehicleNumber=0;
			Vehicle[VehicleNumber].transform.position=pos;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			
			Vehicle[Vehicle.Length-1].gameObject.SetActive(false);
		}



	}
	public void PreviousVehicle()
	{
		// At index 0 this wraps to the last vehicle and hides Vehicle[0].
		if(VehicleNumber!=0)
		{
			VehicleNumber=VehicleNumber-1;
			Vehicle[VehicleNumber].transform.position=pos;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[VehicleNumber+1].gameObject.SetActive(false);
			
		}
		else
		{
			VehicleNumber=Vehicle.Length-1;
			Vehicle[VehicleNumber].transform.position=pos;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[0].gameObject.SetActive(false);
		}
	}

	public void BuyVehicle()
	{ 
		PricePanel.gameObject.SetActive(false);
		// Read again here, since the rewarded ad may have added stars since Start.
		Stars=PlayerPrefs.GetInt("TotalStars",0);
		// Each branch deducts the price only if Stars covers it, e.g. 120 stars at index 3 leaves
		// 20; otherwise Stars is unchanged and NotEnoughMoney is shown.
		if(VehicleNumber==1)
		{
			if(Stars>=50)
			{
				Stars=Stars-50;
				PlayerPrefs.SetInt("IsVehicle2Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==2)
		{
			if(Stars>=70)
			{
				Stars=Stars-70;
				PlayerPrefs.SetInt("IsVehicle3Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==3)
		{
			if(Stars>=100)
			{
				Stars=Stars-100;
				PlayerPrefs.SetInt("IsVehicle4Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==4)
		{
			if(Stars>=150)
			{
				Stars=Stars-150;
				PlayerPrefs.SetInt("IsVehicle5Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
	  	}
		if(VehicleNumber==5)
		{
			if(Stars>=150)
			{
				Stars=Stars-150;
				PlayerPrefs.SetInt("IsVehicle6Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==6)
		{
			if(Stars>=175)
			{
				Stars=Stars-175;
				PlayerPrefs.SetInt("IsVehicle7Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==7)
		{
			if(Stars>=200)
			{
				Stars=Stars-200;
				PlayerPrefs.SetInt("IsVehicle8Bought?",1);
				VehicleBought[VehicleNumber]=1;
			}
			else
			{
				PricePanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		// Written even when nothing was bought, which just stores the value that was read again.
		PlayerPrefs.SetInt("TotalStars",Stars);

	}

	public void SelectVehicle()
	{
		showInterstial ();
		// Saved to PlayerPrefs so the choice survives the scene load that follows.
		PlayerPrefs.SetInt("SelectedVehicle",VehicleNumber );
		LoadImage.gameObject.SetActive(true);
		Application.LoadLevel(3);
	}

	public void RateUs(string link)
	{
		Application.OpenURL (link);
	}

	/// <summary>
	/// Shows the current interstitial, then asks for another one to be loaded for the next call.
	/// </summary>
	void showInterstial() {
		
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
