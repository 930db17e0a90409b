// Stand-in for the Unity Ads plug-in: a video ad is always loaded, and showing one prints it.
namespace UnityEngine.Advertisements;

public static class Advertisement
{
    public static bool IsReady(string placementId) => true;

    public static void Show(string placementId) => Debug.Log("[Ads] showing " + placementId);
}
