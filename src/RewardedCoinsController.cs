using UnityEngine;
using UnityEngine.UI;

namespace DranoVel
{
    /// <summary>
    /// The reward panel: shows the amount and pays it.
    /// </summary>
    public class RewardedCoinsController : MonoBehaviour
    {
        [SerializeField] private Text rewardTxt;

        public void StartReward(int coins)
        {
            rewardTxt.text = "+" + coins;
            CoinManager.Instance.AddCoins(coins);
        }
    }
}
