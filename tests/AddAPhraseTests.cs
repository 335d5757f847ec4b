using System.Linq;
using Xunit;

public class AddAPhraseTests : GameTest
{
    /// <summary>
    /// The type command skips disabled fields, and the fields start off (see the screen check
    /// below), so each button click comes before its type.
    /// </summary>
    static string Fill(string email, string name, string phrase) => Do(
        "click EmailInputFieldButton", "type EmailInputField " + email,
        "click NameInputFieldButton", "type NameInputField " + name,
        "click PhraseInputFieldButton", "type PhraseInputField " + phrase);

    [Fact]
    public void AFilledFormReachesTheServerAsSent()
    {
        Menu("AddAPhraseButton");
        Fill("amy@example.com", "Amy", "Dance party");
        string screen = Do("click LocationInputFieldButton", "type LocationInputField Amy, Boston", "click NoThanksButton", "click HeckYesButton", "click FamilyFriendlyButton", "screen");
        // Three option clicks leave only two Check lines, and the sent JSON has creditRequired
        // true, so the later credit answer is the one kept.
        Assert.Equal(2, Lines(screen, "Check"));
        Assert.Contains("LocationInputField [input \"Amy, Boston\", off]", screen);
        string output = Do("click SubmitPhraseButton");
        Assert.Contains("toast: Thank you!: Your phrase submission has been successfully received and will be reviewed by our team.", output);
        // Single throws on zero or several entries, so exactly one submission must arrive, with
        // these fields in this order and the category written out in full.
        Assert.Equal("{\"emailAddress\":\"amy@example.com\",\"customerName\":\"Amy\",\"phraseText\":\"Dance party\",\"creditRequired\":true,\"creditNameLocation\":\"Amy, Boston\",\"phraseCategory\":\"Family Friendly\"}",
            PhraseServer.submissions.Single());
        Assert.Contains("MainMenuUI", Do("screen"));
    }

    [Fact]
    public void TheFormIsCheckedInOrderAndNothingIsSentUntilItPasses()
    {
        Menu("AddAPhraseButton");
        Assert.Contains("EmailInputField [input \"\", off]", Do("screen"));
        Assert.Contains("toast: Message: Please enter your Email", Do("click SubmitPhraseButton"));
        // Each step fills one more field, so the toasts show the checks run in this order: email,
        // valid email, name, phrase.
        Assert.Contains("toast: Message: Please enter Valid Email", Fill("amy", "", "") + Do("click SubmitPhraseButton"));
        Assert.Contains("toast: Message: Please enter your Name", Fill("amy@example.com", "", "") + Do("click SubmitPhraseButton"));
        Assert.Contains("toast: Message: Please enter your Phrase", Fill("amy@example.com", "Amy", "") + Do("click SubmitPhraseButton"));
        Assert.Empty(PhraseServer.submissions);
    }

    [Fact]
    public void OfflineOrAFailedRequestKeepsTheForm()
    {
        Menu("AddAPhraseButton");
        Fill("amy@example.com", "Amy", "Dance party");
        Assert.Contains("toast: Message: Internet not available", Do("offline", "click SubmitPhraseButton"));
        Services.GetInstance().GetDataFileSevices().serverURL = serverURL + "down/";
        Assert.Contains("toast: Sorry: Something went wrong. Please try again later.", Do("online", "click SubmitPhraseButton"));
        Assert.Contains("SubmitPhraseButton [button]", Do("screen"));
        Assert.Empty(PhraseServer.submissions);
        // After failed submits the form still leaves by BackButton to the menu.
        Assert.Contains("MainMenuUI", Do("click BackButton", "screen"));
    }
}
