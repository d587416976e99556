using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace DranoVel
{
    /// <summary>
    /// Singleton that shows rewarded videos, which pay a revive or coins, and interstitials when a
    /// ShowAdConfig rule fires.
    /// </summary>
    public class AdManager : MonoBehaviour
    {
        public static AdManager Instance { get; private set; }

        /// <summary>
        /// How often each state has been entered; static so it outlives the scene reload of a
        /// restart.
        /// </summary>
        private static readonly Dictionary<GameState, int> gameStateCounts = new Dictionary<GameState, int>();

        [SerializeField] private List<ShowAdConfig> listShowAdConfig = new List<ShowAdConfig>();
        [SerializeField] private string interstitialPlacement = "video";
        [SerializeField] private string rewardedPlacement = "rewardedVideo";
        [SerializeField] private int rewardedCoins = 50;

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

        private void OnEnable()
        {
            GameManager.GameStateChanged += GameManager_GameStateChanged;
        }

        private void OnDisable()
        {
            GameManager.GameStateChanged -= GameManager_GameStateChanged;
        }

        private void GameManager_GameStateChanged(GameState state)
        {
            gameStateCounts.TryGetValue(state, out int count);
            count++;
            gameStateCounts[state] = count;
            foreach (var config in listShowAdConfig)
            {
                if (config.GameStateForShowingAd == state && count % config.GameStateCountForShowingAd == 0)
                {
                    StartCoroutine(ShowInterstitialAd(config));
                }
            }
        }

        IEnumerator ShowInterstitialAd(ShowAdConfig config)
        {
            yield return new WaitForSeconds(config.ShowingAdDelay);
            if (config.ListInterstitialAdType.Contains(InterstitialAdType.UnityAds))
            {
                Advertisement.Show(interstitialPlacement);
            }
        }

        public void ShowRewardedVideoAd()
        {
            Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = HandleRewardedVideoResult });
        }

        private void HandleRewardedVideoResult(ShowResult result)
        {
            // In Revive the video pays the revive, and an unfinished one ends the run.
            if (GameManager.Instance.GameState == GameState.Revive)
            {
                if (result == ShowResult.Finished)
                {
                    GameManager.Instance.SetContinueGame();
                }
                else
                {
                    GameManager.Instance.GameOver();
                }
            }
            else if (result == ShowResult.Finished)
            {
                UIManager.Instance.StartReward(0.5f, rewardedCoins);
            }
        }
    }
}
