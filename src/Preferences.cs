/*
 * Persists game progress through PlayerPrefs. Start can wipe all stored data, then Load copies
 * saved values, or defaults, into the game, coin, GUI and prize manager singletons. Save, called
 * on quit, writes them back along with the current time.
 */
using UnityEngine;


public class Preferences : MonoBehaviour
{
	static Preferences instance;

	public static Preferences Instance
	{
		get
		{
			return instance;
		}
	}

	public bool deleteAll; 

    public bool gameENd;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// These strings are the PlayerPrefs keys; changing one makes earlier saves under the old key
	/// unreadable.
	/// </summary>
	public string coinString = "coins";
	public string levelString = "level";
	public string totalcoinString = "totalCoinsGain";
	public string coinsTillNextLevel = "nextlevel";
    public string coinofflineTimeString = "offlineTime";
	public string shakeMeterValueString = "shakeMeterValue";

    void Start()
    {
        // After a wipe, Load falls back to its defaults: level 1, 40 coins, 25 to next level, 0
        // gained, bar size 0.5.
        if(deleteAll)
        PlayerPrefs.DeleteAll();


        gameENd = false;
        Load();
	}

	public void Load()
	{
		GUIManager.Instance.shakeMeterSB.barSize = PlayerPrefs.GetFloat(shakeMeterValueString,0.5f);

		GameManager.Instance.level = PlayerPrefs.GetInt(levelString,1);
		
		CoinManager.Instance.coins = PlayerPrefs.GetInt(coinString,40);
		
       	GameManager.Instance.coinsToNextLevel =PlayerPrefs.GetInt(coinsTillNextLevel,25);
		
		GameManager.Instance.totalCoinsGainedForLevel =PlayerPrefs.GetInt(totalcoinString,0); 
		
		CoinManager.Instance.LoadCoins();
		
		PrizeManager.Instance.LoadPrizes();
		
	}

	public void Save()
	{
		SoundManager.Instance.Save();

		PlayerPrefs.SetInt(levelString,GameManager.Instance.level);
		
		PlayerPrefs.SetInt(coinsTillNextLevel,GameManager.Instance.coinsToNextLevel);
		
		PlayerPrefs.SetInt(totalcoinString,GameManager.Instance.totalCoinsGainedForLevel);
		
		PlayerPrefs.SetFloat(shakeMeterValueString,GUIManager.Instance.shakeMeterSB.barSize);
		
		PlayerPrefs.SetInt(coinString,CoinManager.Instance.coins);
        
        // ToBinary yields a long, stored as text; DateTime.FromBinary(long.Parse(...)) restores
        // it.
        PlayerPrefs.SetString(coinofflineTimeString,System.DateTime.Now.ToBinary().ToString());
		
		CoinManager.Instance.SaveCoins();
		
		PrizeManager.Instance.SavePrizes();
	}

    void OnApplicationQuit()
    {
        gameENd = true;
        Debug.Log(" TT" +Time.time);
        Save();
    }
    void Update()
    {
        

    }


}
