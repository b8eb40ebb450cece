/*
 * Animates a popup on each enable: it jumps to the start marker, eases toward the end marker for
 * timeT seconds, then deactivates itself.
 */
using UnityEngine;

public class PopupObject : MonoBehaviour
{
    public GameObject startPos;
    public GameObject endPos;
    public float timeT;
    float remTime;
    // Use this for initialization


    void OnEnable()
    {
        remTime = timeT;
        gameObject.transform.position = startPos.transform.position;

    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (remTime >= 0)
        {
            remTime -= Time.deltaTime;
            // Each frame covers 5% of the remaining distance, so movement slows near the end and
            // depends on frame rate.
            transform.position = Vector3.Lerp(transform.position, endPos.transform.position, .05f);
        }
        else
        {

            gameObject.SetActive(false);
        }
    }
}
