/*
 * Turns game events into analytics reports. Each public static method first checks the global
 * switches in AnalyticsSettings and, for most topics, a switch stored through PrefsKeysAnalytics,
 * then sends one or more Google Analytics event hits through SendEventHitToGoogleAnalytics. Some
 * methods also forward a fuller record to UnityAnalyticsController.Instance. First-time events are
 * found by adding to a stored counter with PrefsKeysAnalytics.addEventsReported and checking
 * whether the returned count equals the amount just added, so a "First" hit goes out once per
 * counter while a "Total" hit goes out on every call. The enable methods store the per-topic
 * switches that the report methods read, so a topic reports nothing until its switch has been set.
 */
using UnityEngine;
using System.Collections;
using GoogleAnalyticsV3;
using System.Text;

public class AnalyticsController
{
    /// <summary>
    /// Names for score and star hits. starsAchieved1 to starsAchieved3 become the category of a
    /// star hit, chosen by the star count. Each ...ReportingEnabled string is sent as the category,
    /// action and label of its own enable hit.
    /// </summary>
    private const string score_tag = "score";
    private const string highscore_tag = "highScore";
    private const string score_tag_action = "timeChallengeScore";
    private const string record_tag_action = "timeChallengeRecord";
    private const string starsAchieved1 = "1StarAchievedFirstTime";
    private const string starsAchieved2 = "2StarsAchievedFirstTime";
    private const string starsAchieved3 = "3StarsAchievedFirstTime";
    private const string starsReportingEnabled = "starsReportingEnabled";
    private const string starsReportingEnabledV2 = "starsReportingEnabledV2";

    /// <summary>
    /// Scene-launch names. The stored counter key is behaviour_tag + sceneLaunched + the scene
    /// name, and the first-launch label is the scene name followed by launchedFirst.
    /// </summary>
    private const string behaviour_tag = "behaviour";
    private const string sceneLaunched = "sceneLaunched";
    private const string launchedFirst = "_launchedFirst";
    private const string launchedTotal = "_launchedTotal";
    private const string sceneReportingEnabled = "sceneReportingEnabled";

    /// <summary>
    /// Gameflow names. The lvl... suffixes are appended to a level name, so a level "L1" gets the
    /// Google Analytics counter key gameflow + "L1" + lvlLaunchedTotal.
    /// </summary>
    private const string gameflow = "gameflow";
    private const string gameflowReportingEnabled = "GameflowReportingEnabled";
    /// <summary>
    /// These hold the same strings as launchedFirst and launchedTotal, so both sets produce
    /// identical suffixes.
    /// </summary>
    private const string lvlLaunchedFirst = "_launchedFirst";
    private const string lvlLaunchedTotal = "_launchedTotal";
    private const string lvlTCStartedFirst = "_TCStartedFirst";
    private const string lvlTCStartedTotal = "_TCStartedTotal";
    private const string lvlTCFinishedFirst = "_TCFinishedFirst";
    private const string lvlTCFinishedTotal = "_TCFinishedTotal";

    /// <summary>
    /// Category for first-time in-game interaction hits. Its counter key also includes the level
    /// and the interaction ID.
    /// </summary>
    private const string interaction_tag = "interactions";

    /// <summary>
    /// Social names come in First/Total pairs. The Total string is also the suffix of the stored
    /// counter key, and the First string is sent only when that counter first returns 1.
    /// </summary>
    private const string social_tag = "social";
    private const string socialReportingEnabled = "SocialReportingEnabled";
    private const string facebookClickedFirst = "facebook_ClickedFirst";
    private const string facebookClickedCnt = "facebook_ClickedTotal";
    private const string twitterClickedFirst = "twitter_ClickedFirst";
    private const string twitterClickedCnt = "twitter_ClickedTotal";
    private const string everyplayButtonClickedFirst = "everyplay_ClickedFirst";
    private const string everyplayButtonClickedTotal = "everyplay_ClickedTotal";
    private const string facebookShareClickedFirst = "facebook_ShareClickedFirst";
    private const string facebookShareClickedTotal = "facebook_ShareClickedTotal";
    private const string facebookShareSuccessFirst = "facebook_ShareSuccessFirst";
    private const string facebookShareSuccessTotal = "facebook_ShareSuccessTotal";
    private const string facebookShareRewardedFirst = "facebook_ShareRewardedFirst";
    private const string facebookShareRewardedTotal = "facebook_ShareRewardedTotal";
    private const string twitterShareClickedFirst = "twitter_ShareClickedFirst";
    private const string twitterShareClickedTotal = "twitter_ShareClickedTotal";
    private const string everyplayReplayClickedFirst = "everyplay_ReplayFirst";
    private const string everyplayReplayClickedTotal = "everyplay_ReplayTotal";
    private const string moregamesClickedFirst = "moregames_ClickedFirst";
    private const string moregamesClickedCnt = "moregames_ClickedTotal";
    private const string buyFullClickedFirst = "buyfull_ClickedFirst";
    private const string buyFullClickedCnt = "buyfull_ClickedTotal";
    /// <summary>
    /// Names of stored switches, each sent as category, action and label when its enable method
    /// runs.
    /// </summary>
    private const string leaderboardsReportingEnabled = "leaderboardsReportingEnabled";
    private const string firstInapsReportingEnabled = "firstInapsReportingEnabled";
    private const string behaviourReportingEnabled = "behaviourReportingEnabled";

    /// <summary>
    /// Leaderboard hits use this category and prefix, and are gated by the leaderboards switch
    /// rather than the social one.
    /// </summary>
    private const string LeaderboardsAndMore = "leaderboards";
    private const string leaderboardsClickedFirst = "leaderboards_ClickedFirst";
    private const string leaderboardsClickedCnt = "leaderboards_ClickedTotal";
    private const string leaderboardsAuthedFirst = "leaderboards_ClickedAuthedFirst";
    private const string leaderboardsAuthedCnt = "leaderboards_ClickedAuthedTotal";

    /// <summary>
    /// stars_tag labels first-time star hits, facebook_link_post_tag is the network argument of the
    /// social hit in reportFacebookTry, and buy_tag is the category of every buy hit.
    /// </summary>
    private const string stars_tag = "firstTimeStars";
    private const string facebook_link_post_tag = "facebook link post";
    private const string facebook_tag = "facebook";
    private const string buy_tag = "buyItem";
    /// <summary>
    /// Public tags for callers outside the class. No method shown here reads them.
    /// </summary>
    public const string character_tag = "character";
    public const string hat_tag = "hat";
    public const string collar_tag = "collar";
    public const string shoes_tag = "shoes";
    public const string glasses_tag = "glasses";
    public const string level_tag = "level";

    /// <summary>
    /// Upper bound checked by reportScore. A score of 2000000 is still sent, and 2000001 or more is
    /// dropped.
    /// </summary>
    public const int maxScoreValue = 2000000;

    private const string in_app_tag = "inAppPurchase";
    private const string in_app_bought_tag = "inappBought";

    /// <summary>
    /// first_inapp is the category of the snapshot sent by reportFirstInapp. The other strings are
    /// its actions or labels. first_inapp_gems_collected and first_inapp_time_played are also
    /// appended to item names in reportBuy.
    /// </summary>
    private const string first_inapp = "FirstInappv1000";
    private const string first_inapp_time_played = "timePlayed";
    private const string first_inapp_tc_finished = "tcFinished";
    private const string first_inapp_levels_launched = "levelsLaunched";
    private const string first_inapp_gems_owned = "gemsOwned";
    private const string first_inapp_gems_collected = "gemsCollected";
    private const string first_inapp_scene = "scene";

    /// <summary>
    /// Bundle download names in First/Total pairs. Each Total string also forms a counter key, once
    /// on its own and once with the current version appended, so first-time detection runs both
    /// overall and per version.
    /// </summary>
    private const string bundle_tag = "bundleDownload";
    private const string bundle_started_first = "startedFirst";
    private const string bundle_started_total = "startedTotal";
    private const string bundle_completed_first = "completedFirst";
    private const string bundle_completed_total = "completedTotal";
    private const string bundle_app_quit_first = "leftAppFirst";
    private const string bundle_app_quit_total = "leftAppTotal";
    /// <summary>
    /// Appended to a quit or resume action to form the companion hit whose value is the download
    /// progress. The resume hits reuse this quit suffix.
    /// </summary>
    private const string bundle_app_quit_total_progress = "_progress";
    private const string bundle_app_resume_first = "reopenedAppFirst";
    private const string bundle_app_resume_total = "reopenedAppTotal";

    /// <summary>
    /// Category and action roots for authentication and property-read hits. The first and total
    /// suffixes below are appended to each root.
    /// </summary>
    private const string brainCloudTag = "BrainCloud";
    private const string brainCloud_try_authenticate = "BCTryAuthenticate";
    private const string brainCloud_success_authenticate = "BCSuccessAuthenticate";
    private const string brainCloud_error_authenticate = "BCErrorAuthenticate";

    private const string brainCloud_try_ReadProperties = "BCTryReadProperties";
    private const string brainCloud_success_ReadProperties = "BCSuccessReadProperties";
    private const string brainCloud_error_ReadProperties = "BCErrorReadProperties";
    /// <summary>
    /// Shared suffixes. They are appended to action roots and to the ad type string, and total is
    /// also sent on its own as a label in the ad hits.
    /// </summary>
    private const string first = "First";
    private const string total = "Total";

    /// <summary>
    /// Categories and label suffixes used only by reportBuy, for purchases made after an in-app
    /// purchase.
    /// </summary>
    private const string buy_after_inapp_tag = "FirstBuyAfterInapp";
    private const string buy_after_first_inapp_tag = "FirstBuyAfterFirstInapp";
    private const string total_inaps_values = "totalSpent";
    private const string last_inap_value = "lastInappValue";


    /// <summary>
    /// In-house ad names. Connection hits join LoadAdData or LoadGraphic with the Attempted,
    /// Succeeded or Failed suffix. Banner and interstitial hits use the displayed or clicked name
    /// as their action root.
    /// </summary>
    private const string in_house_ads_connection_tag = "InHouseAdConnection";
    private const string in_house_ads_banner_tag = "InHouseAdBanner";
    private const string in_house_ads_interstitial_tag = "InHouseAdInterstitial";
    private const string in_house_ads_banner_displayed = "BannerDisplayed";
    private const string in_house_ads_banner_clicked = "BannerClicked";
    private const string in_house_ads_interstitial_clicked = "InterstitialClicked";
    private const string in_house_ads_interstitial_displayed = "InterstitialDisplayed";
    private const string in_house_ads_ad_id = "AdID";
    private const string in_house_ads_game_name = "TargetGameName";
    private const string in_house_ads_load_ad_data = "LoadAdData";
    private const string failed = "Failed";
    private const string succeeded = "Succeeded";
    private const string attempted = "Attempted";

    private const string in_house_ads_load_graphic = "LoadGraphic";
    private const string in_house_ads_graphic_name = "GraphicName";

    /// <summary>
    /// Rater names. raterYesClicked or raterDisplayed is chosen as the action by the clicked flag.
    /// levelsLoaded and timePlayed are labels whose hit value carries the count.
    /// </summary>
    private const string raterDisplayed = "RaterDisplayed";
    private const string raterYesClicked = "RaterYesClicked";
    private const string raterTag = "Rater";
    private const string sceneName = "SceneName";
    private const string levelsLoaded = "LevelsLoaded";
    private const string timePlayed = "TimePlayed";
    private const string displayCount = "DisplayCount";

    /// <summary>
    /// All members are static, so an instance holds no state and reports go through the static
    /// methods.
    /// </summary>
    public AnalyticsController()
    { }

    /// <summary>
    /// Static fields rather than constants, used as the category and action of the time milestone
    /// hits.
    /// </summary>
    private static string timeMilestone_tag = "TimeMilestone";
    private static string timeMilestoneReportingEnabled = "TimeMilestoneReportingEnabled";


    /**
     * Report Score
     * */
    public static void reportScore(string level, int score_int, string characterName, bool isRecord)
    {
        // Both the master switch and the score switch must be on. Unlike stars or scenes, scores
        // have no stored PrefsKeysAnalytics switch.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SCORE)
            return;

        // Scores over maxScoreValue are dropped before either branch runs, so records above the
        // bound are not sent either.
        if (score_int > maxScoreValue)
            return;

        // A record goes under the highScore category, with the level as action and
        // record_tag_action as label. A normal score uses the score category with the character
        // name as label. In both cases the score is the hit value, e.g. level "L1", score 1500 and
        // isRecord true give category highScore, action "L1", value 1500.
        if (isRecord)
        {
                SendEventHitToGoogleAnalytics(highscore_tag, level, record_tag_action, score_int);
        }
        else
        {
            SendEventHitToGoogleAnalytics(score_tag, level, characterName, score_int);

        }
    }

    /**
     * Report Score for Unty
     * */
    public static void reportScoreAdvanced(string level, int score_int, string characterName, bool isRecord, int lastRecord, int TCFinishedThisLevel)
    {
        // No switch is checked here, so the Unity report goes out on every call. It carries the
        // previous record, the finished challenges for this level, total time played and a version
        // number.
        UnityAnalyticsController.Instance.reportScore(level, score_int, characterName, isRecord, lastRecord, TCFinishedThisLevel,
                                                      PrefsKeysMain.getTotalTimePlayed(), PrefsKeysMain.getCurrentVersion(100));    
    }
    /**
     * Report Stars
     *  achieved 1, 2 or 3 stars for a level first time
     * */
    public static void reportStarsAchieved(string level, int starsCount, int timeChallengesFinished)
    {
        // Both global switches gate the Google Analytics block and the Unity block alike.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_STARS)
            return;
        // Counts outside 0 to 3 are dropped before either report. A count of 0 passes this check,
        // but the Google Analytics branch only sends for 1, 2 or 3, so a 0 reaches only the Unity
        // report.
        if (starsCount > 3 || starsCount < 0)
        {
            return;
        }

        // The getter is called with false for the Google Analytics block and with true for the
        // Unity block. Each block checks its own setting, so either, both or neither may run.
        if (PrefsKeysAnalytics.GetStarsReportingEnabled(false))
        {
            StaticHelpers.Log("AnalyticsController.reportStars: " + starsCount + " lvl : " + level);
            // The star count picks the category, the level is the action, stars_tag is the label,
            // and the number of finished time challenges is the value. For example, 2 stars on
            // "L3" after 5 challenges give category starsAchieved2, action "L3", value 5.
            if (starsCount == 1)
            {
                SendEventHitToGoogleAnalytics(starsAchieved1, level, stars_tag, timeChallengesFinished);
            }
            else if (starsCount == 2)
            {
                SendEventHitToGoogleAnalytics(starsAchieved2, level, stars_tag, timeChallengesFinished);
            }
            else if (starsCount == 3)
            {
                SendEventHitToGoogleAnalytics(starsAchieved3, level, stars_tag, timeChallengesFinished);
            }
        }
            
        if (PrefsKeysAnalytics.GetStarsReportingEnabled(true))
        {
            StaticHelpers.Log("AnalyticsController.reportStarsUnity: " + starsCount + " lvl : " + level);
            // This fallback name is kept when the character list is null or the stored index is
            // not below its count.
            string characterName = "unknown";
     
            // The stored selection index defaults to 0. It is used only when the list has more
            // entries than the index.
            int characterIndex = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0);
            if (MainCharacters.Instance.characters != null && MainCharacters.Instance.characters.Count > characterIndex)
                characterName = MainCharacters.Instance.characters[characterIndex].displayName;

            UnityAnalyticsController.Instance.reportStarsAchieved(level, starsCount, timeChallengesFinished, characterName, 
                                                                  PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
        }
    }

    /**
     * Report Star attemps
     *  Attempt nr ... success?
     * */
    public static void reportStarsAttempt(string level, int starsCount, int attemptNr, bool isSuccess)
    {
        // Same global gates as reportStarsAchieved, but the stored switch checked below is the V2
        // one.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_STARS)
            return;
        // This log runs before the V2 switch and attempt checks, so it also appears for calls that
        // send nothing. The second log marks the calls that really send.
        UnityEngine.Debug.Log("<color='orange'>" + "reportStarsAttempt :" + starsCount + " attempt: " + attemptNr + " isSuccess: " + isSuccess + "</color>");
        if (!PrefsKeysAnalytics.GetStarsReportingEnabledV2(false))
            return;
        // Negative attempt numbers are dropped. Zero is allowed and padded to "0000".
        if (attemptNr < 0)
            return;
        UnityEngine.Debug.Log("<color='orange'>" + "reportStars ACTUAL SEND :" + starsCount + " attempt: " + attemptNr + " isSuccess: " + isSuccess + "</color>");

        // Pads the attempt number to four digits so labels sort in order as text. For example, 7
        // becomes "0007", 42 becomes "0042", 512 becomes "0512", and 1000 or more keeps its own
        // digits.
        string prepend = attemptNr.ToString();
        if (attemptNr < 10)
            prepend = "000" + prepend;
        else if (attemptNr < 100)
            prepend = "00" + prepend;
        else if (attemptNr < 1000)
            prepend = "0" + prepend;

        // Each call sends two hits under "StarsAttempts" plus the star count: one labelled with
        // the outcome and one labelled _attempt. Both use the value -1, the same default
        // SendEventHitToGoogleAnalytics has. For example, 3 stars, attempt 7 and success give
        // labels "0007_success" and "0007_attempt" in category "StarsAttempts3".
        SendEventHitToGoogleAnalytics("StarsAttempts" + starsCount.ToString(), level, prepend + (isSuccess ? "_success" : "_failure"), -1);
        SendEventHitToGoogleAnalytics("StarsAttempts" + starsCount.ToString(), level, prepend + "_attempt", -1);
    }


    /**
     * Report Scenes
     * */
    public static void reportSceneLaunched(string sceneName)
    {
        // Scenes need the master switch, the scene switch and the stored scene preference below.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SCENES)
            return;

        // Only the first launch of each scene is sent. Later launches only raise the counter, so
        // scenes have no Total hit.
        if (PrefsKeysAnalytics.GetSceneReportingEnabled(false))
        {
            StaticHelpers.Log("AnalyticsController.reportScene: " + sceneName);
            // The key includes the scene name, so each scene keeps its own counter. The first
            // launch of a scene returns 1.
            int launchedCnt = PrefsKeysAnalytics.addEventsReported(behaviour_tag + sceneLaunched + sceneName, 1);
            if (launchedCnt == 1)
            {
                StaticHelpers.Log("AnalyticsController.reportSceneFirst: " + sceneName);
                SendEventHitToGoogleAnalytics(behaviour_tag, sceneLaunched, sceneName + launchedFirst, 1);
            }
        }
    }

    /**
     * Report Gameflow
     * */
    public static void reportLevelLaunched(string levelName, int value = 1)
    {
        // The Unity block runs before the master and gameflow switches in AnalyticsSettings are
        // checked and does not depend on them. Only the preference read with true gates it.
        Debug.Log("Report Level Launched");
        if (PrefsKeysAnalytics.GetGameflowReportingEnabled(true))
        {
            Debug.Log("Report Level Launched TRUE");
            bool firstGamesLaunch = false;
            // This counter key starts with "unitygameflow" instead of gameflow, so it counts apart
            // from the Google Analytics counter below. A launch counts as first when the returned
            // count equals value. With value 1 that is the first call; with value 3 it is a first
            // call that lands on 3.
            int launchedCnt = PrefsKeysAnalytics.addEventsReported("unitygameflow" + levelName + lvlLaunchedTotal, value);
            if (launchedCnt == value)
            {
                firstGamesLaunch = true;
            }
            // The flags mark this as a launch: launched is true, and started and finished are
            // false. They are followed by the first-launch flag, the amount, time played and
            // version numbers.
            UnityAnalyticsController.Instance.reportLevelGameflow(levelName, true, false, false, firstGamesLaunch, value,
                                                                  PrefsKeysMain.getTotalTimePlayed(), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
        }

//      NO GAME FLOW REPORTING WITH ANALYTICS OFF

        if (!PrefsKeysAnalytics.GetGameflowReportingEnabled(false))
            return;

        // These switches gate only the Google Analytics part. The Unity report above has already
        // been sent.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_GAMEFLOW)
            return;
        StaticHelpers.Log("AnalyticsController.reportLevelLaunched: " + levelName + " val: " + value);
        // Same first-time test on the gameflow counter. Only the first-launch hit is sent, and it
        // carries value 1 whatever amount was added.
        int launchedCnt2 = PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlLaunchedTotal, value);
        if (launchedCnt2 == value)
        {
            StaticHelpers.Log("AnalyticsController.reportLevelLaunchedFirst: " + levelName);
            SendEventHitToGoogleAnalytics(gameflow, levelName, lvlLaunchedFirst, 1);
        }
    }

    /**
     *  Report TC 
     *   - level, finished or started
     * */
    public static void reportTimeChallenge(string levelName, bool isFinished, int value = 1)
    {
        // Same two-part shape as reportLevelLaunched. The Unity block comes first, gated only by
        // the preference read with true. The Google Analytics block then sits behind the
        // preference read with false and the two AnalyticsSettings switches.
        if (PrefsKeysAnalytics.GetGameflowReportingEnabled(true))
        {
            bool firstTC = false;
            // Started and finished challenges use separate counters per level, chosen by
            // isFinished, so the first start and the first finish are each detected once.
            int launchedCnt = PrefsKeysAnalytics.addEventsReported("unitygameflow" + levelName + (isFinished ? lvlTCFinishedTotal : lvlTCStartedTotal), value);
            if (launchedCnt == value)
            {
                firstTC = true;
            }

            // launched is false, and exactly one of started and finished is true, chosen by
            // isFinished.
            UnityAnalyticsController.Instance.reportLevelGameflow(levelName, false,
                                                                  !isFinished, isFinished, firstTC, value,
                                                                  PrefsKeysMain.getTotalTimePlayed(), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
        }

//      NO GAME FLOW REPORTING WITH ANALYTICS OFF

        if (!PrefsKeysAnalytics.GetGameflowReportingEnabled(false))
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_GAMEFLOW)
            return;
        StaticHelpers.Log("AnalyticsController.reportTC: " + levelName + " finished: " + isFinished);
        // Only the first start or the first finish per level is sent. Later calls only raise the
        // matching counter.
        if (isFinished)
        {
            int launchedCnt = PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlTCFinishedTotal, value);
            if (launchedCnt == value)
            {
                StaticHelpers.Log("AnalyticsController.reportTCFirst: " + levelName + " finished: " + true);
                SendEventHitToGoogleAnalytics(gameflow, levelName, lvlTCFinishedFirst, 1);
            }
        }
        else
        {
            int launchedCnt = PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlTCStartedTotal, value);
            if (launchedCnt == value)
            {
                StaticHelpers.Log("AnalyticsController.reportTCFirst: " + levelName + " finished: " + false);
                SendEventHitToGoogleAnalytics(gameflow, levelName, lvlTCStartedFirst, 1);
            }
        }


    }

    /**
     * Report Social Interactions
     * */
    public static void reportTwitterShareClicked(string sceneName)
    {
        // All three gates are checked before the counter changes. While reporting is off, clicks
        // are not counted, so the first click after it is turned on is the one reported as first.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        // The counter key is social_tag plus the Total name. A returned 1 sends an extra First hit
        // before the Total hit, which goes out on every call. Both hits carry the scene name as
        // label.
        int twitterClickReported = PrefsKeysAnalytics.addEventsReported(social_tag + twitterShareClickedTotal, 1);
        if (twitterClickReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, twitterShareClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, twitterShareClickedTotal, sceneName, 1);
    }

    public static void reportTwitterClicked(string sceneName)
    {        
        // The gates are checked in a different order, but all three must pass, just as in the
        // other social reports.
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        StaticHelpers.Log("AnalyticsController.twitterClicked: " + sceneName);
        // Same First/Total pattern on its own counter, with extra debug logs for the click and the
        // first click.
        int twitterClickReported = PrefsKeysAnalytics.addEventsReported(social_tag + twitterClickedCnt, 1);
        if (twitterClickReported == 1)
        {
            StaticHelpers.Log("AnalyticsController.twitterClickedFirst: " + sceneName);
            SendEventHitToGoogleAnalytics(social_tag, twitterClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, twitterClickedCnt, sceneName, 1);
    }

    /// <summary>
    /// Plain clicks use their own counter, apart from share clicks, so the first click and the
    /// first share are detected separately.
    /// </summary>
    public static void reportFacebookClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int facebookClickReported = PrefsKeysAnalytics.addEventsReported(social_tag + facebookClickedCnt, 1);
        if (facebookClickReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookClickedCnt, sceneName, 1);
    }

    /// <summary>
    /// This method and reportBuyFullClicked do not check REPORT_SOCIAL. Only the master switch and
    /// the stored social preference gate them.
    /// </summary>
    public static void reportMoregamesClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int moregamesClickReported = PrefsKeysAnalytics.addEventsReported(social_tag + moregamesClickedCnt, 1);
        if (moregamesClickReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, moregamesClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, moregamesClickedCnt, sceneName, 1);
    }

    /// <summary>
    /// Same two-gate pattern as reportMoregamesClicked, with its own counter and First/Total pair.
    /// </summary>
    public static void reportBuyFullClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int buyfullClickReported = PrefsKeysAnalytics.addEventsReported(social_tag + buyFullClickedCnt, 1);
        if (buyfullClickReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, buyFullClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, buyFullClickedCnt, sceneName, 1);
    }

    /// <summary>
    /// Share clicked, share success and share rewarded each keep their own counter. The first
    /// click, the first successful share and the first reward are therefore each reported as first
    /// on their own.
    /// </summary>
    public static void reportFacebookShareClicked(string sceneName)
    {
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        int fbClickedReported = PrefsKeysAnalytics.addEventsReported(social_tag + facebookShareClickedTotal, 1);
        if (fbClickedReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookShareClickedTotal, sceneName, 1);
    }

    /// <summary>
    /// Counts successful shares apart from share clicks, with the same three gates.
    /// </summary>
    public static void reportFacebookShareSuccess(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int fbClickedReported = PrefsKeysAnalytics.addEventsReported(social_tag + facebookShareSuccessTotal, 1);
        if (fbClickedReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareSuccessFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookShareSuccessTotal, sceneName, 1);
    }

    /// <summary>
    /// Counts rewarded shares apart from clicks and successes.
    /// </summary>
    public static void reportFacebookShareRewarded(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int fbClickedReported = PrefsKeysAnalytics.addEventsReported(social_tag + facebookShareRewardedTotal, 1);
        if (fbClickedReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareRewardedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookShareRewardedTotal, sceneName, 1);
    }

    /// <summary>
    /// Same First/Total pattern for the button, on a counter separate from the replay counter used
    /// by reportEveryplayReplayClicked.
    /// </summary>
    public static void reportEveryplayButtonClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int epClickReported = PrefsKeysAnalytics.addEventsReported(social_tag + everyplayButtonClickedTotal, 1);
        if (epClickReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, everyplayButtonClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, everyplayButtonClickedTotal, sceneName, 1);
    }

    /// <summary>
    /// Gated by the leaderboards preference rather than the social one. LeaderboardsAndMore is both
    /// the category and the counter prefix.
    /// </summary>
    public static void reportLeaderboardsButtonClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(false))
            return;
        int leaderboardsClickReported = PrefsKeysAnalytics.addEventsReported(LeaderboardsAndMore + leaderboardsClickedCnt, 1);
        if (leaderboardsClickReported == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsClickedCnt, sceneName, 1);
    }

    /// <summary>
    /// Authenticated clicks use their own Authed counter key, so they count apart from plain
    /// leaderboard clicks.
    /// </summary>
    public static void reportLeaderboardsButtonAuthed(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(false))
            return;
        int leaderboardsAuthedReported = PrefsKeysAnalytics.addEventsReported(LeaderboardsAndMore + leaderboardsAuthedCnt, 1);
        if (leaderboardsAuthedReported == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsAuthedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsAuthedCnt, sceneName, 1);
    }

    /// <summary>
    /// Replay clicks keep their own counter and First/Total pair, apart from the button clicks.
    /// </summary>
    public static void reportEveryplayReplayClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int epReplayReported = PrefsKeysAnalytics.addEventsReported(social_tag + everyplayReplayClickedTotal, 1);
        if (epReplayReported == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, everyplayReplayClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, everyplayReplayClickedTotal, sceneName, 1);
    }
    /**
     * Report In-Game Interactions
     * */
    public static void reportInteractionCompleted(string interactionID, string level)
    {
        // Gated by the stored social preference as well as the interactions switch. The counter is
        // per level and interaction ID, and only the first completion of each pair is sent,
        // labelled with the interaction ID plus launchedFirst.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_INTERACTIONS)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        int interactCntReported = PrefsKeysAnalytics.addEventsReported(interaction_tag + level + interactionID, 1);
        if (interactCntReported == 1)
        {
            SendEventHitToGoogleAnalytics(interaction_tag, level, interactionID + launchedFirst, 1);
        }
    }

    /**
     * Report facebook post link try
     * */
    public static void reportFacebookTry(string facebook_userid)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_SOCIAL)
            return;
        // Sent as a social hit rather than an event hit, directly through GoogleAnalytics.Client,
        // with the user ID as both action and target. No counter is kept, so every try is sent.
        GoogleAnalytics.Client.SendSocialHit(facebook_link_post_tag, facebook_userid, facebook_userid);
    }

    /**
     * Report Buy 
     * */
    public static void reportBuy(string category, string item_name)
    {
        // The Unity report is sent before the Google Analytics switches are checked, so it always
        // goes out. Its first-buy-after-inapp answer is the one the Google Analytics block below uses.
        UnityAnalyticsController.Instance.reportBuy(category, item_name, 
                                                    !PrefsKeysMain.getPurchaseMadeSinceLastInapp(true), PrefsKeysMain.getLastInappValue(), 
                                                    PrefsKeysMain.getInapsBought(), PrefsKeysMain.getInapsValue(),
                                                    PrefsKeysMain.getTotalTimePlayed(), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
        

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_BUY)
            return;
        // Every buy is sent once under buy_tag before the after-inapp check.
        SendEventHitToGoogleAnalytics(buy_tag, category, item_name, 1);
        // first time after an inapp
        if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp(true))
        {
            // When getInapsBought returns 1, the hits use buy_after_first_inapp_tag and send no
            // spend figures. For any other count the default tag is kept, and the rounded total
            // and last in-app values are also sent, e.g. a total of 4.99 goes out as 5.
            string tagName = buy_after_inapp_tag;
            float timePlayed = PrefsKeysMain.getTotalTimePlayed();
            if (PrefsKeysMain.getInapsBought() == 1)
            {
                tagName = buy_after_first_inapp_tag;
            }
            else
            {
                SendEventHitToGoogleAnalytics(tagName, category, item_name + total_inaps_values, Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));
                SendEventHitToGoogleAnalytics(tagName, category, item_name + last_inap_value, Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
            }

            // These three hits go out with either tag: the buy itself, gems collected, and time
            // played rounded to a whole number. Each is keyed by the item name plus a suffix.
            SendEventHitToGoogleAnalytics(tagName, category, item_name, 1);
            SendEventHitToGoogleAnalytics(tagName, category, item_name + first_inapp_gems_collected, PrefsKeysMain.getTotalGemsCollected());
            SendEventHitToGoogleAnalytics(tagName, category, item_name + first_inapp_time_played, Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));
        }
    }

    public static void reportFirstInapp(string inapp_name)
    {
        // Gated by the stored social preference, not by the first-inapps preference.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_INAPPS)
            return;
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        // Snapshot of progress at the time of the purchase. The gem, level and challenge hits use
        // the item name as action. The scene hit uses first_inapp_scene as action and the loaded
        // scene's name as label.
        SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_gems_collected, PrefsKeysMain.getTotalGemsCollected(0));
        SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_gems_owned, PrefsKeysMain.getGems());
        SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_levels_launched, PrefsKeysMain.getLevelsLoaded());
        SendEventHitToGoogleAnalytics(first_inapp, first_inapp_scene, Application.loadedLevelName, 1);
        SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_tc_finished, PrefsKeys.getTimeChallengesFinished(0));


        // Time played is floored, so anything under one whole unit gives 0 and is not sent. For
        // example, 12.9 is sent as 12.
        int timePlayedTake = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());
        if (timePlayedTake > 0)
            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_time_played, timePlayedTake);
    }

    public static void reportInapp(string item_name, int inapp_price, string sceneName, float price)
    {
        // No switch is checked before the Unity report. The Google Analytics hit below is held
        // back only by the master switch inside SendEventHitToGoogleAnalytics. The integer price
        // is the hit value, while the float price goes to Unity.
        UnityAnalyticsController.Instance.reportInapp(Application.loadedLevelName,
                                                      price, PrefsKeysMain.getInapsBought(), PrefsKeysMain.getInapsValue(),
                                                      PrefsKeysMain.getTotalTimePlayed(), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
        SendEventHitToGoogleAnalytics(in_app_tag, sceneName, item_name, inapp_price);
    }

    public static void enableSocialReporting(bool enabled)
    {
        // Reads the old stored value, stores the new one, and sends the enabled hit only when the
        // old value was false. The hit depends on the old value alone, so storing false over false
        // still sends it, and storing anything over true sends nothing.
        StaticHelpers.Log("AnalyticsController.enableSocial: " + enabled);
        bool enabledOld = PrefsKeysAnalytics.GetSocialReportingEnabled(false);
        PrefsKeysAnalytics.SetSocialReportingEnabled(enabled);
        // The new value is stored even when reporting is off. Only the hit is skipped.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(social_tag, socialReportingEnabled, socialReportingEnabled, 1);
        }
    }
    public static void enableGameflowReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableGameflow: " + enabled);
        // Same read, store and send shape as enableSocialReporting, for the gameflow preference
        // read with false.
        bool enabledOld = PrefsKeysAnalytics.GetGameflowReportingEnabled(false);
        PrefsKeysAnalytics.SetGameflowReportingEnabled(enabled);
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(behaviour_tag, gameflow, gameflowReportingEnabled, 1);
        }
    }
    public static void enableSceneReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableScene: " + enabled);
        // Same shape for the scene preference, which reportSceneLaunched reads with false.
        bool enabledOld = PrefsKeysAnalytics.GetSceneReportingEnabled(false);
        PrefsKeysAnalytics.SetSceneReportingEnabled(enabled);
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(behaviour_tag, sceneLaunched, sceneReportingEnabled, 1);
        }
    }
    public static void enableStarsReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableStars: " + enabled);
        // Same shape for the stars preference read with false, which gates the Google Analytics
        // half of reportStarsAchieved.
        bool enabledOld = PrefsKeysAnalytics.GetStarsReportingEnabled(false);
        PrefsKeysAnalytics.SetStarsReportingEnabled(enabled);
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(starsReportingEnabled, starsReportingEnabled, starsReportingEnabled, 1);
        }
    }
    public static void enableStarsReportingV2(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableStarsV2: " + enabled);
        // Same shape for the V2 stars preference, which reportStarsAttempt checks.
        bool enabledOld = PrefsKeysAnalytics.GetStarsReportingEnabledV2(false);
        PrefsKeysAnalytics.SetStarsReportingEnabledV2(enabled);
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(starsReportingEnabledV2, starsReportingEnabledV2, starsReportingEnabledV2, 1);
        }
    }
    public static void enableLeaderboardsReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableLeaderboards: " + enabled);
        bool enabledOld = PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(false);
        PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(enabled);
        // There is no master switch check here, but SendEventHitToGoogleAnalytics still drops the
        // hit when REPORTING_ENABLED is off.
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(leaderboardsReportingEnabled, leaderboardsReportingEnabled, leaderboardsReportingEnabled, 1);
        }
    }
    public static void enableFirstInapsReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableFirstInapp: " + enabled);
        bool enabledOld = PrefsKeysAnalytics.GetFirstInapsReportingEnabled(false);
        PrefsKeysAnalytics.SetFirstInapsReportingEnabled(enabled);
        // Same as enableLeaderboardsReporting. The hit is dropped inside
        // SendEventHitToGoogleAnalytics when the master switch is off.
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(firstInapsReportingEnabled, firstInapsReportingEnabled, firstInapsReportingEnabled, 1);
        }
    }
    public static void enableBehaviourReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableBehaviour: " + enabled);
        bool enabledOld = PrefsKeysAnalytics.GetBehaviourReportingEnabled(false);
        PrefsKeysAnalytics.SetBehaviourReportingEnabled(enabled);
        // Same shape again, with the master switch enforced only inside the send method.
        if (!enabledOld)
        {
            SendEventHitToGoogleAnalytics(behaviourReportingEnabled, behaviourReportingEnabled, behaviourReportingEnabled, 1);
        }
    }
    public static void enableReporting(bool gameflow, bool behaviour, bool scenes, bool stars, bool leaderboards, bool firstinaps)
    {
        // Reads each setting with true, the same argument the Unity blocks elsewhere use. This
        // method only turns settings on: a false argument or a setting that is already on leaves
        // the stored value as it is.
        bool enabledOldBehaviour = PrefsKeysAnalytics.GetBehaviourReportingEnabled(true);
        bool enabledOldGameflow = PrefsKeysAnalytics.GetGameflowReportingEnabled(true);
        bool enabledOldScenes = PrefsKeysAnalytics.GetSceneReportingEnabled(true);
        bool enabledOldStars = PrefsKeysAnalytics.GetStarsReportingEnabled(true);
        bool enabledOldLeaderboards = PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(true);
        bool enabledOldFirstInaps = PrefsKeysAnalytics.GetFirstInapsReportingEnabled(true);

        // Each setting flips from off to on through the two-argument setter, with both arguments
        // true.
        if (gameflow && !enabledOldGameflow)
        {
            PrefsKeysAnalytics.SetGameflowReportingEnabled(true, true);
        }
        if (behaviour && !enabledOldBehaviour)
        {
            PrefsKeysAnalytics.SetBehaviourReportingEnabled(true, true);
        }
        if (scenes && !enabledOldScenes)
        {
            PrefsKeysAnalytics.SetSceneReportingEnabled(true, true);
        }
        if (stars && !enabledOldStars)
        {
            PrefsKeysAnalytics.SetStarsReportingEnabled(true, true);
        }
        if (leaderboards && !enabledOldLeaderboards)
        {
            PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(true, true);
        }

        if (firstinaps && !enabledOldFirstInaps)
        {
            PrefsKeysAnalytics.SetFirstInapsReportingEnabled(true, true);
        }
        // Each flag passed to Unity is true only for a setting this call turned on. Calling twice
        // with the same arguments reports the changes only the first time.
        UnityAnalyticsController.Instance.sendReportingEnabled(gameflow && !enabledOldGameflow, behaviour && !enabledOldBehaviour,
                                                               scenes && !enabledOldScenes, stars && !enabledOldStars,
                                                               leaderboards && !enabledOldLeaderboards, firstinaps && !enabledOldFirstInaps,
                                                               PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
    }
	/**
	 * Report Bundle Download Start
	 * */
	public static void reportBundleDownloadStarted()
	{
		// Bundle reports need the master switch and REPORT_BUNDLE, with no stored preference.
		if (!AnalyticsSettings.REPORTING_ENABLED)
			return;
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;
		// The current version as text serves as the label and as the suffix of the per-version
		// counter and actions.
		string currentVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();
		// Two counters are used, one over all versions and one per version. The first start ever
		// and the first start in each version both get a First hit, and the Total hits go out on
		// every call.
		int startedCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_started_total, 1);
		if (startedCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_first, currentVersion, 1);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_total, currentVersion, 1);
		startedCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_started_total + currentVersion, 1);
		if (startedCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_first + currentVersion, currentVersion, 1);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_total + currentVersion, currentVersion, 1);
	}

	/**
	 * Report Bundle Download Completed
	 *       -> timeInSeconds to download (reported in miliseconds)
	 * */
	public static void reportBundleDownloadCompleted(float timeInSeconds, string sourceName)
	{
		if (!AnalyticsSettings.REPORTING_ENABLED)
			return;
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;
		Debug.Log("Report Download Completed : " + sourceName + " in time : " + timeInSeconds);
		// Seconds are converted to whole milliseconds and floored for the hit value. For example,
		// 2.5 s gives 2500 and 0.0004 s gives 0.
		int miliSeconds = Mathf.FloorToInt(timeInSeconds * 1000);
		string currentVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();
		int actionCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_completed_total, 1);
		if (actionCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_first, currentVersion, miliSeconds);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_total, currentVersion, miliSeconds);
		actionCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_completed_total + currentVersion, 1);
		if (actionCnt == 1)
		{
			// The per-version hits use the source name as label instead of the version, since the
			// version is already part of the action.
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_first + currentVersion, sourceName, miliSeconds);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_total + currentVersion, sourceName, miliSeconds);
	}

	/**
	 * Report Bundle Download App Quit
	 * */
	public static void reportBundleDownloadAppQuit(float timeInSeconds, int progress, string url = "-")
	{
		if (!AnalyticsSettings.REPORTING_ENABLED)
			return;
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;
		// Same millisecond flooring as reportBundleDownloadCompleted.
		int miliSeconds = Mathf.FloorToInt(timeInSeconds * 1000);
		string currentVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();
		Debug.Log("Report Download Aborted : " + url + " in time : " + timeInSeconds + "progress: " + progress);
		// The first quit overall sends First hits for time and progress. Every call sends the
		// matching Total pair.
		int actionCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_app_quit_total, 1);
		if (actionCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first, currentVersion, miliSeconds);
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundle_app_quit_total_progress, currentVersion, progress);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total, currentVersion, miliSeconds);
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundle_app_quit_total_progress, currentVersion, progress);
		actionCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_app_quit_total + currentVersion, 1);
		if (actionCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + currentVersion, currentVersion, miliSeconds);
			// The per-version hits add a third event labelled with the URL and valued 1, next to
			// the time and progress events. The URL defaults to "-".
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + currentVersion, url, 1);
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundle_app_quit_total_progress + currentVersion, currentVersion, progress);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + currentVersion, currentVersion, miliSeconds);
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + currentVersion, url, 1);
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundle_app_quit_total_progress + currentVersion, currentVersion, progress);
	}

	/**
	 * Report Bundle Download App Resume
	 * */
	public static void reportBundleDownloadAppResume(float timeInSeconds, int progress)
	{
		if (!AnalyticsSettings.REPORTING_ENABLED)
			return;
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;
		int miliSeconds = Mathf.FloorToInt(timeInSeconds * 1000);
		string currentVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();
		// Mirrors reportBundleDownloadAppQuit without the URL hit. The progress actions reuse the
		// quit suffix, giving e.g. reopenedAppTotal_progress.
		int actionCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_app_resume_total, 1);
		if (actionCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first, currentVersion, miliSeconds);
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + bundle_app_quit_total_progress, currentVersion, progress);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total, currentVersion, miliSeconds);
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundle_app_quit_total_progress, currentVersion, progress);
		actionCnt = PrefsKeysAnalytics.addEventsReported(bundle_tag + bundle_app_resume_total + currentVersion, 1);
		if (actionCnt == 1)
		{
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + currentVersion, currentVersion, miliSeconds);
			SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + bundle_app_quit_total_progress + currentVersion, currentVersion, progress);
		}
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + currentVersion, currentVersion, miliSeconds);
		SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundle_app_quit_total_progress + currentVersion, currentVersion, progress);
	}


    /**
     * Report brain cloud authenticate try/success/failure
     * 
     *  category: BrainCloud
     * */
    public static void reportBrainCloudAuthenticateTry()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_BRAINCLOUD )
            return;
        // The counter key joins the category, the action root and total. The First hit goes out
        // once and the Total hit on every call, both labelled with the current version.
        int actionCnt = PrefsKeysAnalytics.addEventsReported(brainCloudTag + brainCloud_try_authenticate + total, 1);
        if (actionCnt == 1)
        {
            SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_try_authenticate + first, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        }
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_try_authenticate + total, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
    }

    public static void reportBrainCloudAuthenticateSuccess()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_BRAINCLOUD )
            return;
        // Same First/Total pattern on the authentication-success counter.
        int actionCnt = PrefsKeysAnalytics.addEventsReported(brainCloudTag + brainCloud_success_authenticate + total, 1);
        if (actionCnt == 1)
        {
            SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_success_authenticate + first, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        }
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_success_authenticate + total, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
    }

    public static void reportBrainCloudAuthenticateError(int status)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_BRAINCLOUD )
            return;
        // Same First/Total pattern on the authentication-error counter.
        int actionCnt = PrefsKeysAnalytics.addEventsReported(brainCloudTag + brainCloud_error_authenticate + total, 1);
        if (actionCnt == 1)
        {
            SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_error_authenticate + first, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        }
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_error_authenticate + total, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        // Also sends one hit per status code, with the status appended to the action root, so each
        // code is counted apart. For example, status 403 gives action BCErrorAuthenticate403. This
        // hit has no First counterpart.
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_error_authenticate + status.ToString(), PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
    }

    /**
     * Report brain cloud read properties try/success/failure
     * 
     *  category: BrainCloud
     * */
    public static void reportBrainCloudReadPropertiesTry()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_BRAINCLOUD )
            return;
        // Same First/Total pattern as the authenticate reports, on the read-properties counters.
        int actionCnt = PrefsKeysAnalytics.addEventsReported(brainCloudTag + brainCloud_try_ReadProperties + total, 1);
        if (actionCnt == 1)
        {
            SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_try_ReadProperties + first, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        }
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_try_ReadProperties + total, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
    }

    public static void reportBrainCloudReadPropertiesSuccess()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_BRAINCLOUD )
            return;
        int actionCnt = PrefsKeysAnalytics.addEventsReported(brainCloudTag + brainCloud_success_ReadProperties + total, 1);
        if (actionCnt == 1)
        {
            SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_success_ReadProperties + first, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        }
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_success_ReadProperties + total, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
    }

    public static void reportBrainCloudReadPropertiesError()
    {
		if (!AnalyticsSettings.REPORTING_ENABLED)
			return;
        if (!AnalyticsSettings.REPORT_BRAINCLOUD )
            return;
        // Unlike reportBrainCloudAuthenticateError, no status is passed, so only the First/Total
        // pair is sent.
        int actionCnt = PrefsKeysAnalytics.addEventsReported(brainCloudTag + brainCloud_error_ReadProperties + total, 1);
        if (actionCnt == 1)
        {
            SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_error_ReadProperties + first, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
        }
        SendEventHitToGoogleAnalytics(brainCloudTag, brainCloud_error_ReadProperties + total, PrefsKeysMain.getCurrentVersion(1000).ToString(), 1);
    }

    /**
     * Report Ads Events
     * */
    public static void reportInHouseAdBanner(string adID, string gameName, bool clicked, bool isInterstitial, 
                                             string texName = "unknown", string eventName = "NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        // The action root depends on both flags. isInterstitial picks the interstitial names,
        // although the category stays in_house_ads_banner_tag, and clicked picks clicked over
        // displayed.
        StringBuilder typeString = new StringBuilder();
        if (isInterstitial)
            typeString.Append(clicked ? in_house_ads_interstitial_clicked : in_house_ads_interstitial_displayed);
        else
            typeString.Append(clicked ? in_house_ads_banner_clicked : in_house_ads_banner_displayed);
        // A null, empty or default "NONE" event name is replaced by the loaded scene's name.
        if (eventName == null || eventName == "NONE" || eventName == string.Empty)
            eventName = Application.loadedLevelName;
        // The counter key is category, type and total. When it first returns 1, five First hits
        // are sent, then five Total hits on every call. The five hits share one action and carry
        // as labels the event name, texture name, game name, ad ID and the literal total, so each
        // figure can be broken down by any of them.
        if (PrefsKeysAnalytics.addEventsReported(in_house_ads_banner_tag + typeString + total, 1) == 1)
        {
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + first, eventName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + first, texName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + first, gameName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + first, adID, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + first, total, 1);
        }
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + total, eventName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + total, texName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + total, gameName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + total, adID, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, typeString + total, total, 1);
    }

    public static void reportInHouseAdInterstitial(string adID, string gameName, bool clicked, 
                                                   string texNameInterstitial = "unknown", string eventName = "NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        // Like reportInHouseAdBanner with isInterstitial true, but with its own category and
        // counter key. Interstitial counts sent here stay apart from those sent through the banner
        // method.
        string typeString = clicked ? in_house_ads_interstitial_clicked : in_house_ads_interstitial_displayed;
        if (eventName == null || eventName == "NONE" || eventName == string.Empty)
            eventName = Application.loadedLevelName;
        if (PrefsKeysAnalytics.addEventsReported(in_house_ads_interstitial_tag + typeString + total, 1) == 1)
        {
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + first, eventName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + first, texNameInterstitial, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + first, gameName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + first, adID, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + first, total, 1);
        }
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + total, eventName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + total, texNameInterstitial, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + total, gameName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + total, adID, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, typeString + total, total, 1);
    }

    /**
     * Report Load Ad Data
     * 
     * */
    public static void reportInHouseAdLoadAdDataAttempt(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        // One hit per call with no counter. The action is LoadAdData plus the outcome suffix, and
        // the label is the ad ID.
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_ad_data + attempted, adID, 1);
    }

    public static void reportInHouseAdLoadAdDataSuccess(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_ad_data + succeeded, adID, 1);
    }

    public static void reportInHouseAdLoadAdDataFailure(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_ad_data + failed, adID, 1);
    }


    /**
     * Report Load Graphics
     * 
     * */
    public static void reportInHouseAdLoadGraphicsAttempt(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        // The label joins the graphic name and the ad ID. For example, "splash" and "12" give
        // "splash_id_12".
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_graphic + attempted, graphicName + "_id_" + adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsSuccess(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_graphic + succeeded, graphicName  + "_id_" + adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsFailure(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_ADS )
            return;
        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_graphic + failed, graphicName  + "_id_" + adID, 1);
    }


    public static void enableTimeMilestoneReporting(bool enabled)
    {
        StaticHelpers.Log("AnalyticsController.enableTimeMilestone: " + enabled);
        // Unlike the other enable methods, the hit is sent on every call whether the setting
        // changed or not. It is labelled with the version from getCurrentVersion called with no
        // argument.
        PrefsKeysAnalytics.SetTimeMilestoneReportingEnabled(enabled);
        int currentVersion = PrefsKeysMain.getCurrentVersion();
        string prefVersion = currentVersion.ToString();
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
            SendEventHitToGoogleAnalytics(timeMilestone_tag, timeMilestoneReportingEnabled, prefVersion, 1);
    }

    public static void reportTimeMilestone(int milestoneIndex)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_TIME_MILESTONE)
            return;
        StaticHelpers.Log("analytics.reportTimeMilestone");
        // The stored milestone preference must also be on. The log before this check shows every
        // call, and the log after it shows only the calls that send.
        if (!PrefsKeysAnalytics.GetTimeMilestioneReportingEnabled())
        {
            return;
        }
        StaticHelpers.Log("analytics.reportTimeMilestone PROCEED");
        // Four hits share the milestone's name as action, one per counter: finished and started
        // time challenges, app launches and app activations. Each hit carries its count as the
        // value.
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "MultiplayerGamesCompleted", PrefsKeys.getTimeChallengesFinished());
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "MultiplayerGamesStarted", PrefsKeys.getTimeChallengesStarted());
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "AppLaunches", PrefsKeysMain.getLaunchCnt());
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "AppActivations", PrefsKeysMain.getTotalAppActiveCnt());
    }

    public static void reportRater(bool clicked, int displayCount)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        if (!AnalyticsSettings.REPORT_RATER)
            return;
        // Four hits share the action chosen by clicked. They are labelled by the display count and
        // by the scene name, and two more carry the levels-loaded count and the floored time
        // played as values.
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, displayCount.ToString(), 1);
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, Application.loadedLevelName, 1);
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, levelsLoaded, PrefsKeysMain.getLevelsLoaded());
        SendEventHitToGoogleAnalytics(raterTag, clicked ? raterYesClicked : raterDisplayed, timePlayed, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
    }

    public static void SendEventHitToGoogleAnalytics(string category, string action, string label = "", int val = -1)
    {
        // Every Google Analytics event hit in this class passes through here, so the master switch
        // applies even where a caller skips it. The defaults are an empty label and the value -1.
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;
        GoogleAnalytics.Client.SendEventHit(category, action, label, val);
    }

    public static void SendUnityAnalyticsEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData)
    {
        // Discards the result that SendUnityAnalyticsCustomEvent returns.
        SendUnityAnalyticsCustomEvent(customEventName, eventData);
    }

    public static UnityEngine.Cloud.Analytics.AnalyticsResult SendUnityAnalyticsCustomEvent(string customEventName,
                                                                                            System.Collections.Generic.IDictionary<string, object> eventData)
    {
        // A direct pass-through that returns the AnalyticsResult, so callers can check how Unity
        // handled the event.
        return UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(customEventName, eventData);
    }
}
