/*
 * Serializable data: a game state, a count, a delay and interstitial ad types, defaulting to
 * GameOver, 3 and 0.2.
 */
using System.Collections.Generic;

[System.Serializable]
class ShowAdConfig
{
    public GameState GameStateForShowingAd = GameState.GameOver;
    public int GameStateCountForShowingAd = 3;
    public float ShowingAdDelay = 0.2f;
    public List<InterstitialAdType> ListInterstitialAdType = new List<InterstitialAdType>();
}
