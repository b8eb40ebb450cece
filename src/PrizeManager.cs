/*
 * Drops prize prefabs onto random spawn points on a timer while the game is in its GAME state,
 * keeps a count of each prize type the player holds, and lets the player sell a held prize for
 * coins through popup panels. The lists prizes, prizesCount and prizesCountLabel share indexes,
 * and index i also pairs with the GameObject tag "p"+(i+1) used when saving. SavePrizes writes the
 * counts, plus the position and rotation of every tagged prize in the scene, to PlayerPrefs;
 * LoadPrizes reads the counts back, refreshes the labels and re-creates the saved objects. Selling
 * flows from a pNGC handler through SellPrizePopup, which records the chosen index, to
 * SellPrizeSell or SellPrizeClose.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizeManager : MonoBehaviour {
    

    /// <summary>
    /// Singleton reference assigned in Awake, so if several instances exist, the one that wakes
    /// last is what Instance returns.
    /// </summary>
    private static PrizeManager instance;

    public static PrizeManager Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        instance = this;
    }

    public List<GameObject> prizesPosSpawn=new List<GameObject>();
    /// <summary>
    /// Prize prefabs; SpawnPrize and LoadingPrizes index this with the same indexes as prizesCount.
    /// </summary>
    public List<GameObject> prizes=new List<GameObject>();

    /// <summary>
    /// Possible delays in seconds between spawns; each delay is picked at random from these three
    /// values.
    /// </summary>
    float[] prizeRandomTimes = new float[] { 45, 60, 90 };

    public List<int> prizesCount=new List<int>();
    /// <summary>
    /// PrizeCountUpdate writes label i from prizesCount[i], so this list needs at least as many
    /// entries as prizesCount.
    /// </summary>
    public List<UILabel> prizesCountLabel= new List<UILabel>();
    /// <summary>
    /// Key prefix for the saved counts: the count at index 3 is stored under "pcs3".
    /// </summary>
    string prizeCountString="pcs";

    
    public float prizeMinTime;
    public float prizeMaxTime;

    
    /// <summary>
    /// Seconds left until the next spawn; Update counts it down.
    /// </summary>
    public float nextPrizeTimeRemaining;
    /// <summary>
    /// Running object index that SavingPrize uses while it writes the keys for one tag.
    /// </summary>
    private int countObjects = 0;



    // Use this for initialization
    void Start () {
        nextPrizeTimeRemaining = prizeRandomTimes[Random.Range(0, prizeRandomTimes.Length)];
        // -1 means no prize is currently chosen for selling.
        indexSellPrize = -1;
        for (int i = 0; i < prizesPopupSell.Count; i++) {
            prizesPopupSell[i].SetActive(false);
        }


	}

    /// <summary>
    /// Loop index that LoadingPrizes uses, counting down through the saved objects of one tag.
    /// </summary>
    private int counter = 0;

    // Update is called once per frame
    void Update () {

        // The countdown only runs in the GAME state, so the timer pauses in every other state.
        if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
            if (nextPrizeTimeRemaining <= 0) {
                SpawnPrize();
                // On the spawn frame no deltaTime is subtracted, and any time overshot below zero
                // is dropped before the new 45, 60 or 90 second delay starts.
                nextPrizeTimeRemaining = prizeRandomTimes[Random.Range(0, prizeRandomTimes.Length)];
            } else nextPrizeTimeRemaining -= Time.deltaTime;
        }
    }

    public void SpawnPrize() {
        // The prefab index is drawn from the range of prizesCount, not of prizes, so only the
        // first prizesCount.Count prefabs can drop.
        int prizeIndex = Random.Range(0,prizesCount.Count);
        int pos = Random.Range(0, prizesPosSpawn.Count);
        // The spawn point gives the position, and the prefab's own rotation is kept.
        Instantiate(prizes[prizeIndex],prizesPosSpawn[pos].transform.position,prizes[prizeIndex].transform.rotation);
        SoundManager.Instance.PrizeDrop();
    }

    public void PrizeCountUpdate() {
        for (int i = 0; i < prizesCount.Count; i++) {
            prizesCountLabel[i].text = prizesCount[i].ToString();
        }
    }

    /// <summary>
    ///  функции подгрузки и сохранения приза
    /// </summary>
    #region

    void SavingPrize( string tg)
    {
       
        // The count key is deleted first, so a tag with no objects in the scene leaves no key, and
        // LoadingPrizes then skips that tag.
        PlayerPrefs.DeleteKey(tg);
        countObjects = 0;

        if (GameObject.FindGameObjectsWithTag(tg).Length > 0)
        {
          foreach (GameObject gm in GameObject.FindGameObjectsWithTag(tg))
                {   
               // Object n of the tag is stored under tg+"Position:"+n and tg+"Rotation:"+n, for
               // example "p2Position:0".
               PlayerPrefsX.SetVector3(tg + "Position:" + countObjects, gm.transform.position);
               PlayerPrefsX.SetQuaternion(tg + "Rotation:" + countObjects, gm.transform.rotation);
               // The tag key ends up holding the last index written, not the number of objects:
               // with three "p2" objects it holds 2.
               PlayerPrefs.SetInt(tg, countObjects);
                    countObjects++;
                }
        }

    }

    void LoadingPrizes( string tg, int index)
    {
        if (PlayerPrefs.HasKey(tg))
        {
            counter = PlayerPrefs.GetInt(tg);

            // The loop runs from the stored last index down to 0 inclusive, so a stored 2
            // re-creates three objects, and it deletes each pair of keys as it goes.
            while (counter >= 0)
            {
                Instantiate(prizes[index], PlayerPrefsX.GetVector3(tg + "Position:" + counter),
                               PlayerPrefsX.GetQuaternion(tg + "Rotation:" + counter));
                PlayerPrefs.DeleteKey(tg + "Position:" + counter);
                PlayerPrefs.DeleteKey(tg + "Rotation:" + counter);
                counter--;

            }

            // With its keys removed, a second load of the same tag re-creates nothing.
            PlayerPrefs.DeleteKey(tg);
        }

    }

    public void SavePrizes()
    {
        for(int i=0;i<prizesCount.Count;i++) {
            PlayerPrefs.SetInt(prizeCountString+i, prizesCount[i]);
        }

        // Tags are numbered from 1, so prizesCount[0] pairs with tag "p1".
        for (int i = 1; i <= prizesCount.Count; i++) {
            SavingPrize("p" + i);
        }
    }

    public void LoadPrizes() {
        for (int i = 0; i < prizesCount.Count; i++) {
            // A count that was never saved loads as 0.
            prizesCount[i]=PlayerPrefs.GetInt(prizeCountString + i,0);
        }
        PrizeCountUpdate();

        for (int i = 1; i <= prizesCount.Count; i++) {
            // i-1 turns the 1-based tag number back into the prefab index.
            LoadingPrizes("p" + i,i-1);
        }
    }

   #endregion

    /// <summary>
    /// функции для продажи приза
    /// </summary>
    #region
    public List<GameObject> prizesPopupSell = new List<GameObject>();
    private int indexSellPrize = -1;

    public void SellPrizePopup(int ind) {
        // Four consecutive prize indexes share one popup panel: prize index 9 opens panel 2 (9/4 =
        // 2).
        int popupIndex = ind / 4;
        indexSellPrize = ind;
        Debug.Log(indexSellPrize+"   cb  "+popupIndex);
        // All panels are hidden first, so only one is ever open after this call.
        for(int i=0;i< prizesPopupSell.Count;i++) {
            prizesPopupSell[i].SetActive(false);
        }
        prizesPopupSell[popupIndex].SetActive(true);
        PrizeCountUpdate();
    }

    public void SellPrizeClose() {
        indexSellPrize = -1;
        for (int i = 0; i < prizesPopupSell.Count; i++) {
            prizesPopupSell[i].SetActive(false);
        }
        PrizeCountUpdate();
    }

    public void SellPrizeSell() {
        // Coin reward by prize index: 0–7 give 4, 8–23 give 5, 24–31 give 6 and 32–39 give 7;
        // prize index 10 therefore adds 5 coins.
        if (indexSellPrize < 8) {
            CoinManager.Instance.coins += 4;
        }else if (indexSellPrize < 24) {
            CoinManager.Instance.coins += 5;
        }
        else if (indexSellPrize < 32) {
            CoinManager.Instance.coins += 6;
        }
        else if (indexSellPrize < 40) {
            CoinManager.Instance.coins += 7;
        }
        Debug.Log(CoinManager.Instance.coins+"   ca  ");
        // The sale takes one prize from the chosen stock.
        prizesCount[indexSellPrize]--;
        PrizeCountUpdate();
        // When the stock runs out, the selection is cleared and the panels are closed, just as
        // SellPrizeClose does, so the empty prize can't be sold again.
        if(prizesCount[indexSellPrize] <= 0) {
            indexSellPrize = -1;
            for (int i = 0; i < prizesPopupSell.Count; i++) {
                prizesPopupSell[i].SetActive(false);
            }
            PrizeCountUpdate();
        }
    }

    /// <summary>
    /// p1GC to p40GC are per-prize entry points: pNGC opens the sell popup for prize index N-1, but
    /// only when at least one of that prize is held. The PrizeCountUpdate that follows repeats the
    /// one SellPrizePopup already runs.
    /// </summary>
    public void p1GC() {
        if (prizesCount[0] > 0)
        {
            SellPrizePopup(0);
            PrizeCountUpdate();
        }
    }

    public void p2GC() {
        if (prizesCount[1] > 0) {
            SellPrizePopup(1);
            PrizeCountUpdate();
        }
    }

    public void p3GC() {
        if (prizesCount[2] > 0) {
            SellPrizePopup(2);
            PrizeCountUpdate();
        }
    }

    public void p4GC() {
        if (prizesCount[3] > 0) {
            SellPrizePopup(3);
            PrizeCountUpdate();
        }
    }

    public void p5GC() {
        if (prizesCount[4] > 0) {
            SellPrizePopup(4);
            PrizeCountUpdate();
        }
    }

    public void p6GC() {
        if (prizesCount[5] > 0) {
            SellPrizePopup(5);
            PrizeCountUpdate();

        }
    }

    public void p7GC() {
        if (prizesCount[6] > 0) {
            SellPrizePopup(6);
            PrizeCountUpdate();

        }
    }

    public void p8GC() {
        if (prizesCount[7] > 0) {
            SellPrizePopup(7);
            PrizeCountUpdate();

        }
    }

    public void p9GC() {
        if (prizesCount[8] > 0) {
            SellPrizePopup(8);
            PrizeCountUpdate();

        }
    }


    public void p10GC() {
        if (prizesCount[9] > 0) {
            SellPrizePopup(9);
            PrizeCountUpdate();

        }
    }

    public void p11GC() {
        if (prizesCount[10] > 0) {
            SellPrizePopup(10);
            PrizeCountUpdate();

        }
    }

    public void p12GC() {
        if (prizesCount[11] > 0) {
            SellPrizePopup(11);
            PrizeCountUpdate();

        }
    }

    public void p13GC() {
        if (prizesCount[12] > 0) {
            SellPrizePopup(12);
            PrizeCountUpdate();

        }
    }

    public void p14GC() {
        if (prizesCount[13] > 0) {
            SellPrizePopup(13);
            PrizeCountUpdate();

        }
    }

    public void p15GC() {
        if (prizesCount[14] > 0) {
            SellPrizePopup(14);
            PrizeCountUpdate();

        }
    }

    public void p16GC() {
        if (prizesCount[15] > 0) {
            SellPrizePopup(15);
            PrizeCountUpdate();

        }
    }


    public void p17GC() {
        if (prizesCount[16] > 0) {
            SellPrizePopup(16);
            PrizeCountUpdate();

        }
    }

    public void p18GC() {
        if (prizesCount[17] > 0) {
            SellPrizePopup(17);
            PrizeCountUpdate();

        }
    }

    public void p19GC() {
        if (prizesCount[18] > 0) {
            SellPrizePopup(18);
            PrizeCountUpdate();

        }
    }

    public void p20GC() {
        if (prizesCount[19] > 0) {
            SellPrizePopup(19);
            PrizeCountUpdate();

        }
    }

    public void p21GC() {
        if (prizesCount[20] > 0) {
            SellPrizePopup(20);
            PrizeCountUpdate();

        }
    }

    public void p22GC() {
        if (prizesCount[21] > 0) {
            SellPrizePopup(21);
            PrizeCountUpdate();

        }
    }

    public void p23GC() {
        if (prizesCount[22] > 0) {
            SellPrizePopup(22);
            PrizeCountUpdate();

        }
    }

    public void p24GC() {
        if (prizesCount[23] > 0) {
            SellPrizePopup(23);
            PrizeCountUpdate();

        }
    }

    public void p25GC() {
        if (prizesCount[24] > 0) {
            SellPrizePopup(24);
            PrizeCountUpdate();

        }
    }

    public void p26GC() {
        if (prizesCount[25] > 0) {
            SellPrizePopup(25);
            PrizeCountUpdate();

        }
    }

    public void p27GC() {
        if (prizesCount[26] > 0) {
            SellPrizePopup(26);
            PrizeCountUpdate();

        }
    }

    public void p28GC() {
        if (prizesCount[27] > 0) {
            SellPrizePopup(27);
            PrizeCountUpdate();

        }
    }

    public void p29GC() {
        if (prizesCount[28] > 0) {
            SellPrizePopup(28);
            PrizeCountUpdate();

        }
    }


    public void p30GC() {
        if (prizesCount[29] > 0) {
            SellPrizePopup(29);
            PrizeCountUpdate();

        }
    }

    public void p31GC() {
        if (prizesCount[30] > 0) {
            SellPrizePopup(30);
            PrizeCountUpdate();

        }
    }

    public void p32GC() {
        if (prizesCount[31] > 0) {
            SellPrizePopup(31);
            PrizeCountUpdate();

        }
    }

    public void p33GC() {
        if (prizesCount[32] > 0) {
            SellPrizePopup(32);
            PrizeCountUpdate();

        }
    }

    public void p34GC() {
        if (prizesCount[33] > 0) {
            SellPrizePopup(33);
            PrizeCountUpdate();

        }
    }

    public void p35GC() {
        if (prizesCount[34] > 0) {
            SellPrizePopup(34);
            PrizeCountUpdate();

        }
    }

    public void p36GC() {
        if (prizesCount[35] > 0) {
            SellPrizePopup(35);
            PrizeCountUpdate();

        }
    }

    public void p37GC() {
        if (prizesCount[36] > 0) {
            SellPrizePopup(36);
            PrizeCountUpdate();

        }
    }


    public void p38GC() {
        if (prizesCount[37] > 0) {
            SellPrizePopup(37);
            PrizeCountUpdate();

        }
    }

    public void p39GC() {
        if (prizesCount[38] > 0) {
            SellPrizePopup(38);
            PrizeCountUpdate();

        }
    }

    /// <summary>
    /// The last handler covers prize index 39, the top of the range that SellPrizeSell rewards.
    /// </summary>
    public void p40GC() {
        if (prizesCount[39] > 0) {
            SellPrizePopup(39);
            PrizeCountUpdate();

        }
    }

    #endregion

    public void TestPrize()
    {
        // The integer Random.Range excludes its upper bound, so indexes 0–39 can be picked; this
        // needs at least 40 prefabs in prizes.
        int prizeIndex = Random.Range(0, 40);
        // The prize appears at the test position held by CoinManager.
        Instantiate(prizes[prizeIndex], CoinManager.Instance.testPos.transform.position, prizes[prizeIndex].transform.rotation);
    }
}
