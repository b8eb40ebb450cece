using UnityEngine;

public class GameManager : MonoBehaviour {	
	/// <summary>
	/// The screen states that GUIManager.Update switches panels on.
	/// </summary>
	public enum MainStates {
			WELCOME,
			GAME,
			PRIZE,
			GAMEOVER,
			LEVEL,
			COINSHOP,
			SETTINGS,
			SPECIALCOINS
	}
	
	public MainStates mainstate;
	private static GameManager instance;
	public int level;
	public int totalCoinsGainedForLevel;
	/// <summary>
	/// Used as a divisor by GUIManager every frame, so it must be above zero before the first
	/// Update.
	/// </summary>
	public int coinsToNextLevel;
	
	//Getter for gamemanager instance
	public static GameManager Instance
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
		
		// Every session starts on the welcome screen.
		mainstate = MainStates.WELCOME;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
