/// <summary>
/// State of a level's checkpoint. LOCKED is the lowest value, so "> LOCKED" means unlocked.
/// </summary>
public enum LevelCheckPoints {
    LOCKED,
    UNLOCKED_NEW_CP
}
