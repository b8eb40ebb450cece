/*
 * Raises a wall toward abovePoint when BringWall is called, holds it there, and then lowers it
 * toward belowPoint. With toatlTime 10 and wallMoveTime 2, the wall rises from 0 to 2 seconds,
 * holds until 10, lowers from 10 to 12, and resets at 12. Movement covers 1% of the remaining gap
 * each frame, so it may not reach either point.
 */
using UnityEngine;

public class Walls : MonoBehaviour {

    private static Walls instance;

    public static Walls Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        instance = this;
    }

    public bool wallUp = false;
    public float toatlTime;
    public float wallMoveTime;
    public GameObject abovePoint, belowPoint;
  
    private float startTime;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Marks that lowering has begun, so the wall sound plays only on the first lowering frame.
    /// </summary>
    bool lowering = false;
	
    public void BringWall() {
        SoundManager.Instance.WallRaise();
        // A further call while the wall is up restarts the timer and the whole cycle.
        wallUp = true;
        startTime = Time.time;
    }

	// Update is called once per frame
	void Update () {
        if(wallUp) {
            if (Time.time - startTime < wallMoveTime)
            {
                transform.position = Vector3.Lerp(transform.position, abovePoint.transform.position, 0.01f);
            }
            if(Time.time - startTime > toatlTime) {
                if(!lowering)
                    SoundManager.Instance.WallRaise();
                lowering = true;
                transform.position = Vector3.Lerp(transform.position, belowPoint.transform.position, 0.01f);
                
            }
           if(Time.time - startTime > toatlTime+wallMoveTime) {
                wallUp = false;
                lowering = false;
            }
        }
	}
}
