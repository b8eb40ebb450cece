/*
 * Lets the player drop a coin by tapping or clicking a surface tagged coinspawn during the GAME
 * state, spending one CoinManager coin per drop with a half-second cooldown between drops.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {
	public GameObject Coin;
	public float CoinSpawnTimer;
	static CoinSpawner instance;
	public static CoinSpawner Instance {get {return instance;}}
	void Awake()
	{
		instance = this;
	}
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.mainstate ==  GameManager.MainStates.GAME){
		// && binds tighter than ||, so this is either a touch that just began or a left mouse
		// press.
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) 
			{
				if(CoinSpawnTimer <=0f){
				float x = Input.mousePosition.x;
				float y = Input.mousePosition.y;
				// A touch position overrides the mouse position when both exist.
				if(Input.touchCount > 0){
					x= Input.GetTouch(0).position.x;
					y = Input.GetTouch(0).position.y;
				}

				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (new Vector3 (x, y, 0));

			
					Physics.Raycast (ray , out hit, 200f);	

					if (hit.collider != null) {
						if (hit.collider.gameObject.tag == "coinspawn") {
							// With an empty balance the get-coins popup is shown instead of
							// dropping a coin.
							if(CoinManager.Instance.coins<=0){
								GUIManager.Instance.ShowPopGetCoins();
							}
							if(CoinManager.Instance.coins>=1){
						
								if(!GUIManager.Instance.firstCheck){
									GUIManager.Instance.tapHere.SetActive(false);
									GUIManager.Instance.firstCheck = true;
								}
								Instantiate(Coin,hit.point,Coin.transform.rotation);
								SoundManager.Instance.CoinDrop();
								CoinManager.Instance.coins -- ;
								// The cooldown restarts only after a successful drop; a press that
								// misses leaves the timer at or below zero.
								CoinSpawnTimer = 0.5f;
							}
						}
					}
				}else{
				CoinSpawnTimer-=Time.deltaTime;
			}
			}else{
				CoinSpawnTimer-=Time.deltaTime;
			}
			}
	}
}
