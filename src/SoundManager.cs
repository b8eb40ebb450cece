/*
 * Holds five audio sources and the clips they play, and the Play methods choose which source each
 * sound uses. Each frame it copies the value of a UI scrollbar to the volume of all five sources.
 * That volume is saved to PlayerPrefs under "vol", with a default of 0.75 when no value has been
 * saved.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    private static SoundManager instance;

    public static SoundManager Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        instance = this;
    }


    public AudioClip coinDrop1;
    public AudioClip coinDrop2;
    public AudioClip prizeDrop;
    public AudioClip coinScore;
    public AudioClip prizeScore;

    public AudioClip wallRaise;
    public AudioClip levelUP;
    public AudioClip shakeMeter;
    public AudioClip coinRegenerate;
    public AudioClip coinWater;


    /// <summary>
    /// Sources shared between sounds: Level plays coin drop, coin score and regenerate; Level1
    /// plays the prize sounds; Level2 plays wall and level-up; Level3 plays the shake meter; Level4
    /// plays coin water.
    /// </summary>
    public AudioSource Level;
    public AudioSource Level1;
    public AudioSource Level2;
    public AudioSource Level3;
    public AudioSource Level4;
    public UIScrollBar vol;

    private float volValue;



   


    // Use this for initialization
    void Start () {

        if (!Level) {
            Debug.LogError("Level_Source not setted!");
        }
        // Setting the scrollbar restores the saved volume, and Update then applies it to the
        // sources.
        vol.scrollValue = PlayerPrefs.GetFloat("vol", 0.75f);



    }

    public void Save() {
        PlayerPrefs.SetFloat("vol", volValue);
    }

    // Update is called once per frame
    void Update() {
        // The volume is read again from the scrollbar on every frame, so dragging it takes effect
        // at once.
        volValue = vol.scrollValue;
        
            Level.volume =volValue;
             Level1.volume = volValue;
        Level2.volume = volValue;
        Level3.volume = volValue;
        Level4.volume = volValue;


    }

    /// <summary>
    /// sounds play
    /// </summary>
  
    public void CoinDrop() {
        // If a clip is already playing on this source, the drop sound is skipped rather than
        // cutting the clip off.
        if (!Level.isPlaying) {
            // The integer Random.Range returns 0 or 1, so each drop clip has an even chance.
            int rand = Random.Range(0, 2);
            if (rand == 1) {
                Level.clip = coinDrop1;
            }
            else {
                Level.clip = coinDrop2;
            }
            Level.Play();
        }
        PlayerPrefs.SetFloat("vol", volValue);

    }

    public void PrizeDrop() {
        if (!Level1.isPlaying) {
            Level1.clip = prizeDrop;
            Level1.Play();
        }
    }

    public void PrizeScore() {
            // With no isPlaying check, this restarts Level1 even in the middle of a prize-drop
            // clip.
            Level1.clip = prizeScore;
            Level1.Play();
    }

    public void CoinScore() {
            Level.clip = coinScore;
            Level.Play();

    }

    public void CoinWater() {
        if (!Level4.isPlaying) {
            Level4.clip = coinWater;
            Level4.Play();
        }
    }


    public void WallRaise() {
        if (!Level2.isPlaying) {
            Level2.clip = wallRaise;
            Level2.Play();
        }
    }

    public void LevelUp() {
            Level2.clip = levelUP;
            Level2.Play();
    }

    public void ShakeMeter() {
            Level3.clip = shakeMeter;
            Level3.Play();
    }

    public void CoinGenerate() {
        PlayerPrefs.SetFloat("vol", volValue);
        if (!Level.isPlaying) {
            Level.clip = coinRegenerate;
            Level.Play();
        }
    }
}
