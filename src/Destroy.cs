using UnityEngine;
public class Destroy : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Side trigger: anything entering is removed unscored, then saved.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		SoundManager.Instance.CoinWater();
		Destroy (col.gameObject);
		Preferences.Instance.Save ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
