// Stand-in for the Vungle SDK: ad services are not rebuilt. init and loadAd answer at once through
// the static events (playable, or not while Vungle.NoFill is set) and playing an ad prints one line.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs
{
    public bool IsCompletedView;
}

public static class Vungle
{
    /// <summary>
    /// Set by the host or a test: no placement becomes playable.
    /// </summary>
    public static bool NoFill;

    /// <summary>
    /// Placement ids begin with their type; these are the rewarded ones.
    /// </summary>
    private const string RewardedPrefix = "REWARDE";

    private static readonly HashSet<string> playable = new HashSet<string>();

    public static event Action onInitializeEvent;
    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string appId, string[] placements)
    {
        onInitializeEvent?.Invoke();
    }

    public static void loadAd(string placementId)
    {
        if (NoFill)
        {
            playable.Remove(placementId);
        }
        else
        {
            playable.Add(placementId);
        }
        adPlayableEvent?.Invoke(placementId, !NoFill);
    }

    /// <summary>
    /// The ad is watched to the end: started, then finished as a completed view.
    /// </summary>
    public static void playAd(string placementId)
    {
        if (!playable.Remove(placementId)) return;
        Console.WriteLine("vungle: " + (placementId.StartsWith(RewardedPrefix) ? "video" : "interstitial") + " shown");
        onAdStartedEvent?.Invoke(placementId);
        onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = true });
    }

    public static void onPause()
    {
        Console.WriteLine("vungle: paused");
    }

    public static void onResume()
    {
        Console.WriteLine("vungle: resumed");
    }

    internal static void Reset()
    {
        NoFill = false;
        playable.Clear();
        onInitializeEvent = null;
        adPlayableEvent = null;
        onAdStartedEvent = null;
        onAdFinishedEvent = null;
    }
}
