/*
 * Drives the main menu. Start resets the race count, shows a more-games hint at random, may open
 * the rating dialog and activates the Google Play Games platform. Buttons lead to the vehicle
 * select scene, the leaderboard, outside links and the settings panel. The reward methods store a
 * coin amount and set a flag before sending the player out of the app, and OnApplicationFocus pays
 * out when focus comes back, so rewardCoins and the pending flags carry state across that trip.
 * The leaderboard path chains sign-in, score report and display through callbacks, and a failure
 * at any step shows a closeable error in the loading dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;
using System.Collections;
using System.Collections.Generic;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// The same ID is used to report the score and to open the board, so both calls point at one
    /// leaderboard.
    /// </summary>
    public static string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    public static string PREFS_SUBSCRIBED = "key_already_subscribed";

    public UILoadingDialog loadingDialog;
    public UIRatingDialog ratingDialog;
    public GameObject settings;
    public Toggle musicToggle;
    public GameObject gifts;
    public UIDialog rewardClaimedDialog;
    private int rewardCoins;

    public GameObject moreGamesBubble;
    public GameObject subscribeBubble;

    public Text highscore;
    public Text money;
    bool rewardingYoutube;
    bool rewardingSupscription;

    private void Start()
    {
        Time.timeScale = 1;
        // Resetting the count here makes the next race take the native enter path in
        // GameController.Start.
        GameController.CRASH_COUNT = 0;
        // Range with int arguments excludes 100, so values 0 to 49 out of 100 give a 50% chance.
        bool byChance = UnityEngine.Random.Range(0, 100) < 50;
        moreGamesBubble.SetActive(byChance);
        // The rating dialog opens when RegisterAppStart returns more than 5 and the rating
        // preference, which defaults to true, is still set.
        if (PrefsHelper.RegisterAppStart() > 5 && PrefsHelper.GetBool("prefs_rating_required", true))
        {
            ratingDialog.gameObject.SetActive(true);
        }
        // The subscribe hint stays visible until PREFS_SUBSCRIBED is set, which happens only when
        // the subscription reward is paid.
        subscribeBubble.SetActive(!PrefsHelper.GetBool(PREFS_SUBSCRIBED, false));

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
    }

    private void Update()
    {
        // The money text is refreshed every frame, so rewards added by ConsumeReward show up at
        // once.
        UpdateUI();
    }

    private void UpdateUI()
    {
        money.text = "$" + PrefsHelper.GetMoney();
    }

    public void OnPlayClicked()
    {
        UpdateLoadingPanel(UILocalizator.DICTIONARY.GetString(Dictionary.UIText.LOADING), true, false);
        // The short delay lets the loading dialog appear before the scene switch.
        StartCoroutine(LoadLevelDelayed());
    }

    public void OnLeaderboardClicked()
    {
        UpdateLoadingPanel(UILocalizator.DICTIONARY.GetString(Dictionary.UIText.PLEASE_WAIT) + "...", true, false);
        LoginToGooglePlayServices();
    }

    public void OnWebClicked()
    {
        NativeHandler.ToURL("http://studio.example?os=android");
    }

    public void OnMoreGamesClicked()
    {
        moreGamesBubble.SetActive(false);
        NativeHandler.ToMoreApps();
    }

    public void OnSettingsClicked()
    {
        // The toggle is filled from the saved preference and written back in
        // OnSettingsCloseClicked.
        musicToggle.isOn = PrefsHelper.GetBool("player_music", false);
        settings.SetActive(true);
        settings.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(settings.GetComponent<CanvasGroup>().alpha, 0, Time.deltaTime * 1.1f);
    }

    public void OnSettingsCloseClicked()
    {
        settings.SetActive(false);
        PrefsHelper.SetBool("player_music", musicToggle.isOn);
    }

    IEnumerator LoadLevelDelayed()
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene((int)Levels.VEHICLE_SELECT);
    }

    /// <summary>
    /// With isPanelActive false the dialog is cleared instead of shown; isCloseBtnActive is true
    /// only for failure messages, so the player can dismiss them.
    /// </summary>
    void UpdateLoadingPanel(string msg, bool isPanelActive, bool isCloseBtnActive)
    {
        loadingDialog.SetText(msg);
        loadingDialog.SetCloseable(isCloseBtnActive);
        if (isPanelActive)
        {
            loadingDialog.Show();
        }
        else
        {
            loadingDialog.Clear();
        }
    }

    public void ShowGifts(bool active)
    {
        gifts.SetActive(active);
        UpdateUI();
    }

    public void RewardFacebook(int coins)
    {
        rewardCoins = coins;
        NativeHandler.ToURL("https://www.facebook.com/examplestudio/");
    }

    public void RewardYoutube(int coins)
    {
        rewardingYoutube = true;
        rewardCoins = coins;
        NativeHandler.ToYoutube();
    }

    public void RewardSupscription(int coins)
    {
        rewardingSupscription = true;
        rewardCoins = coins;
        NativeHandler.ToURL("http://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
    }

    /// <summary>
    /// When focus returns, a pending video reward is paid each time it was requested. The
    /// subscription reward is paid only while PREFS_SUBSCRIBED is false, and that flag is then set,
    /// so later claims get the already-claimed message instead.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        Log.i("getting focus");
        if (focusStatus)
        {
            if (rewardingYoutube)
            {
                ConsumeReward();
                rewardingYoutube = false;
            }
            if (rewardingSupscription)
            {
                if (PrefsHelper.GetBool(PREFS_SUBSCRIBED, false))
                {
                    rewardingSupscription = false;
                    rewardClaimedDialog.Show("You have already claimed a reward!");
                }
                else
                {
                    ConsumeReward();
                    rewardingSupscription = false;
                    PrefsHelper.SetBool(PREFS_SUBSCRIBED, true);
                }
                return;
            }
        }
    }

    void ConsumeReward()
    {
        Log.i("consuming a reward: " + rewardCoins);
        PrefsHelper.AddMoney(rewardCoins);
        rewardClaimedDialog.Show(UILocalizator.DICTIONARY.GetString(Dictionary.UIText.CONGRATS_YOU_CLAIMED_A_REWARD) + " $" + rewardCoins);
        // Cleared after paying, so the same amount cannot be paid a second time.
        rewardCoins = 0;
    }

    /// <summary>
    /// Authentication reports through a callback. On success the chain continues to
    /// SubmitScoreToLeaderboard; otherwise the dialog shows a closeable error.
    /// </summary>
    public void LoginToGooglePlayServices()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                SubmitScoreToLeaderboard();
            }
            else
            {
                UpdateLoadingPanel(UILocalizator.DICTIONARY.GetString(Dictionary.UIText.SERVICE_UNAVAILABLE), true, true);
            }
        });
    }

    public void SubmitScoreToLeaderboard()
    {
        // Submits the stored best count, the same preference GameController raises after each
        // race.
        int value = PrefsHelper.GetInt(GameController.PREFS_ENEMIES_DESTROYED, 0);
        Social.ReportScore(value, LEADERBOARD_ID, (bool success) =>
        {
            if (success)
            {
                ShowLeaderboard();
            }
            else
            {
                UpdateLoadingPanel(UILocalizator.DICTIONARY.GetString(Dictionary.UIText.SERVICE_UNAVAILABLE), true, true);
            }
        });
    }

    public void ShowLeaderboard()
    {
        // Clears the loading dialog before the platform's leaderboard UI opens.
        UpdateLoadingPanel(string.Empty, false, false);
        PlayGamesPlatform.Instance.ShowLeaderboardUI(LEADERBOARD_ID);
    }
}
