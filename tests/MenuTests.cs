/*
 * Drives the main menu scene through simulated clicks, frames, focus changes and reloads, checking
 * its labels, dialogs, saved prefs and the link lines written to the captured console. Each test
 * starts from the clean state the base class sets up, with sign-in succeeding and the seed fixed,
 * so any money or counters come only from the test's own setup. Reloading the menu within a test
 * stands in for a fresh app start while keeping the prefs, which is how the once-only rewards and
 * the rating dialog are checked.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Looked up again on each call, because every Load builds a new controller and a stale
    /// reference would point at the previous scene.
    /// </summary>
    MainMenuController Menu() => Find<MainMenuController>();

    [Fact]
    public void BankedMoneyShows()
    {
        PrefsHelper.AddMoney(250);
        Load(Levels.MAIN_MENU);
        Engine.Frame();
        // Banked money is read from prefs when the menu starts, so 250 added before the load shows
        // as "$250".
        Assert.Equal("$250", Menu().money.text);
    }

    [Fact]
    public void PlayShowsLoadingThenVehicleSelectThenTheChosenVehicleRaces()
    {
        Load(Levels.MAIN_MENU);
        Scenes.Click("btnPlay");
        Assert.Equal("loading...", Menu().loadingDialog.text.text);
        Assert.True(Menu().loadingDialog.background.activeSelf);
        // After 0.15 s the menu is still up; only after 0.25 s in total does vehicle select
        // replace it.
        Engine.Run(0.15f);
        Assert.NotNull(Menu());
        Engine.Run(0.1f);
        Assert.NotNull(Find<VehicleSelectMenuController>());

        // The second vehicle button picks the cockpit car, so the race holds PlayerInCarController
        // and not the third person PlayerCarController.
        Scenes.Click("btnVehicle1");
        Engine.Frame();
        Engine.Frame();

        Assert.NotNull(Find<PlayerInCarController>());
        Assert.Null(Find<PlayerCarController>());
    }

    [Fact]
    public void LeaderboardReportsTheBestWhenSignedInAndSaysUnavailableOtherwise()
    {
        // Signed in, the menu reports the saved enemies destroyed count (12) to the leaderboard id
        // and leaves the loading dialog hidden.
        PrefsHelper.SetInt(GameController.PREFS_ENEMIES_DESTROYED, 12);
        Load(Levels.MAIN_MENU);
        Scenes.Click("btnLeaderboard");
        Assert.Contains("leaderboard " + MainMenuController.LEADERBOARD_ID + ": 12", console.ToString());
        Assert.False(Menu().loadingDialog.background.activeSelf);

        // With sign-in failing, the loading dialog shows the localized unavailable text and offers
        // its close button.
        SignIn.Succeeds = false;
        Load(Levels.MAIN_MENU);
        Scenes.Click("btnLeaderboard");
        Assert.Equal(UILocalizator.DICTIONARY.GetString(Dictionary.UIText.SERVICE_UNAVAILABLE), Menu().loadingDialog.text.text);
        Assert.True(Menu().loadingDialog.btnClose.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SettingsShowTheSavedMusicChoiceAndSaveTheToggle()
    {
        PrefsHelper.SetBool("player_music", true);
        Load(Levels.MAIN_MENU);
        Scenes.Click("btnSettings");
        Assert.True(Menu().settings.activeSelf);
        Assert.True(Menu().musicToggle.isOn);

        Menu().musicToggle.isOn = false;
        Scenes.Click("btnSettingsClose");

        Assert.False(Menu().settings.activeSelf);
        // The default of true makes the check fail unless the toggle's false value was actually
        // saved on close.
        Assert.False(PrefsHelper.GetBool("player_music", true));
    }

    [Fact]
    public void RewardsPayWhenFocusComesBackAndTheSubscriptionOnlyOnce()
    {
        Load(Levels.MAIN_MENU);
        var dialog = Menu().rewardClaimedDialog;
        Scenes.Click("btnGifts");
        Scenes.Click("btnYoutube");
        Assert.Contains("open https://www.youtube.com/channel/YOUR_CHANNEL_ID", console.ToString());
        Assert.Equal(0, PrefsHelper.GetMoney());
        // Money is paid only when focus returns, not on the click: YouTube gives 100, then
        // subscribing gives 200 more for 300.
        Engine.Focus(true);
        Assert.Equal(100, PrefsHelper.GetMoney());
        Assert.True(dialog.background.activeSelf);
        Assert.EndsWith(" $100", dialog.message.text);

        Scenes.Click("btnSubscribe");
        Engine.Focus(true);
        Assert.Equal(300, PrefsHelper.GetMoney());
        // A second subscribe pays nothing and says the reward was already claimed.
        Scenes.Click("btnSubscribe");
        Engine.Focus(true);
        Assert.Equal(300, PrefsHelper.GetMoney());
        Assert.Equal("You have already claimed a reward!", dialog.message.text);

        // Facebook still opens its page, but money stays at 300.
        Scenes.Click("btnFacebook");
        Engine.Focus(true);
        Assert.Equal(300, PrefsHelper.GetMoney());
        Assert.Contains("open https://www.facebook.com/examplestudio/", console.ToString());

        Load(Levels.MAIN_MENU);
        // The subscribe bubble stays hidden on the next start once the subscription was paid.
        Assert.False(Menu().subscribeBubble.activeSelf);
    }

    [Fact]
    public void LinksOpenAndPanelsShowAndHide()
    {
        Load(Levels.MAIN_MENU);
        Scenes.Click("btnWeb");
        Assert.Contains("open http://studio.example?os=android", console.ToString());
        Scenes.Click("btnMoreGames");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID", console.ToString());
        Assert.False(Menu().moreGamesBubble.activeSelf);

        Scenes.Click("btnGifts");
        Assert.True(Menu().gifts.activeSelf);
        Scenes.Click("btnGiftsClose");
        Assert.False(Menu().gifts.activeSelf);
    }

    [Fact]
    public void RatingShowsAfterFiveStartsUntilRated()
    {
        // Five starts pass without the dialog; the sixth shows it after one frame, once it has
        // translated its own text.
        for (int start = 1; start <= 5; start++)
        {
            Load(Levels.MAIN_MENU);
            Assert.False(Menu().ratingDialog.gameObject.activeSelf);
        }
        Load(Levels.MAIN_MENU);
        Engine.Frame();
        Assert.True(Menu().ratingDialog.gameObject.activeSelf);
        Assert.Equal("Leave us a good rating :)", Go("txtRATE_THE_GAME").GetComponent<Text>().text);

        Scenes.Click("btnRate");

        Assert.False(Menu().ratingDialog.gameObject.activeSelf);
        Assert.Contains("open market://details?id=YOUR_PACKAGE_NAME", console.ToString());
        // After rating, later starts never show the dialog again.
        Load(Levels.MAIN_MENU);
        Assert.False(Menu().ratingDialog.gameObject.activeSelf);
    }
}
