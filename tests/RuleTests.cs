/*
 * Checks the rules the job tests rest on: segment reuse and order, environment cycling, the speed
 * cap, the right steering limit, revive timing, the random start of moving walls and values kept
 * across a reload. Some tests change named fields through SceneParts.Set before the run, so a rule
 * shows within seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// The nearest segment at the start is reused, not replaced: after 13 s it is active again at z
    /// 2000, which is 1000 plus five steps of 200. The expected names repeat the prefab order.
    /// </summary>
    [Fact]
    public void PoolReusesHiddenCopiesInPrefabOrder()
    {
        StartRun();
        var rocks = Laid()[0];
        Do("wait 13");
        Assert.True(rocks.activeInHierarchy);
        Assert.Equal(2000f, rocks.transform.position.z);
        string[] kinds = { "RotatingPyramids", "StaticRocks", "StaticPines", "GrowingCones", "RotatingPyramids", "StaticRocks" };
        Assert.Equal(kinds.Select(k => k + "Path(Clone)"), Laid().Select(p => p.name));
    }

    /// <summary>
    /// With an environment change every 40 and a 0.5 s blend, the second environment is reached by
    /// 2.7 s (ground red 0.9) and has wrapped back to the first by 5.1 s (red 0.3).
    /// </summary>
    [Fact]
    public void EnvironmentWrapsAfterTheLastAndRestartsItsCycle()
    {
        SceneParts.Set(GameManager.Instance, "distanceToUpdateEnvironment", 40f, "groundColorLerpTime", 0.5f);
        Material ground = GameObject.Find("FirstPath0").GetComponent<Renderer>().sharedMaterial;
        StartRun();
        Do("wait 2.7");
        Assert.Equal("GrowingThornsPath(Clone)", Laid().Last().name);
        Assert.Equal(0.9f, ground.color.r);
        Do("wait 2.4");
        Assert.Equal("StaticRocksPath(Clone)", Laid().Last().name);
        Assert.Equal(0.3f, ground.color.r);
    }

    /// <summary>
    /// With a speed rise every 10 and a cap of 98, 3 s must end exactly on 98, never above it.
    /// </summary>
    [Fact]
    public void SpeedIsPinnedToItsCap()
    {
        SceneParts.Set(PlayerController.Instance, "distanceToIncreaseForwardSpeed", 10, "maxForwardSpeed", 98f);
        StartRun();
        Do("wait 3");
        Assert.Equal(98f, PlayerController.Instance.MovingSpeed);
    }

    /// <summary>
    /// Mirrors the left test. Tilt turns eulerAngles.z 340.5 into -19.5, and leveling must cross
    /// the 360 to 0 wrap to settle within three decimals of zero.
    /// </summary>
    [Fact]
    public void SteeringRightStopsAtItsLimitAndLevelsThroughThreeSixty()
    {
        StartRun();
        Do("hold right 4");
        Assert.Equal(95f, Craft.transform.position.x);
        Assert.InRange(Tilt, -20f, -19f);
        Do("wait 0.6");
        Assert.Equal(0f, Tilt, 3);
    }

    /// <summary>
    /// The revive countdown must last more than 2.5 s and at most 3.5 s, and it ends in GameOver
    /// with the panel gone.
    /// </summary>
    [Fact]
    public void ReviveCountdownRunsOutIntoGameOver()
    {
        StartRun();
        Crash();
        Do("wait 2.5");
        Assert.Equal(GameState.Revive, State);
        Do("wait 1");
        Assert.Equal(GameState.GameOver, State);
        Assert.False(Shown("RevivePanel"));
    }

    /// <summary>
    /// After one revive, the next crash goes straight to GameOver, and each crash logs one
    /// screenshot.
    /// </summary>
    [Fact]
    public void SecondCrashAfterReviveEndsTheRun()
    {
        StartRun();
        Crash();
        Do("click ReviveBtn", "wait 3");
        Assert.Equal(GameState.GameOver, State);
        Assert.Equal(2, DeviceLog.Lines.Count(l => l.StartsWith("screenshot: ")));
    }

    /// <summary>
    /// Twenty wall copies give 40 moving parts, so about 20 are expected on the negative side; 8 to
    /// 32 allows for chance while ruling out one fixed direction.
    /// </summary>
    [Fact]
    public void MovingWallsStartTowardEitherSide()
    {
        var walls = Enumerable.Range(0, 20).SelectMany(i => Copy(PathPrefabs()[5])).ToArray();
        Do("wait 0.2");
        Assert.InRange(walls.Count(w => w.position.x < 0), 8, 32);
    }

    /// <summary>
    /// Mute, coins, best score and the daily reward claim are each set before the restart and must
    /// read the same after the scene reload.
    /// </summary>
    [Fact]
    public void KeptValuesSurviveASceneReload()
    {
        Do("click SoundOnBtn", "click FreeCoinsBtn", "wait 0.6");
        StartRun();
        Crash();
        Do("click SkipBtn", "wait 0.6", "click DailyRewardBtn", "wait 0.6");
        int best = ScoreManager.Instance.BestScore;
        int coins = CoinManager.Instance.Coins;
        Do("click RestartBtn", "wait 0.6");
        Assert.Equal(best, ScoreManager.Instance.BestScore);
        Assert.Equal(coins, CoinManager.Instance.Coins);
        Assert.True(SoundManager.Instance.IsMuted());
        Assert.False(DranoVel.DailyRewardManager.Instance.CanRewardNow());
    }

    /// <summary>
    /// Children 2 and 3 are the two moving parts of a wall copy placed at the origin, so their x
    /// shows which side each one started toward.
    /// </summary>
    static Transform[] Copy(GameObject prefab)
    {
        var copy = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        copy.SetActive(true);
        return new[] { copy.transform.GetChild(2), copy.transform.GetChild(3) };
    }
}
