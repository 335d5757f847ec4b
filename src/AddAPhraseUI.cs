/*
 * Runs a phrase submission form with email, name, phrase text, an optional credit name and
 * location, a credit choice and a category. The option buttons store the chosen value in a field
 * and show a Check mark for that option only. When the device is online, the submit button
 * validates the fields, fills a PhraseSubmission and sends it through the data file service. The
 * reply callback reads the JSON answer and then either leaves the panel or turns submit back on.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System;

public class AddAPhraseUI : MonoBehaviour
{

    public Button submitButton;
    public InputField emailAddressField;
    public InputField nameField;
    public InputField phraseField;
    public InputField nameAndLocationField;

    /// <summary>
    /// Each child of these two containers needs a child named Check. The option handlers reach the
    /// children by position, so the first two credit children and the first five category children
    /// must stay in button order.
    /// </summary>
    public Transform craditOptionsObj;
    public Transform categoriesOptionsObj;

    SubmitPhraseCradit craditOption;
    SubmitPhraseCategories categoriesOption;

    PhraseSubmission phraseToSubmit;

    JsonManager jsonManager;

    UIManager uiManager;

    /// <summary>
    /// On every enable, both choices go back to none, every check mark is hidden, and a new
    /// submission object and JSON helper are created. Text typed into the input fields is not
    /// cleared here.
    /// </summary>
    private void OnEnable()
    {
        craditOption = SubmitPhraseCradit.none;
        categoriesOption = SubmitPhraseCategories.none;

        unSelectAllCategories();
        unSelectAllCradits();

        phraseToSubmit = new PhraseSubmission();
        jsonManager = new JsonManager();
    }

    // Start is called before the first frame update
    void Start()
    {
        // The UIManager is read from the parent in Start, so back navigation depends on Start
        // having run.
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    void unSelectAllCategories()
    {
        foreach(Transform items in categoriesOptionsObj)
        {
            items.Find("Check").gameObject.SetActive(false);
        }
    }

    void unSelectAllCradits()
    {
        foreach (Transform items in craditOptionsObj)
        {
            items.Find("Check").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Checks the email, then the name, then the phrase, and stops with a toast at the first one
    /// that fails. A non-empty email that IsValidEmail rejects gets its own message.
    /// </summary>
    void SubmitPhrase()
    {
        if (emailAddressField.text.Equals(string.Empty))
        {
            Services.GetInstance().appManger.showToastOnUiThread("Please enter your Email", "Message");
            return;
        }
        else if (Services.GetInstance().appManger.IsValidEmail(emailAddressField.text))
        {
            phraseToSubmit.emailAddress = emailAddressField.text;
        }
        else
        {
            Services.GetInstance().appManger.showToastOnUiThread("Please enter Valid Email", "Message");
            return;
        }

        if (nameField.text.Equals(string.Empty))
        {
            Services.GetInstance().appManger.showToastOnUiThread("Please enter your Name", "Message");
            return;
        }else
            phraseToSubmit.customerName = nameField.text;

        if (phraseField.text.Equals(string.Empty))
        {
            Services.GetInstance().appManger.showToastOnUiThread("Please enter your Phrase", "Message");
            return;
        }
        else
            phraseToSubmit.phraseText = phraseField.text;

        // Having no credit choice sends the same false as No Thanks.
        if (craditOption == SubmitPhraseCradit.heckYes)
        {
            phraseToSubmit.creditRequired = true;

        }else if(craditOption == SubmitPhraseCradit.noThanks)
        {
            phraseToSubmit.creditRequired = false;

        }else if(craditOption == SubmitPhraseCradit.none)
        {
            phraseToSubmit.creditRequired = false;
        }

        // Copied as typed, even when empty, whatever the credit choice.
        phraseToSubmit.creditNameLocation = nameAndLocationField.text;


        // Two categories get display text with a space. The others send the enum name, for example
        // NSFW sends "NSFW".
        if (categoriesOption == SubmitPhraseCategories.FamilyFriendly)
        {
            phraseToSubmit.phraseCategory = "Family Friendly";

        }else if(categoriesOption == SubmitPhraseCategories.ThrowdownChallenge)
        {
            phraseToSubmit.phraseCategory = "Throwdown Challenge";
        }else
            phraseToSubmit.phraseCategory = categoriesOption.ToString();

        Services.GetInstance().GetDataFileSevices().SubmitAPhrase(phraseToSubmit, PhraseSubmissionCallBack);

        // Stays off until the reply arrives, so repeated taps cannot send the form again
        // meanwhile. The callback turns it back on only on failure.
        submitButton.interactable = false;
    }

    /// <summary>
    /// Receives the raw reply text, parses it as JSON into PhrasePackServer and uses only its
    /// success flag. Success shows a thank-you toast and goes back. Failure shows an apology and
    /// allows a resend.
    /// </summary>
    void PhraseSubmissionCallBack(string _message)
    {
        Debug.Log(_message);

        PhrasePackServer serverReply = jsonManager.ConvertToObj<PhrasePackServer>(_message);


        if (serverReply.success)
        {
            Debug.Log(serverReply.success);
            Services.GetInstance().appManger.showToastOnUiThread("Your phrase submission has been successfully received and will be reviewed by our team.", "Thank you!");

            BackButtonIsPressed();
        }
        else
        {
            Debug.Log(serverReply.success);
            Services.GetInstance().appManger.showToastOnUiThread("Something went wrong. Please try again later.", "Sorry");

            submitButton.interactable = true;
        }

    }


    public void BackButtonIsPressed()
    {
        uiManager.BackButtonCall();
    }

    /// <summary>
    /// Clears both credit marks first, so only the chosen one shows.
    /// </summary>
    public void HeckYesButtonIsPressed()
    {
        unSelectAllCradits();
        craditOption = SubmitPhraseCradit.heckYes;
        craditOptionsObj.GetChild(0).Find("Check").gameObject.SetActive(true);
    }

    public void NoThanksButtonIsPressed()
    {
        unSelectAllCradits();
        craditOption = SubmitPhraseCradit.noThanks;
        craditOptionsObj.GetChild(1).Find("Check").gameObject.SetActive(true);
    }

    /// <summary>
    /// The category handlers all follow the same pattern: clear every mark, store the choice, then
    /// show the mark on the matching child index.
    /// </summary>
    public void FamilyFriendlyButtonIsPressed()
    {
        unSelectAllCategories();
        categoriesOption = SubmitPhraseCategories.FamilyFriendly;
        categoriesOptionsObj.GetChild(0).Find("Check").gameObject.SetActive(true);
    }

    public void NSFWButtonIsPressed()
    {
        unSelectAllCategories();
        categoriesOption = SubmitPhraseCategories.NSFW;
        categoriesOptionsObj.GetChild(1).Find("Check").gameObject.SetActive(true);
    }

    public void BibleButtonIsPressed()
    {
        unSelectAllCategories();
        categoriesOption = SubmitPhraseCategories.Bible;
        categoriesOptionsObj.GetChild(2).Find("Check").gameObject.SetActive(true);
    }

    public void ThrowdownChallengeButtonIsPressed()
    {
        unSelectAllCategories();
        categoriesOption = SubmitPhraseCategories.ThrowdownChallenge;
        categoriesOptionsObj.GetChild(3).Find("Check").gameObject.SetActive(true);
    }

    public void OthersButtonIsPressed()
    {
        unSelectAllCategories();
        categoriesOption = SubmitPhraseCategories.Other;
        categoriesOptionsObj.GetChild(4).Find("Check").gameObject.SetActive(true);
    }

    /// <summary>
    /// With no connection the press goes no further, and this method shows no message.
    /// </summary>
    public void SubmitPhraseButtonIsPressed()
    {
        Debug.Log("SubmitPhraseButtonIsPressed");
        if (Services.GetInstance().GetAppClientSevices().IsConectedToInternet())
        {
            SubmitPhrase();
        }
    }

    /// <summary>
    /// Enables the field and gives it focus. The matching Diable method turns it off again, and the
    /// other three fields use the same pairing.
    /// </summary>
    public void EmailInputFieldButtonIsPressed()
    {
        emailAddressField.enabled = true;
        emailAddressField.ActivateInputField();
    }

    public void DiableEmailInputField()
    {
        emailAddressField.enabled = false;
    }

    public void NameInputFieldButtonIsPressed()
    {
        nameField.enabled = true;
        nameField.ActivateInputField();
    }

    public void DiableNameInputField()
    {
        nameField.enabled = false;
    }

    public void PhraseInputFieldButtonIsPressed()
    {
        phraseField.enabled = true;
        phraseField.ActivateInputField();
    }

    public void DiablePhraseInputField()
    {
        phraseField.enabled = false;
    }

    public void LocationInputFieldButtonIsPressed()
    {
        nameAndLocationField.enabled = true;
        nameAndLocationField.ActivateInputField();
    }

    public void DiableLocationInputField()
    {
        nameAndLocationField.enabled = false;
    }



    void OnDestroy()
    {
    }

    /// <summary>
    /// Only logs. Choices and check marks are reset on the next OnEnable.
    /// </summary>
    void OnDisable()
    {
        Debug.Log("PrintOnDisable: script was disabled");
    }
}
