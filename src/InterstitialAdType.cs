public enum InterstitialAdType
{
    UnityAds
}
