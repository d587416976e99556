// Stands in for the Unity engine's ad service: an ad is printed and reported finished.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId)
        {
            DeviceLog.Write("ad: " + placementId);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Show(placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
