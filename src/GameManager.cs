/*
 * Runs one play session. A singleton owns the game state, raises GameStateChanged on every real
 * change, and lays track segments end to end in front of the player from per-environment pools.
 * Start tunes the renderers of every path prefab, enters Prepare, resets score and coins, and
 * places firstPathNumer segments after the last of firstPaths; if GameOver left isRestart set,
 * Start goes straight into Playing. While Playing, CountScore adds a point every 0.04 s, and every
 * distanceToUpdateEnvironment points it moves to the next environment and fades the ground color,
 * after which GetPath draws segments from that environment's pool. CreateNextEnvironmentPath
 * places each new segment flush in front of currentPath, and coin explosions come from a pool of
 * particle systems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using BeltezaGames;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Starts with an empty handler, so raising it with no subscribers needs no null check.
    /// </summary>
    public static event Action<GameState> GameStateChanged = delegate { };

    public static GameManager Instance { get; private set; }
    public GameState GameState
    {
        get { return gameState; }
        // The event fires only when the value differs, so setting the same state again is silent.
        // The first Start goes from the initial GameOver to Prepare, so it fires.
        private set
        {
            if (value != gameState)
            {
                gameState = value;
                GameStateChanged(gameState);
            }
        }
    }
    public bool IsRevived { get; private set; } = false;
    /// <summary>
    /// Static, so it outlives this object. GameOver sets it, and the next GameManager's Start then
    /// skips waiting in Prepare and calls PlayingGame.
    /// </summary>
    public static bool isRestart = false;

    [Header("Gameplay References")]
    [SerializeField] private Material groundMaterial;
    /// <summary>
    /// One entry per environment, each giving its path prefabs (listPath) and groundColor. The list
    /// order is the order in which environments come as the score grows.
    /// </summary>
    [SerializeField] private List<EnvironmentPath> listEnvironmentPathPrefab = new List<EnvironmentPath>();
    [SerializeField] private GameObject coinExplodePrefab;
    [SerializeField] private GameObject[] firstPaths;
    /// <summary>
    /// Pools of spawned copies, matched by index to listEnvironmentPathPrefab. Slot k of a pool
    /// holds a copy of prefab k modulo that environment's prefab count.
    /// </summary>
    private List<EnvironmentPath> listEnvironmentPath;
    /// <summary>
    /// The last segment placed; the next one goes directly in front of it along z.
    /// </summary>
    private GameObject currentPath;
    private int environmentIndex;
    /// <summary>
    /// Differs from environmentIndex only right after an environment switch, which GetPath uses to
    /// restart the prefab cycle.
    /// </summary>
    private int previousEnvironmentIndex;

    [Header("Gameplay Config")]
    [SerializeField] private int firstPathNumer = 4;
    /// <summary>
    /// Score points between environment switches, tested as a remainder in CountScore.
    /// </summary>
    [SerializeField] private float distanceToUpdateEnvironment = 500;
    [SerializeField] private float groundColorLerpTime = 10;

    public float reviveWaitTime = 4f;
    /// <summary>
    /// Starts at GameOver so the first change to Prepare raises GameStateChanged.
    /// </summary>
    private GameState gameState = GameState.GameOver;
    /// <summary>
    /// Entries are reused once inactive; PlayCoinExplode deactivates each one after its particle
    /// lifetime.
    /// </summary>
    private List<ParticleSystem> listCoinExplode = new List<ParticleSystem>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // The newer instance wins. The old object's OnDestroy runs during DestroyImmediate and
            // clears Instance, since it is still the registered one, so Instance must be set again
            // on the next line.
            DestroyImmediate(Instance.gameObject);
            Instance = this;
        }
    }

    private void OnDestroy()
    {
        // Clears only if this is the registered instance, so destroying a stale copy does not
        // clear the live one.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    private void Start()
    {
        Application.targetFrameRate = 60;

        ScoreManager.Instance.Reset();

        // Changes the renderers of the prefab objects themselves, before any copy is spawned, so
        // every pooled copy inherits these settings.
        foreach (var environmentPathPrefab in listEnvironmentPathPrefab)
        {
            foreach (var path in environmentPathPrefab.listPath)
            {
                var parentRender = path.GetComponent<MeshRenderer>();
                parentRender.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
                parentRender.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
                parentRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                parentRender.receiveShadows = true;

                for (int i = 0; i < path.transform.childCount; i++)
                {
                    var childRender = path.transform.GetChild(i).GetComponent<MeshRenderer>();
                    childRender.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
                    childRender.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
                    // The side walls cast no shadows while every other child casts them; all of
                    // them receive shadows.
                    if (childRender.name.Equals("RightWall") || childRender.name.Equals("LeftWall"))
                    {
                        childRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        childRender.receiveShadows = true;
                    }
                    else
                    {
                        childRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                        childRender.receiveShadows = true;
                    }
                }
            }
        }

        GameState = GameState.Prepare;

        CoinManager.Instance.Reset();
        IsRevived = false;

        // Matches the two indices so the first GetPath call is not taken as an environment switch.
        previousEnvironmentIndex = environmentIndex;
        // The spawned chain starts from the front edge of the last fixed starting segment.
        currentPath = firstPaths[firstPaths.Length - 1];

        groundMaterial.color = listEnvironmentPathPrefab[environmentIndex].groundColor;
        // One empty pool per environment, at the same index as its prefab entry.
        listEnvironmentPath = new List<EnvironmentPath>();
        for (int i = 0; i < listEnvironmentPathPrefab.Count; i++)
        {
            listEnvironmentPath.Add(new EnvironmentPath());
        }

        // Places firstPathNumer segments ahead (4 by default) before play starts.
        for (int i = 0; i < firstPathNumer; i++)
        {
            CreateNextEnvironmentPath();
        }

        // A run that follows a game over starts at once instead of staying in Prepare.
        if (isRestart)
        {
            PlayingGame();
        }
    }

    private void Update()
    {
        // On Android the back button is reported as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
    }

    public void Exit()
    {
        // Reaches the current Android activity through the UnityPlayer class and calls its
        // gameExit method over the Android Java bridge.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("gameExit");
    }

    /// <summary>
    /// Used for the first start, for a restart from Start and, through SetContinueGame, after a
    /// revive. Music starts after 0.5 s, the fixed starting segments are removed after 5 s, and
    /// scoring runs until the state leaves Playing.
    /// </summary>
    public void PlayingGame()
    {
        GameState = GameState.Playing;

        StartBackgroundMusic(.5f);
        StartCoroutine(WaitAndDestroyFirstPaths());
        StartCoroutine(CountScore());
    }

    public void Revive()
    {
        GameState = GameState.Revive;

        StopBackgroundMusic(.5f);
    }

    /// <summary>
    /// Sets isRestart so the next GameManager's Start begins in Playing.
    /// </summary>
    public void GameOver()
    {
        GameState = GameState.GameOver;

        StopBackgroundMusic(.5f);

        isRestart = true;
    }

    public void LoadScene(string sceneName, float delay)
    {
        StartCoroutine(LoadingScene(sceneName, delay));
    }

    /// <summary>
    /// Waits delay seconds of scaled time, then loads the scene by name.
    /// </summary>
    IEnumerator LoadingScene(string sceneName, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(sceneName);
    }

    private void StartBackgroundMusic(float delay)
    {
        StartCoroutine(PlayBackgroundMusic(delay));
    }

    IEnumerator PlayBackgroundMusic(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Plays nothing when SoundManager has no background clip.
        if (SoundManager.Instance.background != null)
        {
            SoundManager.Instance.PlayMusic(SoundManager.Instance.background, true);
        }
    }

    private void StopBackgroundMusic(float delay)
    {
        StartCoroutine(PauseBackgroundMusic(delay));
    }

    IEnumerator PauseBackgroundMusic(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Stops music only when a background clip is set.
        if (SoundManager.Instance.background != null)
        {
            SoundManager.Instance.StopMusic();
        }
    }

    /// <summary>
    /// Position in the current environment's prefab cycle. It starts at -1 so the first increment
    /// yields 0.
    /// </summary>
    private int pathPrefabIndex = -1;
    /// <summary>
    /// Returns an inactive copy of the next prefab in the current environment's cycle. It reuses a
    /// free pooled copy when there is one and spawns a new copy otherwise. The caller activates the
    /// copy, which also marks it as in use for later calls.
    /// </summary>
    private GameObject GetPath()
    {
        pathPrefabIndex++;

        // On a switch, the cycle restarts at the new environment's first prefab.
        if (previousEnvironmentIndex != environmentIndex)
        {
            previousEnvironmentIndex = environmentIndex;
            pathPrefabIndex = 0;

        }
        else if (pathPrefabIndex == listEnvironmentPathPrefab[environmentIndex].listPath.Count)
        {
            // Wraps to the first prefab after the last one.
            pathPrefabIndex = 0;
        }

        // The first round through the prefabs fills the pool in order, so slot k gets prefab k.
        if (listEnvironmentPath[environmentIndex].listPath.Count <= pathPrefabIndex)
        {
            var path = Instantiate(listEnvironmentPathPrefab[environmentIndex].listPath[pathPrefabIndex], Vector3.zero, Quaternion.identity);
            listEnvironmentPath[environmentIndex].listPath.Add(path);
            path.SetActive(false);
            return path;
        }

        // Counts the full rounds in the pool. Example: 3 prefabs and 7 copies give 2 rounds, so
        // slots 0 to 5 are searched and slot 6 is not.
        int numberPathLoop = listEnvironmentPath[environmentIndex].listPath.Count / listEnvironmentPathPrefab[environmentIndex].listPath.Count;
        for (int i = 0; i < numberPathLoop; i++)
        {
            // Copies of one prefab sit every prefab-count slots. Example: with 3 prefabs and
            // pathPrefabIndex 1, slots 1 and 4 are checked.
            int index = pathPrefabIndex + listEnvironmentPathPrefab[environmentIndex].listPath.Count * i;
            if (!listEnvironmentPath[environmentIndex].listPath[index].activeInHierarchy)
            {
                return listEnvironmentPath[environmentIndex].listPath[index];
            }
        }

        // Every copy of this prefab is in use, so the pool grows at the end. Each appended slot gets
        // the prefab its round layout names, until the slot for this prefab is filled.
        GameObject pathLoop;
        int slotPrefabIndex;
        // Example: with 3 prefabs and 6 copies, all busy, a request for prefab 1 puts prefab 0 in
        // slot 6 and prefab 1 in slot 7. The loop then stops and returns slot 7, while slot 6
        // stays inactive in the pool for later use.
        do
        {
            slotPrefabIndex = listEnvironmentPath[environmentIndex].listPath.Count % listEnvironmentPathPrefab[environmentIndex].listPath.Count;
            pathLoop = Instantiate(listEnvironmentPathPrefab[environmentIndex].listPath[slotPrefabIndex], Vector3.zero, Quaternion.identity);
            listEnvironmentPath[environmentIndex].listPath.Add(pathLoop);
            pathLoop.SetActive(false);
        }
        while (slotPrefabIndex != pathPrefabIndex);
        return pathLoop;
    }

    /// <summary>
    /// Returns the first inactive pooled explosion, or spawns one and returns it inactive; the
    /// caller activates it.
    /// </summary>
    private ParticleSystem GetCoinExplode()
    {
        foreach (var coinExplode in listCoinExplode)
        {
            if (!coinExplode.gameObject.activeInHierarchy)
            {
                return coinExplode;
            }
        }

        var newCoinExplode = Instantiate(coinExplodePrefab, Vector3.zero, Quaternion.identity).GetComponent<ParticleSystem>();
        listCoinExplode.Add(newCoinExplode);
        newCoinExplode.gameObject.SetActive(false);
        return newCoinExplode;
    }

    private IEnumerator WaitAndDestroyFirstPaths()
    {
        // Five seconds after play starts, the fixed starting segments are destroyed, and the
        // pooled segments placed after them carry the run on.
        yield return new WaitForSeconds(5);
        for (int i = 0; i < firstPaths.Length; i++)
        {
            Destroy(firstPaths[i]);
        }
    }

    /// <summary>
    /// Fades the shared ground material over groundColorLerpTime seconds. Color.Lerp clamps the
    /// factor, so a last frame that overshoots lands exactly on newColor. Example: with 10 s, the
    /// color is halfway after 5 s.
    /// </summary>
    IEnumerator ChangeGroundColor(Color currentColor, Color newColor)
    {
        var t = 0f;
        while (t < groundColorLerpTime)
        {
            t += Time.deltaTime;
            float factor = t / groundColorLerpTime;
            groundMaterial.color = Color.Lerp(currentColor, newColor, factor);
            yield return null;
        }
    }

    private IEnumerator PlayCoinExplode(ParticleSystem par)
    {
        par.Play();
        // Deactivates the system after its particle lifetime, which returns it to the pool.
        yield return new WaitForSeconds(par.main.startLifetimeMultiplier);
        par.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds one point every 0.04 s, about 25 a second, and stops at the first check after the state
    /// leaves Playing. With distanceToUpdateEnvironment at 500, the environment changes at scores
    /// 500, 1000 and so on, roughly every 20 s.
    /// </summary>
    IEnumerator CountScore()
    {
        while (gameState == GameState.Playing)
        {
            ScoreManager.Instance.AddScore(1);

            if (ScoreManager.Instance.Score != 0 && ScoreManager.Instance.Score % distanceToUpdateEnvironment == 0)
            {
                // The fade starts from the old environment's configured color, not from the
                // material's current color.
                var currentColor = listEnvironmentPathPrefab[environmentIndex].groundColor;
                environmentIndex++;
                if (environmentIndex == listEnvironmentPathPrefab.Count)
                {
                    // After the last environment, the cycle returns to the first.
                    environmentIndex = 0;
                }
                var newColor = listEnvironmentPathPrefab[environmentIndex].groundColor;
                StartCoroutine(ChangeGroundColor(currentColor, newColor));
            }

            yield return new WaitForSeconds(.04f);
        }
    }

    /// <summary>
    /// Places the next segment so its back edge meets currentPath's front edge. Example: if
    /// currentPath is centered at z 100 with depth 40, its front edge is at 120, so a new segment
    /// of depth 60 is centered at 150.
    /// </summary>
    public void CreateNextEnvironmentPath()
    {
        var pos = currentPath.transform.position + Vector3.forward * currentPath.GetComponent<Renderer>().bounds.size.z / 2;
        var path = GetPath();
        // Activated before its bounds are read and before it is placed. Being active also marks it
        // as in use for GetPath.
        path.SetActive(true);
        var offset = path.GetComponent<Renderer>().bounds.size.z / 2;
        path.transform.position = pos + Vector3.forward * offset;
        currentPath = path;
    }

    public void CreateCoinExplode(Vector3 pos)
    {
        var coinExplode = GetCoinExplode();
        coinExplode.gameObject.SetActive(true);
        coinExplode.transform.position = pos;
        StartCoroutine(PlayCoinExplode(coinExplode));
    }

    public Texture LoadedScrenshot()
    {
        // Reads the saved screenshot file at ShareManager's path; File.ReadAllBytes throws if the
        // file is absent.
        byte[] bytes = System.IO.File.ReadAllBytes(ShareManager.Instance.ScreenshotPath);
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        // LoadImage replaces the texture's size with that of the decoded image, so the
        // screen-sized allocation above is only a starting point.
        tex.LoadImage(bytes);
        return tex;
    }

    /// <summary>
    /// Resumes a revived run: it sets IsRevived and re-enters Playing, which restarts music and
    /// scoring.
    /// </summary>
    public void SetContinueGame()
    {
        IsRevived = true;
        PlayingGame();
    }
}
