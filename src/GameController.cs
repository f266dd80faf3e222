using UnityEngine;

/// <summary>
/// Holds the game's levels and the saved progress: gems, checkpoints and the last checkpoint used.
/// The game starts on the last checkpoint's level, and only that level's object is shown.
/// </summary>
public class GameController : MonoBehaviour {
    public static GameController instance;
    public static int currentLevelIndex;
    public static int totalGemsCollected;

    public Level[] levelParameters;
    public TransitionController transition;
    public UI ui;

    public int totalGems;
    public LevelCheckPoints[] checkpoints;
    public int lastCheckPointLevel;
    public int singleLifeCompleteIsOn;

    // Counts up from 1 while the pause menu slides out; the level select opens when it reaches 20.
    public int openLevelSelectTimer;

    void Awake() {
        instance = this;
        Time.timeScale = 1;

        totalGems = PlayerPrefs.GetInt("total gems");
        lastCheckPointLevel = PlayerPrefs.GetInt("last cp");
        currentLevelIndex = lastCheckPointLevel;
        singleLifeCompleteIsOn = PlayerPrefs.GetInt("singleLifeCompleteIsOn");

        checkpoints = new LevelCheckPoints[levelParameters.Length];
        totalGemsCollected = 0;

        for (int i = 0; i < levelParameters.Length; i++) {
            checkpoints[i] = (LevelCheckPoints) PlayerPrefs.GetInt("checkpoint" + i);
            totalGemsCollected += PlayerPrefs.GetInt("gems collected" + i);
            levelParameters[i].gameObject.SetActive(i == currentLevelIndex);
        }

        checkpoints[0] = LevelCheckPoints.UNLOCKED_NEW_CP;
    }

    void Update() {
        if (openLevelSelectTimer > 0) {
            openLevelSelectTimer++;

            if (openLevelSelectTimer == 20) {
                openLevelSelectTimer = 0;
                ui.levelSelect.activate();
                Time.timeScale = 0;
            }
        }
    }

    public static Level getCurrentLevel() {
        return instance.levelParameters[currentLevelIndex];
    }

    public int getTotalGemsInLevel(int level) {
        return levelParameters[level].gems;
    }

    public void unpauseGame() {
        Time.timeScale = 1;
    }
}
