/*
 * Connects the Unibill purchasing library to the game: it subscribes handlers to its events,
 * starts it, and turns completed purchases into coins. Handlers are attached before
 * Unibiller.Initialise, so the ready event and any early events have listeners. The purchase
 * handler maps the bought item to a coin amount by its position in Unibiller.AllPurchasableItems.
 * PurchaseItem is the entry point that starts a purchase by item id.
 */
using Unibill.Impl;
using Uniject;
using UnityEngine;
using System.IO;

public class UnibillAPI : MonoBehaviour
{
    private static UnibillAPI instance = null;

    public static UnibillAPI Instance
    {
        get
        {
            // The instance is looked up lazily in the scene on first use and then cached; this
            // stays null if no UnibillAPI object exists.
            if (instance == null)
            {
                instance = FindObjectOfType< UnibillAPI>();
            }
            return instance;
        }

    }

    // Use this for initialization
    void Start()
    {
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onDownloadProgressedEvent += (item, progress) =>
        {
            Debug.Log(item.name + " " + progress);
        };
        Unibiller.onDownloadFailedEvent += (arg1, arg2) =>
        {
            Debug.LogError(arg2);
        };
        // After a download finishes, every file name in its folder is logged, and the contents of
        // any .txt file under 10000 bytes are logged as well.
        Unibiller.onDownloadCompletedEventString += (obj, dir) =>
        {
            Debug.Log("Completed download: " + obj.name);
            var directory = new DirectoryInfo(dir);
            var files = directory.GetFiles();
            foreach (var fileInfo in files)
            {
                Debug.Log(fileInfo.Name);
                if (fileInfo.Name.EndsWith("txt") && fileInfo.Length < 10000)
                {
                    Debug.Log(Unibill.Impl.Util.ReadAllText(fileInfo.FullName));
                }
            }
        };

        Unibiller.Initialise();
    }

    void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
    }

    void onTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    void onPurchased(PurchaseEvent e)
    {
        // Reading AllPurchasableItems[3] here needs at least four purchasable items to be
        // configured.
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id + Unibiller.AllPurchasableItems[3].Id);
        Debug.Log("Receipt: " + e.Receipt);
        Debug.Log (string.Format ("{0} has now been purchased {1} times.",e.PurchasedItem.name,Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // Coin amounts follow the order of the configured items: the items at positions 0, 1, 2
        // and 3 give 55, 350, 850 and 2200 coins, and any other item gives nothing.
        if (e.PurchasedItem.Id == Unibiller.AllPurchasableItems[0].Id) {
            CoinManager.Instance.coins += 55;
        }
        else if (e.PurchasedItem.Id == Unibiller.AllPurchasableItems[1].Id) {
            CoinManager.Instance.coins += 350;
        }
        else if (e.PurchasedItem.Id == Unibiller.AllPurchasableItems[2].Id) {
            CoinManager.Instance.coins += 850;
        }
        else if (e.PurchasedItem.Id == Unibiller.AllPurchasableItems[3].Id) {
            CoinManager.Instance.coins += 2200;
        }
    }

    void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
    }

    public void PurchaseItem(string objToBuy)
    {
        // The id is passed straight to Unibill, which reports the result through the handlers
        // attached in Start.
        Unibiller.initiatePurchase(objToBuy, string.Empty);
    }

    
}
