using System;
using UnityEngine;

namespace DranoVel
{
    /// <summary>
    /// Singleton for the daily reward. It is due when no next time is kept in PlayerPrefs or that
    /// time has passed.
    /// </summary>
    public class DailyRewardManager : MonoBehaviour
    {
        public static DailyRewardManager Instance { get; private set; }

        [SerializeField] private int rewardIntervalHours = 24;
        [SerializeField] private int minRewardValue = 20;
        [SerializeField] private int maxRewardValue = 100;

        public TimeSpan TimeUntilNextReward
        {
            get
            {
                string nextRewardTime = PlayerPrefs.GetString("NextRewardTime", "");
                if (nextRewardTime == "")
                {
                    return TimeSpan.Zero;
                }
                return DateTime.FromBinary(long.Parse(nextRewardTime)) - DateTime.UtcNow;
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

        public bool CanRewardNow()
        {
            return TimeUntilNextReward <= TimeSpan.Zero;
        }

        public void ResetNextRewardTime()
        {
            PlayerPrefs.SetString("NextRewardTime", DateTime.UtcNow.AddHours(rewardIntervalHours).ToBinary().ToString());
        }

        public int GetRandomReward()
        {
            // The int overload excludes the max, so one is added to make it reachable.
            return UnityEngine.Random.Range(minRewardValue, maxRewardValue + 1);
        }
    }
}
