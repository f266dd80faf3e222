// Stand-in for the game services plug-in (analytics, billing, ads, achievements, sharing, sign-in),
// which these machines cannot reach. Each call is printed as one line. Billing answers unpaid: no
// purchase or restore completes. Nobody is signed in, and no ad plays.
using UnityEngine;

public static class GameServices {
    public enum SocialServices {
        Generic
    }

    private static void Call(string method, params object[] args) {
        Player.Print("GameServices." + method + "(" + string.Join(", ", args) + ")");
    }

    public static void StartGoogleAnalytics(string trackingId) {
        Call("StartGoogleAnalytics", trackingId);
    }

    public static void TrackEvent(string category, string action, string label) {
        Call("TrackEvent", category, action, label);
    }

    public static void TrackScreenView(string screen) {
        Call("TrackScreenView", screen);
    }

    public static void FetchInAppProducts(string[] productIds) {
        Call("FetchInAppProducts", productIds);
    }

    public static void RemoveAdsInApp() {
        Call("RemoveAdsInApp");
    }

    public static void RestoreInApp() {
        Call("RestoreInApp");
    }

    public static void ShowVideoAd() {
        Call("ShowVideoAd");
    }

    public static void ShowAchievements() {
        Call("ShowAchievements");
    }

    public static void UnlockAchievement(string achievementId) {
        Call("UnlockAchievement", achievementId);
    }

    public static void SocialShareWithScreenshot(SocialServices service, string text) {
        Call("SocialShareWithScreenshot", service, text);
    }

    /// <summary>
    /// There is no sign-in service here, so the player stays signed out.
    /// </summary>
    public static bool IsPlayerSignedIn() {
        Call("IsPlayerSignedIn");
        return false;
    }

    public static void ForceSignIn() {
        Call("ForceSignIn");
    }

    public static void ForceSignOut() {
        Call("ForceSignOut");
    }
}
