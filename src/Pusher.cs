/*
 * Moves the object back and forth between two marker objects, reversing direction every 1.5
 * seconds. Each frame it covers 2.5% of the gap that remains, so it slows as it nears each end.
 */
using UnityEngine;

public class Pusher : MonoBehaviour {

	public GameObject startPoint;
	public GameObject EndPoint;
    public float timeToMove;

	/// <summary>
	/// True while heading toward EndPoint; the object starts by moving toward startPoint.
	/// </summary>
	bool forward;

	private float startTime;

	void Start () {

		forward = false;
		startTime = Time.time;

	}
	
	// Update is called once per frame
	void Update () {
		if(forward ){
			this.transform.position = Vector3.Lerp(this.transform.position, EndPoint.transform.position, 0.025f);
		   // The switch is time-based, not distance-based, so the object may turn before it
		   // reaches the target.
		   if(Time.time - startTime >= 1.5)
		   {
				forward = false;
				startTime = Time.time;
		   }
		}
		else{
			this.transform.position = Vector3.Lerp(this.transform.position, startPoint.transform.position,  0.025f);
		   if(Time.time - startTime >= 1.5)
		   {
				forward = true;
				startTime = Time.time;
		   }

		}		

	}
}
