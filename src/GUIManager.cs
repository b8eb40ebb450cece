/*
 * Drives the game's menus and HUD from the shared GameManager state, and handles the shake-meter
 * push, delayed popups and level-ups. Each frame Update reads GameManager.Instance.mainstate and
 * turns on only the panels for that state. Button handlers mostly just set mainstate and leave the
 * panel switching to Update, sometimes starting a delayed ad call as well. Popup requests go
 * through public counters and timers that Update counts down, and ShakeMeter starts a timed camera
 * sway that Update plays out against the camera position saved in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so Instance returns null until some GUIManager has awoken; if several exist,
	/// the last one to wake wins.
	/// </summary>
	private static GUIManager instance;
	
	public GameObject welcomeMenu;
	public GameObject levelMenu;
	public GameObject gameoverMenu;
	public GameObject prizeMenu;
	public GameObject settingsMenu;
	public GameObject coinShopMenu;
	public GameObject gameHUD;
	public GameObject tapHere;
	public bool firstCheck;
	
	/// <summary>
	/// Indexed directly by MessagePopup, so every index passed in, including the 0-based index
	/// derived from numCoinsPopup, must exist in this list.
	/// </summary>
	public List<GameObject> popups;
	/// <summary>
	/// When nonzero, Update waits until numCoinsPopupTime drops below zero, then shows
	/// popups[numCoinsPopup - 1] and clears this back to 0.
	/// </summary>
	public int numCoinsPopup					= 0;
	public float numCoinsPopupTime				= 0;
	public float numCoinsPopupTimeSet;
	
	/// <summary>
	/// Read by Update once its timer runs out: 1 shows popups[3], 2 shows popups[7], and any larger
	/// value shows popups[8].
	/// </summary>
	public int numPrizesPopup					= 0;
	public float numPrizesPopupTime				= 0;
	public float numPrizesPopupTimeSet;
	
	public bool moreG							= true; 
	
	public UILabel coinsGameLabel;
	public UILabel prizeGameLabel;
	public UILabel coinsSpawnTimeRemLabel;
	public UILabel bonusCoinsLabel;
	public UILabel regenLimitLabel;
	public UIScrollBar shakeMeterSB;
	public float cameraShakeMeterTime;
	/// <summary>
	/// Counts down in Update to drive the three-phase camera sway; ShakeMeter sets it to
	/// cameraShakeMeterTime.
	/// </summary>
	private float cameraMoveSMTime;
	/// <summary>
	/// Copy of the meter value taken before ShakeMeter empties the bar; it sets how far the camera
	/// sways.
	/// </summary>
	private float shakeBarSize;
	public float forceSM;
	public UILabel levelLabel;
	public UIScrollBar levelMeterSB;
	public GameObject FreeCoinsLabel;
	
	//getters for singletons
	public static GUIManager Instance
	{
		get
		{
			return instance;
		}
		
	}
	
	
	//Called when script awakes, before Start()
	void Awake()
	{
		instance = this;	
	}
	
	// Use this for initialization
	void Start () {
		
		firstCheck = false;
		// Rest position that the camera sway in Update moves around and finally snaps back to.
		mainCamPos = Camera.main.transform.position;
		
		AdManager.ShowRotationAd(Placement.main_menu);
	}
	
	void Shake(string tg){
		if(GameObject.FindGameObjectsWithTag(tg).Length > 0){
			foreach(GameObject cg in GameObject.FindGameObjectsWithTag(tg)){
				// Random push with x in [-1,1] and z in [-1.5,0.5], so on average it pushes toward
				// negative z, scaled by forceSM and the current bar fill; an empty bar gives no
				// force.
				cg.rigidbody.AddForce(new Vector3(Random.Range(-1f,1f),0,Random.Range(-1.5f,0.5f))*forceSM*shakeMeterSB.barSize);
			}
		}
	}
	
	public void ShakeMeter(){
		// Above half fill, popups[6] is also shown, but only during GAME, because MessagePopup
		// drops requests in any other state.
		if(shakeMeterSB.barSize > 0.5f){
			Instance.MessagePopup(6);
		}
		cameraMoveSMTime = cameraShakeMeterTime;
		// Must run before the bar is reset to 0 further down; Shake also reads barSize, so every
		// push has to happen before that reset.
		shakeBarSize = shakeMeterSB.barSize;
		Shake (CoinManager.Instance.tagCoin);
		Shake (CoinManager.Instance.tagCoinPrize);
		Shake (CoinManager.Instance.tagCoinShower);
		Shake (CoinManager.Instance.tagCoinPurple);
		Shake (CoinManager.Instance.tagCoinWall);
		
		// Prize objects are tagged "p1" to "pN", where N is the number of entries in prizesCount.
		for(int i = 1; i <= PrizeManager.Instance.prizesCount.Count; i++){
			Shake("p" + i);
		}
		
		shakeMeterSB.barSize = 0;
		SoundManager.Instance.ShakeMeter();
	}
	
	
	public void FbLike()
	{
		Debug.Log("FB LIKE");
	}
	
	public void CoinGet55()
	{
		UnibillAPI.Instance.PurchaseItem("com.talvovel.coindozer.55");
		Debug.Log("55");
	}
	
	public void CoinGet350()
	{
		UnibillAPI.Instance.PurchaseItem("com.talvovel.coindozer.350");
		Debug.Log("350");
	}
	public void CoinGet850()
	{
		UnibillAPI.Instance.PurchaseItem("com.talvovel.coindozer.850");
		Debug.Log("850");
	}
	
	public void CoinGet2200()
	{
		UnibillAPI.Instance.PurchaseItem("com.talvovel.coindozer.2200");
		Debug.Log("2200");
	}
	
	public void FreeCoins()
	{
		Debug.Log("Free Coins");

		// If no video is available, the button does nothing.
		if (AdsAPI.Instance.VungleIsVideoAvailable())
		{
			AdsAPI.Instance.VungleShowIncentiveVideo();
		}
	}
	
	public void PlayVideo()
	{
		// After 2 seconds, shows the free-coins label and adds 15 coins.
		Invoke ("ShowPopFreeCoins", 2f);
	}
	
	public void MoreGames()
	{
		Debug.Log ("More games clicked");
		AdsAPI.Instance.UpsightShowAd("more_games");
	}
	
	Vector3 mainCamPos;
	
	public bool vunglePlaying;
	
	public GameObject specialCoins;
	public GameObject popUpGetMoreCoins;
	
	public void SpecialCoins()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.SPECIALCOINS;
	}
	
	public void ShowPopGetCoins()
	{
		popUpGetMoreCoins.SetActive(true);
	}
	
	void ShowPopGetCoinsNo()
	{
		popUpGetMoreCoins.SetActive(false);
	}
	
	void ShowPopGetCoinsYes()
	{
		popUpGetMoreCoins.SetActive(false);
		CoinScreen();
	}
	
	void ShowPopFreeCoins()
	{
		FreeCoinsLabel.SetActive(true);
		CoinManager.Instance.coins +=  15;
	}
	
	void WelcomeContinue()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.COINSHOP;
		// Clears the pending bonus coins on leaving the welcome screen.
		CoinManager.Instance.bonusCoins = 0;
		Debug.Log ("PLAY MAIN MENU");
	}
	
	void MainGameScreen()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		Debug.Log ("Game Screen");
	}
	
	
	
	
	void Settings()
	{
		specialCoins.SetActive(false);
		GameManager.Instance.mainstate = GameManager.MainStates.SETTINGS;
		// Only the settings panel is switched by Update in SETTINGS, so specialCoins is hidden
		// here first.
		StartCoroutine (AdsShow(1f, "pause_menu"));
		Debug.Log ("Settings Screen");
	}
	
	/// <summary>
	/// The state change takes effect at once; the ad for placement AdID is requested only after
	/// secs seconds.
	/// </summary>
	IEnumerator AdsShow(float secs, string AdID)
	{
		Debug.Log ("Showads");
		yield return new WaitForSeconds(secs);
		AdsAPI.Instance.ShowAllAds (AdID);
	}
	
	void CoinScreen()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.COINSHOP;
		Debug.Log ("Coin Screen");
		StartCoroutine (AdsShow(1f, "store_open"));
		
		AskingPointHandler.AskingPoint_EventLog ("coin_store_opened");
	}
	
	void PrizeScreen()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.PRIZE;
		StartCoroutine (AdsShow(1f, "store_open"));
		Debug.Log ("Coin Screen");
		AskingPointHandler.AskingPoint_EventLog ("gift_shop_opened");
	}
	
	
	void WelcomeScreen()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.WELCOME;
		StartCoroutine (AdsShow(1f, "main_menu"));
		Debug.Log ("Welcome Screen");
	}
	
	
	public void MessagePopup(int num){
		
			Debug.Log("PopUp" + num);
			// Outside GAME the request is dropped, not queued.
			if(GameManager.Instance.mainstate == GameManager.MainStates.GAME){
				popups[num].SetActive(true);
			}
		/*		1-New Coin
		 * 		2-Secret Coin
		 * 		3-New Prize
		 * 		4-1 Star
		 * 		5-2 Start
		 * 		6-3 Start
		 * 		7-Not enough Coins
		 * 		8-Not enough room
		*/
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The get-more-coins popup closes itself once the player has at least 2 coins.
		if(popUpGetMoreCoins.activeSelf && CoinManager.Instance.coins >= 2){
			popUpGetMoreCoins.SetActive(false);
		}
		
		// The float cast keeps the fill fractional, for example 40 of 100 gives 0.4 and not 0.
		levelMeterSB.barSize = (float)GameManager.Instance.totalCoinsGainedForLevel/GameManager.Instance.coinsToNextLevel;
		if(GameManager.Instance.totalCoinsGainedForLevel >= GameManager.Instance.coinsToNextLevel){
			Debug.Log ("Level up!!" + GameManager.Instance.coinsToNextLevel + "GameManager.Instance.totalCoinsGainedForLevel :" + GameManager.Instance.totalCoinsGainedForLevel);
			SoundManager.Instance.LevelUp();
			GameManager.Instance.totalCoinsGainedForLevel = 0;
			GameManager.Instance.level++;
			// The level threshold grows by half each time and is truncated to an int, for example
			// 100, then 150, then 225, then 337.
			GameManager.Instance.coinsToNextLevel = (int)(GameManager.Instance.coinsToNextLevel*1.5f);
			// The int overload excludes the upper bound, so each of the four rewards has an equal
			// 1-in-4 chance.
			int random = Random.Range(1,5);
			if(random == 1){
				Debug.Log ("Shower coins");
				CoinManager.Instance.ShowerCoins();
			}else if(random == 2){
				Debug.Log ("prize");
				PrizeManager.Instance.SpawnPrize();
			}else if(random == 3){
				Debug.Log ("Walls coins");
				Walls.Instance.BringWall();
			}else if (random == 4){
				Debug.Log ("bonus coins");
				CoinManager.Instance.coins += 15;
			}
		}
		
		//numCoinsPopup
		if(numCoinsPopup > 0 && numCoinsPopupTime >= 0){
			numCoinsPopupTime -= Time.deltaTime;
		}else{
			if(numCoinsPopup > 0){
				MessagePopup(numCoinsPopup-1);
			}
			numCoinsPopup = 0;
		}
		
		if(numPrizesPopup > 0 && numPrizesPopupTime >= 0){
			numPrizesPopupTime -= Time.deltaTime;
		}else{
			if(numPrizesPopup > 0){
				if(numPrizesPopup == 1){
					MessagePopup (3);//New Prize
				}else if(numPrizesPopup == 2){
					MessagePopup(7);//Not enough Coins
				}else{
					MessagePopup(8);//Not enough room
				}
			}
			numPrizesPopup = 0;
		}
		
		// With cameraShakeMeterTime 1 and a stored fill of 0.8, the camera aims 0.4 units right
		// above 0.75s left, 0.4 units left above 0.25s, then home. Each frame it covers half of
		// the remaining distance. Because this field starts at 0, the first frame snaps the camera
		// to mainCamPos.
		if(cameraMoveSMTime >= 0){
			if(cameraMoveSMTime > cameraShakeMeterTime*0.75f){
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,mainCamPos + Vector3.right/2*shakeBarSize,0.5f);
			}else if(cameraMoveSMTime > cameraShakeMeterTime*0.25f){
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,mainCamPos - Vector3.right/2*shakeBarSize,0.5f);
			}else if(cameraMoveSMTime > 0){
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,mainCamPos,0.5f);
			}
			cameraMoveSMTime -= Time.deltaTime;
			if(cameraMoveSMTime <= 0){
				Camera.main.transform.position = mainCamPos;
			}
		}
		
		if(GameManager.Instance.mainstate == GameManager.MainStates.GAME){
			// The tap hint stays visible in GAME until firstCheck is set; Start clears it.
			if(!firstCheck){
				tapHere.SetActive(true);
			}
		}else{
			tapHere.SetActive(false);
			popUpGetMoreCoins.SetActive(false);
		}
		
		// GAMEOVER and LEVEL have no branch here, so in those states the panels from the last
		// handled state stay as they are.
		if(GameManager.Instance.mainstate == GameManager.MainStates.WELCOME){
			bonusCoinsLabel.text = CoinManager.Instance.bonusCoins.ToString();
			regenLimitLabel.text = CoinManager.Instance.coinRegenLimit.ToString();
			welcomeMenu.SetActive(true);
			levelMenu.SetActive(false);
			settingsMenu.SetActive(false);
			coinShopMenu.SetActive(false);
			gameoverMenu.SetActive(false);
			prizeMenu.SetActive(false);
			gameHUD.SetActive(false);
			
			specialCoins.SetActive(false);
		}else if(GameManager.Instance.mainstate == GameManager.MainStates.SPECIALCOINS){
			specialCoins.SetActive(true);
			welcomeMenu.SetActive(false);
			// Special coins are shown together with the level menu.
			levelMenu.SetActive(true);
			settingsMenu.SetActive(false);
			coinShopMenu.SetActive(false);
			gameoverMenu.SetActive(false);
			prizeMenu.SetActive(false);
			gameHUD.SetActive(false);
			
		}else if(GameManager.Instance.mainstate == GameManager.MainStates.COINSHOP){
			welcomeMenu.SetActive(false);
			levelMenu.SetActive(false);
			settingsMenu.SetActive(false);
			coinShopMenu.SetActive(true);
			gameoverMenu.SetActive(false);
			prizeMenu.SetActive(false);
			gameHUD.SetActive(false);
			
			specialCoins.SetActive(false);
		}else if(GameManager.Instance.mainstate == GameManager.MainStates.PRIZE){
			prizeGameLabel.text = CoinManager.Instance.coins.ToString();
			welcomeMenu.SetActive(false);
			levelMenu.SetActive(false);
			settingsMenu.SetActive(false);
			coinShopMenu.SetActive(false);
			gameoverMenu.SetActive(false);
			prizeMenu.SetActive(true);
			gameHUD.SetActive(false);
			
			specialCoins.SetActive(false);
		}else if(GameManager.Instance.mainstate == GameManager.MainStates.GAME){
			coinsGameLabel.text = CoinManager.Instance.coins.ToString();
			coinsSpawnTimeRemLabel.text = CoinManager.Instance.coinSpawnTimerRem.ToString();
			levelLabel.text = GameManager.Instance.level.ToString();
			welcomeMenu.SetActive(false);
			levelMenu.SetActive(false);
			settingsMenu.SetActive(false);
			coinShopMenu.SetActive(false);
			gameoverMenu.SetActive(false);
			prizeMenu.SetActive(false);
			gameHUD.SetActive(true);
			
			specialCoins.SetActive(false);
		}else if(GameManager.Instance.mainstate == GameManager.MainStates.SETTINGS){
			welcomeMenu.SetActive(false);
			levelMenu.SetActive(false);
			settingsMenu.SetActive(true);
			coinShopMenu.SetActive(false);
			gameoverMenu.SetActive(false);
			prizeMenu.SetActive(false);
			gameHUD.SetActive(false);
			
		}
	}
}
