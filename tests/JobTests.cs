/*
 * Drives the launched Game scene through the SceneTest helpers, one user-facing behaviour per
 * test, and judges it by which named objects are found, the device log, the rendered screen text
 * and the manager singletons. The base constructor relaunches the scene for every test, clears the
 * log and the ad counts, and seeds UnityEngine.Random with 1, so tests share no state. StartRun
 * and Crash are the usual prefix for run, revive and game-over checks. A click through Do first
 * asserts that its button is shown, so a click is also a visibility check.
 */
using System;
using System.IO;
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job of ../shared/DESIGN.md, played as a user would.
/// </summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// The four opening segments sit 200 apart from z 400 to 1000. The craft must hold the very
    /// mesh and material instances of the first character, and both its renderer and its first
    /// child stay hidden until play.
    /// </summary>
    [Fact]
    public void LaunchShowsTitleLaysTrackAndDressesHiddenCraft()
    {
        Assert.Equal(GameState.Prepare, State);
        Assert.True(Shown("GameNameTxt") && Shown("PlayBtn"));
        Assert.False(Shown("BestScoreTxt") || Shown("RestartBtn") || Shown("DailyRewardBtn") || Shown("HUD"));
        Assert.Equal(new[] { 400f, 600f, 800f, 1000f }, Laid().Select(p => p.transform.position.z));
        var character = CharacterManager.Instance.characters[0];
        Assert.Same(character.GetComponent<MeshFilter>().sharedMesh, Craft.GetComponent<MeshFilter>().mesh);
        Assert.Same(character.GetComponent<Renderer>().sharedMaterial, Craft.GetComponent<Renderer>().material);
        Assert.Equal(-3f, Craft.transform.GetChild(0).localPosition.x);
        Assert.False(Craft.GetComponent<MeshRenderer>().enabled || Craft.transform.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// The first Play only opens the guide and stores First = 1, so a run needs Play, GuideBtn and
    /// Play again, which is the sequence StartRun uses. The collider and background music start
    /// late: music is logged by 0.5 s, and the collider and renderer are on by 2.1 s.
    /// </summary>
    [Fact]
    public void FirstPlayShowsGuideThenPlayStartsTheRun()
    {
        Do("click PlayBtn");
        Assert.True(Shown("Guide"));
        Assert.Equal(1, PlayerPrefs.GetInt("First"));
        Assert.Equal(GameState.Prepare, State);
        Do("click GuideBtn", "click PlayBtn");
        Assert.Equal(GameState.Playing, State);
        Assert.True(Shown("HUD") && !Shown("GameOverPanel"));
        Assert.False(Craft.GetComponent<MeshCollider>().enabled || Logged("sound: play background"));
        Do("wait 0.5");
        Assert.True(Logged("sound: play background (loop)"));
        Do("wait 1.6");
        Assert.True(Craft.GetComponent<MeshCollider>().enabled && Craft.GetComponent<MeshRenderer>().enabled);
    }

    /// <summary>
    /// Holding left longer than the steering needs leaves x clamped at -95. Tilt maps eulerAngles.z
    /// above 180 to negative, so a left lean reads 19 to 20. It must return to within three
    /// decimals of zero 0.6 s after release.
    /// </summary>
    [Fact]
    public void HoldingLeftSteersToTheLimitAndReleaseLevels()
    {
        StartRun();
        Do("hold left 4");
        Assert.Equal(-95f, Craft.transform.position.x);
        Assert.InRange(Tilt, 19f, 20f);
        Do("wait 0.6");
        Assert.Equal(0f, Tilt, 3);
    }

    /// <summary>
    /// 300 to 310 metres after 15.1 s is about 20 per second. The shown distance must equal Score
    /// exactly, and the speed label must read 90 once 300 is passed.
    /// </summary>
    [Fact]
    public void DistanceCountsAndSpeedRisesAtThreeHundred()
    {
        StartRun();
        Do("wait 15.1");
        int score = ScoreManager.Instance.Score;
        Assert.InRange(score, 300, 310);
        Assert.Contains("DistanceTxt: 距离: " + score + " 米", ScreenText);
        Assert.Contains("SpeedTxt: 速度: 90 公里每小时", ScreenText);
    }

    /// <summary>
    /// The shared ground material is taken before the run so the same instance can be read later.
    /// At 30 s, red must lie strictly between the end colours 0.3 and 0.9, which means the blend is
    /// under way, and by 36 s it must reach 0.9.
    /// </summary>
    [Fact]
    public void AtFiveHundredTheNextEnvironmentComes()
    {
        Material ground = GameObject.Find("FirstPath0").GetComponent<Renderer>().sharedMaterial;
        StartRun();
        Do("wait 30");
        Assert.InRange(ground.color.r, 0.31f, 0.89f);
        Assert.Contains(Laid(), p => p.name == "GrowingThornsPath(Clone)");
        Do("wait 6");
        Assert.Equal(0.9f, ground.color.r);
    }

    /// <summary>
    /// After 3 s the first segment is hidden and one more is laid 200 beyond the old last one at
    /// 1000, leaving five active.
    /// </summary>
    [Fact]
    public void PassedSegmentIsHiddenAndTheNextLaid()
    {
        StartRun();
        var first = GameObject.Find("FirstPath0");
        Do("wait 3");
        Assert.False(first.activeInHierarchy);
        Assert.Equal(1200f, Laid().Last().transform.position.z);
        Assert.Equal(5, Laid().Count);
    }

    /// <summary>
    /// No run is started, so every prefab is copied at the craft and activated by hand. Child 2 of
    /// each copy is the obstacle that moves. The first check reads the cone scale at 0.5 s and
    /// compares it 2 s later, so it needs change rather than a given value. The ranges in the other
    /// checks allow for the seeded random start.
    /// </summary>
    [Fact]
    public void EachObstacleKindMoves()
    {
        var copies = PathPrefabs().Select(p => UnityEngine.Object.Instantiate(p, Craft.transform.position, Quaternion.identity)).ToArray();
        foreach (var copy in copies)
        {
            copy.SetActive(true);
        }
        Transform Obstacle(string kind) => copies.First(c => c.name.StartsWith(kind)).transform.GetChild(2);
        Do("wait 0.5");
        Vector3 cone = Obstacle("GrowingCones").localScale;
        Do("wait 2");
        Assert.NotEqual(cone.x, Obstacle("GrowingCones").localScale.x);
        Assert.InRange(Obstacle("GrowingThorns").localScale.x, 1f, 2f);
        Assert.NotEqual(0f, Obstacle("MovingWalls").position.x);
        Assert.NotEqual(-40f, Obstacle("RollingBoxs").localPosition.x);
        Assert.NotEqual(0f, Obstacle("RotatingPyramids").eulerAngles.y);
        Assert.NotEqual(0f, Obstacle("Spindles").GetChild(0).eulerAngles.z);
        Assert.InRange(Obstacle("StaticPines").localScale.x, 0.55f, 1.15f);
        Assert.InRange(Obstacle("StaticRocks").localScale.y, 1.5f, 3f);
    }

    /// <summary>
    /// A crash first offers a revive, so the state becomes Revive, not GameOver, while the
    /// screenshot file, explosion particles and gameOver sound are already there.
    /// </summary>
    [Fact]
    public void CrashSavesScreenshotExplodesAndOffersRevive()
    {
        StartRun();
        Crash();
        Assert.True(File.Exists(ShareManager.Instance.ScreenshotPath));
        Assert.True(Logged("particles: PlayerExplode(Clone)") && Logged("sound: gameOver"));
        Assert.Equal(PlayerState.Die, PlayerController.Instance.PlayerState);
        Assert.Equal(GameState.Revive, State);
    }

    /// <summary>
    /// A fill strictly inside 0.01 to 0.99 means the revive countdown is running when the button is
    /// clicked.
    /// </summary>
    [Fact]
    public void ReviveCountsDownAndTheAdContinuesTheRun()
    {
        StartRun();
        Crash();
        Assert.True(Shown("RevivePanel"));
        Assert.InRange(GameObject.Find("ReviveCover").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.01f, 0.99f);
        Do("click ReviveBtn");
        Assert.True(Logged("ad: rewardedVideo"));
        Assert.Equal(GameState.Playing, State);
        Assert.True(GameManager.Instance.IsRevived && !Shown("RevivePanel"));
    }

    /// <summary>
    /// The restart button and best score appear only after the 0.6 s wait. The static isRestart is
    /// set at game over, and background music must be the last sound command.
    /// </summary>
    [Fact]
    public void GameOverScreenShowsBestScoreRestartAndDailyReward()
    {
        StartRun();
        Crash();
        Do("click SkipBtn");
        Assert.Equal(GameState.GameOver, State);
        Assert.True(GameManager.isRestart);
        Assert.False(Shown("RestartBtn"));
        Do("wait 0.6");
        Assert.True(Shown("BestScoreTxt") && Shown("RestartBtn") && Shown("DailyRewardBtn"));
        Assert.False(Shown("GameNameTxt") || Shown("HUD"));
        Assert.Contains("BestScoreTxt: 最远距离: " + ScoreManager.Instance.BestScore + " 米", ScreenText);
        Assert.Equal("sound: stop background", DeviceLog.Lines.Last(l => l.StartsWith("sound: ")));
    }

    /// <summary>
    /// A new GameManager proves the scene reloaded. The run is Playing with no Play click.
    /// </summary>
    [Fact]
    public void RestartReloadsTheSceneAndPlaysAtOnce()
    {
        StartRun();
        Crash();
        Do("click SkipBtn", "wait 0.6");
        var old = GameManager.Instance;
        Do("click RestartBtn", "wait 0.6");
        Assert.NotSame(old, GameManager.Instance);
        Assert.Equal(GameState.Playing, State);
        Assert.True(Shown("HUD") && !Shown("GameOverPanel"));
    }

    /// <summary>
    /// The countdown text must read 23:59:5x followed by a newline, so fewer than ten seconds have
    /// passed since the reward. The coins shown after the plus sign must equal the 20 to 100
    /// actually paid.
    /// </summary>
    [Fact]
    public void DailyRewardPaysThenCountsDown()
    {
        StartRun();
        Crash();
        Do("click SkipBtn", "wait 0.6");
        Assert.Contains("DailyRewardTxt: 收集", ScreenText);
        Do("click DailyRewardBtn", "wait 0.6");
        int coins = CoinManager.Instance.Coins;
        Assert.InRange(coins, 20, 100);
        Assert.Contains("RewardTxt: +" + coins, ScreenText);
        Assert.Matches("DailyRewardTxt: 23:59:5\\d\n", ScreenText);
        Assert.Contains("DailyRewardBtn(off)", ScreenText);
    }

    /// <summary>
    /// Runs from the title screen with no run; the 50 coins arrive only after the rewarded ad is
    /// logged.
    /// </summary>
    [Fact]
    public void FreeCoinsPayAfterTheAd()
    {
        Do("click FreeCoinsBtn", "wait 0.6");
        Assert.True(Logged("ad: rewardedVideo"));
        Assert.Equal(50, CoinManager.Instance.Coins);
        Assert.Contains("RewardTxt: +50", ScreenText);
    }

    /// <summary>
    /// The count of game overs lives in a static dictionary that the constructor clears, so it
    /// starts at zero and survives each restart reload. The interstitial is absent 0.1 s after Skip
    /// and present by 0.3 s only on the third game over. Restart plays at once, so Crash works
    /// again without StartRun.
    /// </summary>
    [Fact]
    public void EveryThirdGameOverShowsAnInterstitialAcrossRestarts()
    {
        StartRun();
        for (int run = 1; run <= 3; run++)
        {
            Crash();
            Do("click SkipBtn", "wait 0.1");
            Assert.False(Logged("ad: video"));
            Do("wait 0.2");
            Assert.Equal(run == 3, Logged("ad: video"));
            Do("wait 0.3", "click RestartBtn", "wait 0.6");
        }
    }

    /// <summary>
    /// The log is cleared after the toggles so that any play or button sound during the next run
    /// shows as a fresh line.
    /// </summary>
    [Fact]
    public void SoundAndMusicTogglesSilenceTheGame()
    {
        Do("click SoundOnBtn", "click MusicOnBtn");
        Assert.True(Shown("SoundOffBtn") && Shown("MusicOffBtn"));
        Assert.False(Shown("SoundOnBtn") || Shown("MusicOnBtn"));
        Assert.True(Logged("sound: stop"));
        DeviceLog.Lines.Clear();
        StartRun();
        Do("wait 1");
        Assert.False(Logged("sound: play") || Logged("sound: button"));
    }

    [Fact]
    public void SettingAndBackPlayTheAnimatorStates()
    {
        Do("click SettingBtn");
        Assert.True(Logged("animator ServicesBtns: ServicesBtns_Hide") && Logged("animator SettingBtns: SettingBtns_Show"));
        Do("click BackBtn");
        Assert.True(Logged("animator SettingBtns: SettingBtns_Hide") && Logged("animator ServicesBtns: ServicesBtns_Show"));
    }

    /// <summary>
    /// Sharing must pass the saved screenshot path to the activity. The Facebook link carries the
    /// escaped app URL, and rating opens the plain app URL as the last url line.
    /// </summary>
    [Fact]
    public void ShareAndRateReachTheActivityAndUrls()
    {
        Do("click NativeShareBtn", "click FacebookShareBtn", "click RateAppBtn");
        string url = ShareManager.Instance.AppUrl;
        Assert.True(Logged("android: com.unity3d.player.UnityPlayer.currentActivity.shareImage(" + ShareManager.Instance.ScreenshotPath));
        Assert.True(Logged("url: https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(url)));
        Assert.Equal("url: " + url, DeviceLog.Lines.Last(l => l.StartsWith("url: ")));
    }

    /// <summary>
    /// The scene switch waits: right after the click the active scene is still Game.
    /// </summary>
    [Fact]
    public void CharacterButtonLoadsTheCharacterScene()
    {
        Do("click CharacterBtn");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Do("wait 0.6");
        Assert.Equal("Character", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeClosesTheApp()
    {
        Do("key escape");
        Assert.True(Logged("android: com.unity3d.player.UnityPlayer.currentActivity.gameExit()"));
        Assert.True(FrameDriver.Quit);
    }

    /// <summary>
    /// The burst is hidden after 1.1 s, and the next call makes that same object active again,
    /// which shows reuse. The Texture2D stub's LoadImage reads only the PNG header, so 1080 by 1920
    /// is the size written into the saved screenshot.
    /// </summary>
    [Fact]
    public void CoinExplodeIsPooledAndTheScreenshotLoads()
    {
        GameManager.Instance.CreateCoinExplode(new Vector3(1, 2, 3));
        Assert.True(Logged("particles: CoinExplode(Clone) at (1.0, 2.0, 3.0)"));
        var burst = GameObject.Find("CoinExplode(Clone)");
        Do("wait 1.1");
        Assert.False(burst.activeInHierarchy);
        GameManager.Instance.CreateCoinExplode(Vector3.zero);
        Assert.True(burst.activeInHierarchy);
        ShareManager.Instance.CreateScreenshot();
        Texture screenshot = GameManager.Instance.LoadedScrenshot();
        Assert.Equal((1080, 1920), (screenshot.width, screenshot.height));
    }
}
