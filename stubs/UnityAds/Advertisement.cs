// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network can be reached here. Ready
// once initialized with a game id; a shown video always plays to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string gameId)
        {
            if (!string.IsNullOrEmpty(gameId))
            {
                Advertisement.gameId = gameId;
                Debug.Log("Unity Ads initialized: " + gameId);
            }
        }

        public static bool IsReady()
        {
            return gameId != null;
        }

        public static bool IsReady(string placementId)
        {
            return gameId != null;
        }

        public static void Show()
        {
            Show("video", null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log(IsReady() ? "Unity Ads shown: " + placementId : "Unity Ads not ready: " + placementId);
            options?.resultCallback?.Invoke(IsReady() ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
