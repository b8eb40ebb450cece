/*
 * Handles objects that fall into this component's trigger volume. Each entering collider bumps a
 * shared shake meter, is matched by tag to credit coins or prizes, and is then destroyed, followed
 * by a save. The component keeps no fields of its own and works only through the Instance members
 * of other managers, reading and writing their counters. Coin tags raise the coin count and the
 * level tally and call an effect. Prize tags p1 to p40 raise one slot of the prize count array.
 * Both kinds feed popup counters capped at three, and the save runs last so it sees every change
 * the branch made.
 */
using UnityEngine;
/// <summary>
/// OnTriggerEnter is only called if this GameObject has a trigger collider and at least one of the
/// two colliding objects has a Rigidbody, as Unity's trigger rules require.
/// </summary>
public class Collector : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// Unity calls this once for each collider entering the trigger, and the handling runs in a
	/// fixed order. First the shake meter changes for every collider. Then at most one tag branch
	/// runs, because the else-if chain stops at the first match. Finally destruction and the save
	/// happen for every collider, matched or not. So an object with an unlisted tag still grows the
	/// meter, is destroyed and triggers a save, but changes no coin or prize count.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		// Logs the tag of each entering object before any branch runs, which shows which branch
		// below, if any, will match.
		Debug.Log ("Collector::" + col.gameObject.tag);
		// The check happens before the add, so the meter can overshoot 1: from 0.95 one hit gives
		// 1.05, and after that further hits leave it alone. Starting from 0, float rounding of
		// repeated 0.1f adds decides whether the hit near 1.0 still passes, so the top value lands
		// close to 1.0 or 1.1.
		if (GUIManager.Instance.shakeMeterSB.barSize <= 1) {

			GUIManager.Instance.shakeMeterSB.barSize +=0.1f;
		
		}
		// Plain coin: one coin and one level point, the only coin tag that adds just 1 to
		// totalCoinsGainedForLevel.
		if (col.CompareTag ("Coin")) {
			// The popup counter stops at 3: with it at 2, this pickup makes it 3, and later
			// pickups skip the block until something else lowers it.
			if (GUIManager.Instance.numCoinsPopup<3)
			{
					// The timer is loaded only when the counter leaves zero, so the second and
					// third pickups of a burst neither restart nor extend it.
					if ( GUIManager.Instance.numCoinsPopup == 0 )
						GUIManager.Instance.numCoinsPopupTime = GUIManager.Instance.numCoinsPopupTimeSet;
					GUIManager.Instance.numCoinsPopup++;
			}
			// coins and totalCoinsGainedForLevel are separate tallies, and the branches below
			// raise them by different amounts.
			CoinManager.Instance.coins++;
			// Both tallies rise even when the popup counter is already full; only the popup count
			// is capped, never the tallies.
			GameManager.Instance.totalCoinsGainedForLevel++;
			SoundManager.Instance.CoinScore();
		}   
		else if (col.CompareTag ("coinwall")) {
			// Every coin tag shares numCoinsPopup and its timer, so mixed coin pickups fill the
			// same three popup slots.
			if (GUIManager.Instance.numCoinsPopup<3)
			{
				if ( GUIManager.Instance.numCoinsPopup == 0 )
					GUIManager.Instance.numCoinsPopupTime = GUIManager.Instance.numCoinsPopupTimeSet;
				GUIManager.Instance.numCoinsPopup++;
			}
			CoinManager.Instance.coins++;
			// Wall coins count 1 coin but 2 toward the level tally.
			GameManager.Instance.totalCoinsGainedForLevel +=2;
			SoundManager.Instance.CoinScore();
			// BringWall is called on each wall coin pickup, after the counters and the sound.
			Walls.Instance.BringWall();
		}   
		else if (col.CompareTag ("coinshower")) {
			// Logs the object's name on top of the tag logged above, which tells apart shower
			// coins that share a tag.
			Debug.Log("ColName::" + col.gameObject.name);

			if (GUIManager.Instance.numCoinsPopup<3)
			{
				if ( GUIManager.Instance.numCoinsPopup == 0 )
					GUIManager.Instance.numCoinsPopupTime = GUIManager.Instance.numCoinsPopupTimeSet;
				GUIManager.Instance.numCoinsPopup++;
			}
			// MessagePopup(5) is called before the coin counters change; in this method 5 is used
			// only for shower coins, 4 only for purple coins and 9 only for prizes.
			GUIManager.Instance.MessagePopup(5);
			CoinManager.Instance.coins++;
			GameManager.Instance.totalCoinsGainedForLevel +=2;
			// ShowerCoins is called only after coins was raised, so any reading of coins it makes
			// already includes this pickup.
			CoinManager.Instance.ShowerCoins();
			SoundManager.Instance.CoinScore();
		}    
		else if (col.CompareTag ("coinpurple")) {
			if (GUIManager.Instance.numCoinsPopup<3)
			{
				if ( GUIManager.Instance.numCoinsPopup == 0 )
					GUIManager.Instance.numCoinsPopupTime = GUIManager.Instance.numCoinsPopupTimeSet;
				GUIManager.Instance.numCoinsPopup++;
			}
			GUIManager.Instance.MessagePopup(4);
			// Purple coins give the most coins, 3, yet the same 2 level points as wall, shower and
			// prize coins. For example, one purple and one plain coin raise coins by 4 and the
			// level tally by 3.
			CoinManager.Instance.coins+=3;
			GameManager.Instance.totalCoinsGainedForLevel +=2;
			SoundManager.Instance.CoinScore();

		}    
		else if (col.CompareTag ("coinprize")) {
			// Prize coin: same popup handling and level points as the wall coin, differing only in
			// the call it makes.
			if (GUIManager.Instance.numCoinsPopup<3)
			{
				if ( GUIManager.Instance.numCoinsPopup == 0 )
					GUIManager.Instance.numCoinsPopupTime = GUIManager.Instance.numCoinsPopupTimeSet;
				GUIManager.Instance.numCoinsPopup++;
			}
			CoinManager.Instance.coins++;
			GameManager.Instance.totalCoinsGainedForLevel +=2;
			// SpawnPrize is called once per prize coin, after the counters change and before the
			// sound.
			PrizeManager.Instance.SpawnPrize();
			SoundManager.Instance.CoinScore();

		}       
		else if (col.CompareTag ("p1")) {
			// Prize tags map to array slots one below their number: p1 uses index 0 and p40 uses
			// index 39. prizesCount therefore needs at least 40 elements, or the p40 branch throws
			// IndexOutOfRangeException.
			PrizeManager.Instance.prizesCount[0]++;
			SoundManager.Instance.PrizeScore();
			// Prizes have a popup counter and timer of their own, separate from the coin ones,
			// capped at 3 in the same way.
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			// PrizeCountUpdate comes after the slot increment, so it runs with the new count
			// already stored.
			PrizeManager.Instance.PrizeCountUpdate ();
			// Every prize adds 3 to the level tally, more than any coin, but adds nothing to
			// coins.
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			// All forty prize branches call the same MessagePopup(9); which prize was caught shows
			// only in which slot of prizesCount rose.
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p2")) {
			// Identical to the p1 branch except for the slot; the forty prize branches differ only
			// in tag string and index.
			PrizeManager.Instance.prizesCount[1]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p3")) {
			PrizeManager.Instance.prizesCount[2]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
		}     
		else if (col.CompareTag ("p4")) {
			PrizeManager.Instance.prizesCount[3]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p5")) {
			PrizeManager.Instance.prizesCount[4]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p6")) {
			PrizeManager.Instance.prizesCount[5]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p7")) {
			PrizeManager.Instance.prizesCount[6]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p8")) {
			PrizeManager.Instance.prizesCount[7]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}       
		else if (col.CompareTag ("p9")) {
			PrizeManager.Instance.prizesCount[8]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p10")) {
			// p10 uses slot 9. Tag number and index stay one apart across all forty branches, so a
			// new prize tag needs its own branch with index equal to its number minus one.
			PrizeManager.Instance.prizesCount[9]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p11")) {
			PrizeManager.Instance.prizesCount[10]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p12")) {
			PrizeManager.Instance.prizesCount[11]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p13")) {
			PrizeManager.Instance.prizesCount[12]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}

		else if (col.CompareTag ("p14")) {
			// The chain tests tags in order, so a tag this far down is reached only after every
			// earlier CompareTag call fails.
			PrizeManager.Instance.prizesCount[13]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p15")) {
			PrizeManager.Instance.prizesCount[14]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p16")) {
			PrizeManager.Instance.prizesCount[15]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p17")) {
			PrizeManager.Instance.prizesCount[16]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p18")) {
			PrizeManager.Instance.prizesCount[17]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p19")) {
			PrizeManager.Instance.prizesCount[18]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p20")) {
			// p20 uses slot 19, the midpoint of the forty prize slots; the steps and their order
			// match every other prize branch.
			PrizeManager.Instance.prizesCount[19]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p21")) {
			PrizeManager.Instance.prizesCount[20]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p22")) {
			PrizeManager.Instance.prizesCount[21]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p23")) {
			PrizeManager.Instance.prizesCount[22]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p24")) {
			PrizeManager.Instance.prizesCount[23]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p25")) {
			// p25 uses slot 24; like all prize branches, it raises the slot before
			// PrizeCountUpdate and plays the prize sound before touching the popup counter.
			PrizeManager.Instance.prizesCount[24]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p26")) {
			PrizeManager.Instance.prizesCount[25]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p27")) {
			PrizeManager.Instance.prizesCount[26]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p28")) {
			PrizeManager.Instance.prizesCount[27]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p29")) {
			PrizeManager.Instance.prizesCount[28]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p30")) {
			PrizeManager.Instance.prizesCount[29]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p31")) {
			PrizeManager.Instance.prizesCount[30]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p32")) {
			PrizeManager.Instance.prizesCount[31]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p33")) {
			PrizeManager.Instance.prizesCount[32]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p34")) {
			PrizeManager.Instance.prizesCount[33]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p35")) {
			PrizeManager.Instance.prizesCount[34]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p36")) {
			PrizeManager.Instance.prizesCount[35]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p37")) {
			PrizeManager.Instance.prizesCount[36]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p38")) {
			PrizeManager.Instance.prizesCount[37]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}
		else if (col.CompareTag ("p39")) {
			PrizeManager.Instance.prizesCount[38]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate ();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}

		else if (col.CompareTag ("p40")) {
			// p40 writes index 39, the highest slot this method touches. An object whose tag
			// matches no branch falls through the chain to the lines below with all counts
			// unchanged.
			PrizeManager.Instance.prizesCount[39]++;
			SoundManager.Instance.PrizeScore();
			if (GUIManager.Instance.numPrizesPopup<3)
			{
				if ( GUIManager.Instance.numPrizesPopup == 0 )
					GUIManager.Instance.numPrizesPopupTime = GUIManager.Instance.numPrizesPopupTimeSet;
				GUIManager.Instance.numPrizesPopup++;
			}
			PrizeManager.Instance.PrizeCountUpdate();
			GameManager.Instance.totalCoinsGainedForLevel +=3;
			GUIManager.Instance.MessagePopup(9);
			
		}



		// Runs for every collider that enters, including ones no branch matched, so anything
		// reaching the trigger is removed. Unity defers the actual destruction to the end of the
		// current frame.
		Destroy (col.gameObject);
		// Save comes after all counter changes, so the stored state includes this pickup. It runs
		// once per entering collider, so a burst of pickups saves once per object.
		Preferences.Instance.Save ();
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
