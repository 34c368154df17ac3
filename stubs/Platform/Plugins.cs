// Stand-in for the device plugins the game calls (EtceteraAndroid web view, Flurry analytics, Game Center): each logs what it is given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class EtceteraAndroid
{
    /// <summary>
    /// Nothing appears on screen in this stub, where the Etcetera plugin opens the page in a web
    /// view over the game.
    /// </summary>
    public static void showWebView(string url)
    {
        Debug.Log("EtceteraAndroid web view: " + url);
    }
}

public static class FlurryAnalytics
{
    public static void logEvent(string eventName, bool isTimed)
    {
        Debug.Log("Flurry event: " + eventName + (isTimed ? " (timed)" : ""));
    }

    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        Debug.Log("Flurry event: " + eventName + (isTimed ? " (timed)" : "") + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }

    public static void endTimedEvent(string eventName)
    {
        Debug.Log("Flurry end timed event: " + eventName);
    }
}

public static class GameCenterBinding
{
    public static void reportScore(long score, string leaderboardId)
    {
        Debug.Log("GameCenter score " + score + " to " + leaderboardId);
    }

    public static void reportAchievement(string achievementId, float percentComplete)
    {
        Debug.Log("GameCenter achievement " + achievementId + " at " + percentComplete + "%");
    }
}
