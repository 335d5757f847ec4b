/*
 * Shows a purchase popup for one phrase pack: its name, its phrase count and a store price for the
 * platform's product ID. The popup remembers the pack so the buy button can start a non-consumable
 * purchase for the same ID and then close.
 */
using UnityEngine;
using UnityEngine.UI;

public class InappPopupUI : MonoBehaviour
{
    public Text inappNameText;
    public Text detailText;
    public Text buttonText;

    UIManager uiManager;
    /// <summary>
    /// Set by SetPopup, which must run before BuyButtonCall reads it.
    /// </summary>
    PhrasePack packToBuy;

    // Use this for initialization
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    public void SetPopup(PhrasePack _phrasePack)
    {
        inappNameText.text = _phrasePack.phrasePackName;
        detailText.text = "Contains " + _phrasePack.phraseList.Count + " phrases";

        string _inAppIDToBuy = string.Empty;

        // The editor reuses the Android ID. On any other platform the ID stays empty.
        if (Application.platform == RuntimePlatform.Android)
        {
            _inAppIDToBuy = _phrasePack.phrasePackInAppIDAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _inAppIDToBuy = _phrasePack.phrasePackInAppIDIOS;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _inAppIDToBuy = _phrasePack.phrasePackInAppIDAndroid;
        }

        // The price text comes from the IAP service for the chosen ID and is wrapped as "Purchase
        // (price)".
        buttonText.text = "Purchase (" + Services.GetInstance().GetIAPServices().GetProductPriceByID(_inAppIDToBuy) + ")";
        packToBuy = _phrasePack;
    }

    public void CancelButtoncall()
    {
        uiManager.BackButtonCall();
    }

    public void BuyButtonCall()
    {
        string _inAppIDToBuy = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            _inAppIDToBuy = packToBuy.phrasePackInAppIDAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _inAppIDToBuy = packToBuy.phrasePackInAppIDIOS;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _inAppIDToBuy = packToBuy.phrasePackInAppIDAndroid;
        }

        Debug.Log("buy this pack having id " + packToBuy.phrasePackID + " and inapp id is " + _inAppIDToBuy);
        Services.GetInstance().GetIAPServices().BuyNonConsumable(_inAppIDToBuy);
        // Closes the popup right after the purchase request, without waiting for its result.
        uiManager.BackButtonCall();
    }
}
