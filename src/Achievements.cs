/// <summary>
/// Reports achievements to the game services.
/// </summary>
public static class Achievements {
    public enum ACHIEVEMENTS {
        SINGLE_LIFE_COMPLETION,
        COMPLETE_THE_GAME
    }

    public static void report(ACHIEVEMENTS achievement) {
        GameServices.UnlockAchievement(achievement.ToString());
    }
}
