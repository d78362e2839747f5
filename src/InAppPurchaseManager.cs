/*
 * Creates one persistent purchase manager on first access and sends buy requests to
 * SyvezaAndroidIntface. Its private handlers turn the string results they receive into three
 * static events: purchase, restore and product info. Only successful purchases and failed
 * transactions report through OnPurchaseComplete, with a success flag.
 */
using System;
using UnityEngine;

public class InAppPurchaseManager : MonoBehaviour
{
    /// <summary>
    /// Each event defaults to an empty delegate, so raising it with no subscribers is harmless.
    /// </summary>
    public static event Action<string, bool> OnPurchaseComplete = delegate
    {
    };

    public static event Action<string, bool> OnRestoreComplete = delegate
    {
    };

    public static event Action<string> OnProductInfoComplete = delegate
    {
    };

    private static InAppPurchaseManager _instance;

    private bool _IsStoreLoaded;

    public static InAppPurchaseManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Built lazily on a new persistent GameObject and marked loaded immediately, so
                // checkInit passes for any instance created here.
                GameObject gameObject = new GameObject("_InAppPurchaseManager");
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                _instance = gameObject.AddComponent<InAppPurchaseManager>();
                _instance._IsStoreLoaded = true;
            }
            return _instance;
        }
    }


    public void BuyProduct(string productId)
    {
        if (!checkInit())
        {
            return;
        }
        SyvezaAndroidIntface.Instance.purchaseProduct(productId);
    }

    public void RestorePurchases()
    {
        if (checkInit())
        {
        }
    }

    public void getProductInfos()
    {
        if (!checkInit())
        {
        }
    }

    public bool canMakePurchases()
    {
        return false;
    }

    private bool checkInit()
    {
        // Shows a toast and blocks the request when the store flag is unset.
        if (!_IsStoreLoaded)
        {
            SYVEZAIntfaceMgr.showToast("InApp not init!!");
        }
        return _IsStoreLoaded;
    }

    private void onStoreDataReceived(string data)
    {
        // An empty payload is only logged; any other text is passed on unparsed to
        // OnProductInfoComplete.
        if (data.Equals(string.Empty))
        {
            Debug.Log((object)"InAppPurchaseManager, no products avaiable");
        }
        else
        {
            OnProductInfoComplete(data);
        }
    }

    private void onProductBought(string array)
    {
        // Treated as a new purchase rather than a restore, so it raises OnPurchaseComplete with
        // success true.
        FireProductBoughtEvent(array, false);
    }

    private void onProductStateDeferred(string productIdentifier)
    {
    }

    private void onTransactionFailed(string array)
    {
        SendTransactionFailEvent(array, string.Empty);
    }

    /// <summary>
    /// Reports the failure with an empty product id, since none is taken from the argument.
    /// </summary>
    private void onRestoreTransactionFailed(string arry)
    {
        OnRestoreComplete(string.Empty, false);
    }

    private void FireProductBoughtEvent(string productIdentifier, bool IsRestored)
    {
        if (IsRestored)
        {
            OnRestoreComplete(productIdentifier, true);
        }
        else
        {
            OnPurchaseComplete(productIdentifier, true);
        }
    }

    private void SendTransactionFailEvent(string productIdentifier, string errorDescribtion)
    {
        // The error description is not forwarded; subscribers receive only the product id and
        // false.
        OnPurchaseComplete(productIdentifier, false);
    }
}
