/*
 * Switches UI panels on GameManager state events, and every frame refreshes the HUD text, the
 * daily reward button and the sound and music toggles. Its button handlers forward to GameManager,
 * SoundManager, ShareManager, AdManager and DailyRewardManager. The game over and revive panels
 * appear 0.5 s after their state through Invoke. The revive panel runs a countdown that calls
 * GameOver if it runs out while the panel is still active.
 */
using System.Collections;
using System.Collections.Generic;
using DranoVel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Single instance; Awake replaces any earlier one the same way PlayerController does.
    /// </summary>
    public static UIManager Instance { get; private set; }

    [SerializeField] private GameObject gameplayUI;
    [SerializeField] private Text coinsTxt;
    [SerializeField] private Text distanceTxt;
    [SerializeField] private Text speedTxt;
    [SerializeField] private GameObject reviveUI;
    [SerializeField] private Image reviveCoverImg;
    [SerializeField] private GameObject gameOverUI;
    [SerializeField] private Text bestScoreTxt;
    [SerializeField] private Text gameNameTxt;
    [SerializeField] private GameObject playBtn;
    [SerializeField] private GameObject restartBtn;
    [SerializeField] private GameObject Guide;
    [SerializeField] private Button dailyRewardBtn;
    [SerializeField] private Text dailyRewardText;
    [SerializeField] private GameObject soundOnBtn;
    [SerializeField] private GameObject soundOffBtn;
    [SerializeField] private GameObject musicOnBtn;
    [SerializeField] private GameObject musicOffBtn;
    [SerializeField] private RewardedCoinsController rewardedCoinsControl;
    [SerializeField] private AnimationClip servicesBtns_Show;
    [SerializeField] private AnimationClip servicesBtns_Hide;
    [SerializeField] private AnimationClip settingBtns_Hide;
    [SerializeField] private AnimationClip settingBtns_Show;
    [SerializeField] private Animator settingAnim;
    [SerializeField] private Animator servicesAnim;

    private void OnEnable()
    {
        GameManager.GameStateChanged += GameManager_GameStateChanged;
    }

    void OnDisable()
    {
        GameManager.GameStateChanged -= GameManager_GameStateChanged;
    }

    /// <summary>
    /// The GameOver check is a separate if, while Playing and Revive share an else-if chain.
    /// </summary>
    private void GameManager_GameStateChanged(GameState state)
    {
        if (state == GameState.GameOver)
        {
            // Invoke looks the method up by its string name, so renaming ShowGameOverUI without
            // changing this string would stop the call.
            Invoke("ShowGameOverUI", 0.5f);
        }
        if (state == GameState.Playing)
        {
            gameplayUI.SetActive(true);
            gameOverUI.SetActive(false);
            reviveUI.SetActive(false);
            rewardedCoinsControl.gameObject.SetActive(false);
        }
        else if (state == GameState.Revive)
        {
            Invoke("ShowReviveUI", 0.5f);
        }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(Instance.gameObject);
            Instance = this;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        // On a fresh launch the gameOverUI panel doubles as the title screen: play button and game
        // name shown; best score, restart and daily reward hidden.
        if (GameManager.isRestart == false)
        {
            reviveUI.SetActive(false);
            gameplayUI.SetActive(false);
            rewardedCoinsControl.gameObject.SetActive(false);
            gameOverUI.SetActive(true);
            bestScoreTxt.gameObject.SetActive(false);
            restartBtn.SetActive(false);
            dailyRewardBtn.gameObject.SetActive(false);
            playBtn.SetActive(true);
            gameNameTxt.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        UpdateMusicButtons();
        UpdateMuteButtons();
        // Rebuilt every frame from ScoreManager, PlayerController.Instance and CoinManager, so
        // those instances must exist while this runs.
        distanceTxt.text = "距离: " + ScoreManager.Instance.Score + " 米";
        speedTxt.text = "速度: " + PlayerController.Instance.MovingSpeed.ToString() + " 公里每小时";
        bestScoreTxt.text = "最远距离: " + ScoreManager.Instance.BestScore.ToString() + " 米";
        coinsTxt.text = CoinManager.Instance.Coins.ToString();
        if (DailyRewardManager.Instance.CanRewardNow())
        {
            dailyRewardText.text = "收集";
            dailyRewardBtn.interactable = true;
        }
        else
        {
            // The parts are not zero-padded, so 1 hour 5 minutes 9 seconds shows as 1:5:9.
            string hours = DailyRewardManager.Instance.TimeUntilNextReward.Hours.ToString();
            string minutes = DailyRewardManager.Instance.TimeUntilNextReward.Minutes.ToString();
            string seconds = DailyRewardManager.Instance.TimeUntilNextReward.Seconds.ToString();
            dailyRewardText.text = hours + ":" + minutes + ":" + seconds;
            dailyRewardBtn.interactable = false;
        }
    }
    public void PlayButtonSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button, true, 1);
    }
    public void PlayBtn()
    {
        // On the first press ever ("First" still 0), this shows Guide and sets the flag instead of
        // starting the game; later presses start play.
        if (PlayerPrefs.GetInt("First", 0) == 0)
        {
            Guide.SetActive(true);
            PlayerPrefs.SetInt("First", 1);
        }
        else
        {
            GameManager.Instance.PlayingGame();
        }
    }

    public void RestartBtn(float delay)
    {
        // Restarting reloads the active scene by its name after delay seconds.
        GameManager.Instance.LoadScene(SceneManager.GetActiveScene().name, delay);
    }

    public void NativeShareBtn()
    {
        ShareManager.Instance.NativeShare();
    }

    public void CharacterBtn()
    {
        GameManager.Instance.LoadScene("Character", 0.5f);
    }

    public void SettingBtn()
    {
        // Swaps the service buttons out for the settings buttons; BackBtn plays the reverse pair.
        servicesAnim.Play(servicesBtns_Hide.name);
        settingAnim.Play(settingBtns_Show.name);
    }

    public void ToggleSound()
    {
        SoundManager.Instance.ToggleMute();
    }

    public void ToggleMusic()
    {
        SoundManager.Instance.ToggleMusic();
    }

    public void RateAppBtn()
    {
        Application.OpenURL(ShareManager.Instance.AppUrl);
    }

    public void FacebookShareBtn()
    {
        ShareManager.Instance.FacebookShare();
    }

    public void BackBtn()
    {
        settingAnim.Play(settingBtns_Hide.name);
        servicesAnim.Play(servicesBtns_Show.name);
    }

    public void DailyRewardBtn()
    {
        // Resets the next reward time first, then grants a random coin amount through StartReward
        // with a 0.5 s delay.
        DailyRewardManager.Instance.ResetNextRewardTime();
        StartReward(0.5f, DailyRewardManager.Instance.GetRandomReward());
    }

    public void FreeCoinsBtn()
    {
        AdManager.Instance.ShowRewardedVideoAd();
    }

    public void ReviveBtn()
    {
        // Deactivating reviveUI also ends ReviveCountDown through its activeInHierarchy check, so
        // the countdown cannot call GameOver.
        reviveUI.SetActive(false);
        AdManager.Instance.ShowRewardedVideoAd();
    }

    public void SkipBtn()
    {
        reviveUI.SetActive(false);
        // Closes the revive panel, which stops the countdown, and ends the game at once.
        GameManager.Instance.GameOver();
    }

    void UpdateMuteButtons()
    {
        if (SoundManager.Instance.IsMuted())
        {
            soundOnBtn.SetActive(false);
            soundOffBtn.SetActive(true);
        }
        else
        {
            soundOnBtn.SetActive(true);
            soundOffBtn.SetActive(false);
        }
    }

    void UpdateMusicButtons()
    {
        if (SoundManager.Instance.IsMusicOff())
        {
            musicOffBtn.SetActive(true);
            musicOnBtn.SetActive(false);
        }
        else
        {
            musicOffBtn.SetActive(false);
            musicOnBtn.SetActive(true);
        }
    }

    void ShowGameOverUI()
    {
        gameplayUI.SetActive(false);
        gameOverUI.SetActive(true);
        gameNameTxt.gameObject.SetActive(false);
        bestScoreTxt.gameObject.SetActive(true);
        playBtn.SetActive(false);
        restartBtn.SetActive(true);
        dailyRewardBtn.gameObject.SetActive(true);
    }

    void ShowReviveUI()
    {
        reviveUI.SetActive(true);
        StartCoroutine(ReviveCountDown());
    }

    /// <summary>
    /// Drains the cover fill from 1 to 0 over reviveWaitTime; with 5 s, it reads 0.5 after 2.5 s.
    /// It returns early without GameOver if the panel was closed.
    /// </summary>
    IEnumerator ReviveCountDown()
    {
        float t = 0;
        while (t < GameManager.Instance.reviveWaitTime)
        {
            if (reviveUI.activeInHierarchy == false)
            {
                yield break;
            }
            t += Time.deltaTime;
            float factor = t / GameManager.Instance.reviveWaitTime;
            reviveCoverImg.fillAmount = Mathf.Lerp(1, 0, factor);
            yield return null;
        }
        reviveUI.SetActive(false);
        GameManager.Instance.GameOver();
    }

    public void StartReward(float delay, int coins)
    {
        StartCoroutine(RewardingCoins(delay, coins));
    }

    IEnumerator RewardingCoins(float delay, int coins)
    {
        // Waits delay seconds before showing the rewarded coins panel and passing it the coin
        // count.
        yield return new WaitForSeconds(delay);
        rewardedCoinsControl.gameObject.SetActive(true);
        rewardedCoinsControl.StartReward(coins);
    }
}
