using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DranoVel;
using UnityEngine;
using Xunit;

/// <summary>
/// Launches the Game scene that example/ builds, with fresh PlayerPrefs, and drives it with the
/// example's commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        GameManager.isRestart = false;
        ((IDictionary)typeof(AdManager).GetField("gameStateCounts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        DeviceLog.Lines.Clear();
        UnityEngine.Random.InitState(1);
        Host.Launch();
    }

    protected static GameObject Craft => PlayerController.Instance.gameObject;
    protected static GameState State => GameManager.Instance.GameState;
    protected static string ScreenText => Host.Screenshot();

    protected static float Tilt
    {
        get
        {
            float z = Craft.transform.eulerAngles.z;
            return z > 180 ? z - 360 : z;
        }
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Assert.True(!command.StartsWith("click ") || Shown(command.Substring(6)), command);
            Assert.True(Host.Do(command), command);
        }
    }

    /// <summary>
    /// Play, close the guide, play again.
    /// </summary>
    protected static void StartRun()
    {
        Do("click PlayBtn", "click GuideBtn", "click PlayBtn");
    }

    /// <summary>
    /// Steers into the rock at the left edge of the first laid segment.
    /// </summary>
    protected static void Crash()
    {
        Do("hold left 6");
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static bool Logged(string start)
    {
        return DeviceLog.Lines.Any(l => l.StartsWith(start));
    }

    /// <summary>
    /// The active segments that GameManager laid, nearest first.
    /// </summary>
    protected static List<GameObject> Laid()
    {
        return UnityEngine.Object.FindObjectsOfType<MeshCollider>().Select(c => c.gameObject).Where(o => o.name.EndsWith("Path(Clone)")).OrderBy(o => o.transform.position.z).ToList();
    }

    /// <summary>
    /// The path prefabs of both environments, in order.
    /// </summary>
    protected static GameObject[] PathPrefabs()
    {
        var field = typeof(GameManager).GetField("listEnvironmentPathPrefab", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((List<BeltezaGames.EnvironmentPath>)field.GetValue(GameManager.Instance)).SelectMany(e => e.listPath).ToArray();
    }
}
