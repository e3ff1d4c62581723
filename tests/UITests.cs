/*
 * Checks the language switch and the two menu dialogs, resetting the cached language between
 * checks to act as a new start.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests : SceneTest
{
    /// <summary>
    /// Reads the Text of an active object by name; GameObject.Find skips inactive ones.
    /// </summary>
    static string Text(string name) => Go(name).GetComponent<Text>().text;

    [Fact]
    public void SwitchingLanguageRetranslatesActiveTextsAndIsSavedForTheNextStart()
    {
        Load(Levels.MAIN_MENU);
        Assert.Equal("PLAY", Text("txtPLAY"));

        // The GER button translates active texts at once and saves "GER" under setting_lang.
        Scenes.Click("btnGER");

        Assert.Equal("SPIELEN", Text("txtPLAY"));
        Assert.Equal("GER", PlayerPrefs.GetString("setting_lang", null));
        // The hidden rating dialog is not retranslated; it translates itself when it starts.
        var rating = Find<MainMenuController>().ratingDialog;
        Assert.Equal("", rating.transform.FindChild("txtRATE_THE_GAME").GetComponent<Text>().text);
        // Once the cached instance is dropped, the next use builds it from the saved choice, so it
        // is GER again.
        ForgetLanguage();
        Assert.IsType<GER>(UILocalizator.DICTIONARY);
    }

    [Fact]
    public void EveryLanguageSetsEveryText()
    {
        foreach (var lang in new[] { "ENG", "BRA", "RUS", "GER", "IND", "ESP" })
        {
            // Each language must give a non-empty string for every UIText value; a failure names
            // the language and the key.
            UILocalizator.CreateInstance(lang);
            foreach (Dictionary.UIText uiText in Enum.GetValues(typeof(Dictionary.UIText)))
                Assert.False(string.IsNullOrEmpty(UILocalizator.DICTIONARY.GetString(uiText)), lang + " " + uiText);
        }
    }

    [Fact]
    public void DialogCloseButtonHidesItAndCallsBack()
    {
        Load(Levels.MAIN_MENU);
        var dialog = Find<MainMenuController>().rewardClaimedDialog;
        Assert.False(dialog.background.activeSelf);
        bool closed = false;
        // Closing must both hide the dialog and run the callback.
        dialog.onCloseClicked = () => closed = true;
        dialog.Show("hello");
        Assert.Equal("hello", dialog.message.text);

        Scenes.Click("btnRewardClose");

        Assert.False(dialog.background.activeSelf);
        Assert.True(closed);
    }

    [Fact]
    public void LoadingDialogShowsItsCloseButtonOnlyWhenCloseable()
    {
        Load(Levels.MAIN_MENU);
        var dialog = Find<MainMenuController>().loadingDialog;
        dialog.Show();
        // Show leaves the close button hidden until SetCloseable(true) is called.
        Assert.False(dialog.btnClose.gameObject.activeSelf);

        dialog.SetCloseable(true);
        Scenes.Click("btnLoadingClose");

        Assert.False(dialog.background.activeSelf);
    }
}
