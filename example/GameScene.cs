using System.Collections.Generic;
using BeltezaGames;
using DranoVel;
using UnityEngine;
using static SceneParts;

/// <summary>
/// Builds the Game scene: camera, managers, the craft, two environments of path prefabs kept
/// inactive, two hand-placed first paths, and the UI.
/// </summary>
public static class GameScene
{
    public const float PathLength = 200;
    static readonly Mesh groundMesh = Box(200, 1, PathLength);
    static readonly Mesh wallMesh = Box(10, 20, PathLength);
    static readonly Mesh obstacleMesh = Box(10, 10, 10);
    static readonly Material wallMaterial = new Material { name = "Wall" };
    static readonly Material obstacleMaterial = new Material { name = "Obstacle" };

    public static void Build()
    {
        Make("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        var ground = new Material { name = "Ground" };
        var environments = new List<EnvironmentPath>
        {
            new EnvironmentPath
            {
                groundColor = new Color(0.3f, 0.7f, 0.3f),
                listPath =
                {
                    Kind<StaticRocksPathController>(ground, "scallingRocks", null, -92, -40, 50, 40),
                    Kind<StaticPinesPathController>(ground, "scallingPines", null, -92, -50, -50, 50),
                    Kind<GrowingConesPathController>(ground, "growingCones", null, 50, -30, -50, 30),
                    Kind<RotatingPyramidsPathController>(ground, "pyramids", o => o.AddComponent<PyramidController>(), 60, 0, -60, 0),
                },
            },
            new EnvironmentPath
            {
                groundColor = new Color(0.9f, 0.8f, 0.5f),
                listPath =
                {
                    Kind<GrowingThornsPathController>(ground, "growingThorns", o => o.AddComponent<ThornController>(), 0, 0, 50, -50),
                    Kind<MovingWallsPathController>(ground, "movingWalls", o => o.AddComponent<MovingWallController>(), 0, -40, 0, 40),
                    Kind<RollingBoxsPathController>(ground, "rollingBoxs", null, -40, 0, 40, 0),
                    Kind<SpindlesPathController>(ground, "spindles", o => Add<SpindleController>(o, "rotater", Make("Blade", o).transform), 0, 0),
                },
            },
        };
        Set(environments[1].listPath[0].GetComponent<GrowingThornsPathController>(), "lerpTypes", new[] { LerpType.Linear, LerpType.EaseIn, LerpType.EaseOut, LerpType.EaseInOut });
        var walls = environments[1].listPath[1];
        Set(walls.GetComponent<MovingWallsPathController>(), "leftWall", walls.transform.GetChild(0), "rightWall", walls.transform.GetChild(1));

        Add<GameManager>(Make("GameManager"), "groundMaterial", ground, "listEnvironmentPathPrefab", environments,
            "coinExplodePrefab", Particles("CoinExplode"), "firstPaths", new[] { Segment("FirstPath0", ground, 0), Segment("FirstPath1", ground, PathLength) });
        Add<ScoreManager>(Make("ScoreManager"));
        Add<CoinManager>(Make("CoinManager"));
        Add<SoundManager>(Make("SoundManager"), "background", new AudioClip { name = "background" }, "button", new AudioClip { name = "button" }, "gameOver", new AudioClip { name = "gameOver" });
        Add<ShareManager>(Make("ShareManager"), "appUrl", "https://play.google.com/store/apps/details?id=com.example.runner");
        Add<CharacterManager>(Make("CharacterManager"), "characters", new[] { Character("Craft0", 8, 3), Character("Craft1", 10, 4) });
        Add<DailyRewardManager>(Make("DailyRewardManager"));
        Add<AdManager>(Make("AdManager"), "listShowAdConfig", new List<ShowAdConfig> { new ShowAdConfig { ListInterstitialAdType = { InterstitialAdType.UnityAds } } });

        var player = Make("Player", null, 0, 3, -60);
        player.AddComponent<MeshFilter>();
        player.AddComponent<MeshRenderer>();
        player.AddComponent<MeshCollider>();
        Add<PlayerController>(player, "lefTrail", Make("LeftTrail", player), "rightTrail", Make("RightTrail", player), "playerExplodePrefab", Particles("PlayerExplode"));
        // Behind the craft by more than a segment, as wide as the track.
        var resetter = Make("ObjectResetter", player, 0, 0, -PathLength - 50);
        resetter.AddComponent<ObjectResetter>();
        resetter.AddComponent<MeshCollider>().sharedMesh = Box(400, 40, 10);

        GameUI.Build();
    }

    /// <summary>
    /// A plain segment: ground with its collider, and the two side walls.
    /// </summary>
    static GameObject Segment(string name, Material ground, float z)
    {
        var path = Solid(name, null, new Vector3(0, 0, z), groundMesh, ground);
        Solid("LeftWall", path, new Vector3(-105, 10, 0), wallMesh, wallMaterial, false);
        Solid("RightWall", path, new Vector3(105, 10, 0), wallMesh, wallMaterial, false);
        return path;
    }

    /// <summary>
    /// An inactive path prefab of kind T, with "Finish"-tagged obstacles at the x, z pairs given,
    /// handed to T's field.
    /// </summary>
    static GameObject Kind<T>(Material ground, string field, System.Action<GameObject> extra, params float[] places) where T : Component, new()
    {
        var path = Segment(typeof(T).Name.Replace("Controller", ""), ground, 0);
        var obstacles = new GameObject[places.Length / 2];
        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i] = Solid("Obstacle" + i, path, new Vector3(places[2 * i], 5, places[2 * i + 1]), obstacleMesh, obstacleMaterial);
            obstacles[i].tag = "Finish";
            extra?.Invoke(obstacles[i]);
        }
        Add<T>(path, field, obstacles);
        return Inactive(path);
    }

    static GameObject Particles(string name)
    {
        var prefab = Make(name);
        prefab.AddComponent<ParticleSystem>();
        return Inactive(prefab);
    }

    static GameObject Character(string name, float width, float trailX)
    {
        var character = Solid(name, null, Vector3.zero, Box(width, 2, 10), new Material { name = name }, false);
        Add<CharacterInfo>(character, "leftTrail", Make("LeftTrail", character, -trailX, 0, -5).transform, "rightTrail", Make("RightTrail", character, trailX, 0, -5).transform);
        return Inactive(character);
    }
}
