/*
 * Tracks the player's coin balance and the coin objects in the scene through a singleton set in
 * Awake. Start works out an offline bonus, the first Update adds it, and from then on Update
 * grants one coin every CoinSpawnTimer seconds. During the GAME state Update also spawns bonus
 * coins at random points. SaveCoins and LoadCoins store each tagged group of coin objects in
 * PlayerPrefs, and the prefab index used on load must match the tag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour {
	public float CoinSpawnTimer = 30f;
	public float CoinSpawnTimerOffline = 540f;
	static CoinManager instance;
	public static CoinManager Instance {get {return instance;}}
	public List<GameObject> coin_prefab;
	public int coins;
	public float CoinTimer;
	public int coinRegenLimit;
	public int coinSpawnTimerRem;
	public int bonusCoins;
	public GameObject FirstTimeCoins;
	public GameObject coinShowerPrefab;

	public float coinBonusMinTime;
	public float coinBonusMaxTime;
	/// <summary>
	/// The first bonus delay is picked from these three values in seconds; later delays come from
	/// coinBonusMinTime to coinBonusMaxTime.
	/// </summary>
	float [] coinRandomTimes =  new float[3]{45,60,90};

	public float nextBonusCoinTimeRemaining;
	public List<GameObject> coinBonusPosSpawn;

	// SAving and loading variables
	public string tagCoin = "Coin";
	public string tagCoinWall = "coinwall";
	public string tagCoinShower = "coinshower";
	public string tagCoinPrize = "coinprize";
	public string tagCoinPurple = "coinpurple";
	bool start;

	int countObjects;
	int counter;
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		start = true;
		nextBonusCoinTimeRemaining = coinRandomTimes[UnityEngine.Random.Range(0,coinRandomTimes.Length)];

		if(PlayerPrefs.HasKey(Preferences.Instance.coinofflineTimeString)){
			DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(Preferences.Instance.coinofflineTimeString)));
			TimeSpan difference = DateTime.Now.Subtract(oldDate);
			// Minutes away are divided by the offline interval in minutes: with the default 540
			// seconds that is one coin per 9 minutes, so 90 minutes away gives 10 coins before the
			// coinRegenLimit cap.
			bonusCoins = (int)(difference.TotalMinutes/ (CoinSpawnTimerOffline / 60));
			Debug.Log("Min "+difference.TotalMinutes +"  Bonus"+bonusCoins);
			// The stored time is removed once used, so the same absence is not counted again
			// unless the key is written anew.
			PlayerPrefs.DeleteKey(Preferences.Instance.coinofflineTimeString);
			if(bonusCoins > coinRegenLimit){
				bonusCoins = coinRegenLimit;
			}
		}
	}

	public void SpawnBonusCoin(){
		// The integer Range excludes its upper bound and starts at 1, so a bonus coin never uses
		// prefab 0; with five prefabs it picks 1 to 4.
		int rand = UnityEngine.Random.Range(1,coin_prefab.Count);
		int randPos = UnityEngine.Random.Range(0,coinBonusPosSpawn.Count);
		Instantiate(coin_prefab[rand],coinBonusPosSpawn[randPos].transform.position,coin_prefab[rand].transform.rotation);
	}



	// Update is called once per frame
	void Update () {
		if(start){
			// Clearing the flag first makes the offline bonus land in the balance exactly once.
			start = false;
			coins += bonusCoins;
		}
		if(GameManager.Instance.mainstate == GameManager.MainStates.GAME){
			if(nextBonusCoinTimeRemaining <=0){
				SpawnBonusCoin();
				nextBonusCoinTimeRemaining = UnityEngine.Random.Range(coinBonusMinTime,coinBonusMaxTime);
			}else{
				nextBonusCoinTimeRemaining -= Time.deltaTime;
			}
		}
		// Whole seconds left until the next free coin, truncated, so 12.7 reads as 12.
		coinSpawnTimerRem = (int)CoinTimer;
		// This passive regeneration runs in every game state, unlike the bonus coin timer above.
		if(CoinTimer <= 0f){
			CoinTimer = CoinSpawnTimer;
			Instance.coins+=1;
			SoundManager.Instance.CoinGenerate();
		}else{
			CoinTimer -= Time.deltaTime;
		}
	}

	void SavingCoins(string tg){
		// Removing the count first means a tag with no objects leaves no count key, so
		// LoadingCoins skips that tag.
		PlayerPrefs.DeleteKey (tg + "_Count");
		countObjects = 0;
		if(GameObject.FindGameObjectsWithTag (tg).Length>0){
			foreach (GameObject coin in GameObject.FindGameObjectsWithTag(tg)) 
			{
				// The count is written before incrementing, so it ends as the last index rather
				// than the number of objects; three coins get indices 0 to 2 and a stored value of
				// 2.
				PlayerPrefs.SetInt (tg + "_Count", countObjects);
				PlayerPrefsX.SetVector3 (tg + "Position:" + countObjects, coin.transform.position);
				PlayerPrefsX.SetQuaternion (tg + "Rotation:" + countObjects, coin.transform.rotation);
				countObjects++;
				// At game end each object is destroyed after its transform is recorded.
				if(Preferences.Instance.gameENd){
					Destroy(coin);
				}
			}
			countObjects = 0;
		}
	}

	public void SaveCoins(){

		SavingCoins(tagCoin);
		SavingCoins(tagCoinPrize);
		SavingCoins(tagCoinShower);
		SavingCoins(tagCoinPurple);
		SavingCoins(tagCoinWall);

		PlayerPrefs.Save ();
	}

	void LoadingCoins(string tg,int index){
		if (PlayerPrefs.HasKey (tg + "_Count")) {
			counter = PlayerPrefs.GetInt (tg + "_Count");
			// Counts down to zero inclusive because the stored value is the last index, not the
			// count.
			while (counter >= 0) {
				Instantiate (coin_prefab[index], PlayerPrefsX.GetVector3 (tg + "Position:" + counter), PlayerPrefsX.GetQuaternion (tg + "Rotation:" + counter));
				// Keys are deleted as they are read so a repeated load does not instantiate the
				// same objects twice.
				PlayerPrefs.DeleteKey (tg + "Position:" + counter);
				PlayerPrefs.DeleteKey (tg + "Rotation:" + counter);
				counter--;
			}
			PlayerPrefs.DeleteKey (tg + "_Count");
		}
	}

	public void LoadCoins(){
		// Having no saved plain coins is taken as a first run, which adds the FirstTimeCoins
		// layout on top of any other saved groups.
		if (!PlayerPrefs.HasKey (tagCoin + "_Count")) {
			Instantiate (FirstTimeCoins);
		}
		// The indices map tags to coin_prefab slots: 0 coin, 1 prize, 2 shower, 3 wall, 4 purple;
		// the test spawners below use the same slots.
		LoadingCoins (tagCoin,0);
		LoadingCoins (tagCoinPrize,1);
		LoadingCoins (tagCoinShower,2);
		LoadingCoins (tagCoinWall,3);
		LoadingCoins (tagCoinPurple,4);
	}

	public void ShowerCoins(){
		Debug.Log ("Instantiate Shower coins");
		Instantiate (coinShowerPrefab);
	}

	public GameObject testPos;
	public void TestCoinWall(){
		Instantiate(coin_prefab[3],testPos.transform.position, coin_prefab[3].transform.rotation);
	}

	public void TestCoinShower(){
		Instantiate(coin_prefab[2],testPos.transform.position, coin_prefab[2].transform.rotation);
	}

	public void TestCoinPrize(){
		Instantiate(coin_prefab[1],testPos.transform.position, coin_prefab[1].transform.rotation);
	}

	public void TestCoinPurple(){
		Instantiate(coin_prefab[4],testPos.transform.position, coin_prefab[4].transform.rotation);
	}

}
