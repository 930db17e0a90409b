// Stand-in for the Unity Ads plug-in: a video ad is loaded unless loaded is set false, and showing one prints it.
namespace UnityEngine.Advertisements;

public static class Advertisement
{
    public static bool loaded = true;

    /// <summary>
    /// The placement is ignored here, while Unity Ads answers for each placement.
    /// </summary>
    public static bool IsReady(string placementId) => loaded;

    public static void Show(string placementId) => Debug.Log("[Ads] showing " + placementId);
}
