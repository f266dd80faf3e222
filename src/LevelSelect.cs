/*
 * Popup for choosing a checkpoint to restart from. It shows gems collected against gems available
 * across that checkpoint's stretch of levels. activate() opens on the last checkpoint used, and
 * updateGraph() refreshes the go button and gem counts. Update plays the shrink-in, steps left or
 * right between checkpoints and, on go, saves the choice and loads the Game scene. The static
 * helpers map between level indices and checkpoint numbers using GameController.checkpoints, where
 * any state above LOCKED counts as a checkpoint.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
    public SimpleButton goButton;
    public SimpleButton rightButton;
    public SimpleButton leftButton;
    public SimpleButton closeButton;

    public GameObject gem;
    public TextComponent number1;
    public TextComponent number2;

    public Sprite[] whiteNumbers;
    public Sprite[] greyNumbers;

    public Sprite upActiveSprite;
    public Sprite upGreySprite;

    public GameObject symbol;
    public Sprite[] symbolSprites;
    public TextComponent levelNumber;

    private float levelNumberUpPos;
    private float symbolUpPos;

    /// <summary>
    /// An index into GameController.checkpoints, not a checkpoint number;
    /// getCheckpointDisplayNumber converts it.
    /// </summary>
    private int levelSelected;

    private int openTimer;

    void Start() {
        transform.localPosition = new Vector3(0, 0, 0);
        levelNumberUpPos = levelNumber.transform.localPosition.y;
        gameObject.SetActive(false);
    }

    public void activate() {
        if (openTimer == 0) {
            openTimer = 1;
            gameObject.SetActive(true);

            Vector3 scale = transform.localScale;
            scale.x = 1.1f;
            scale.y = 1.1f;
            transform.localScale = scale;

            levelSelected = GameController.instance.lastCheckPointLevel;

            updateGraph();

            SoundManager.instance.playSound(SoundManager.instance.menuOpenAudioClip, 0.8f);

            GameServices.TrackScreenView("Level Select");
        }
    }

    public void deactivate() {
        gameObject.SetActive(false);
    }

    void updateGraph() {
        // Only a checkpoint in the UNLOCKED_NEW_CP state can be started. Every other state gets
        // the grey sprite and a disabled go button.
        if (GameController.instance.checkpoints[levelSelected] == LevelCheckPoints.UNLOCKED_NEW_CP) {
            goButton.spriteUp = upActiveSprite;
            goButton.setClickable(true);
        } else {
            goButton.spriteUp = upGreySprite;
            goButton.setClickable(false);
        }

        int displayNumber = getCheckpointDisplayNumber(levelSelected);
        levelNumber.setValue(displayNumber);

        // Display numbers start at 1, so subtracting 1 gives the zero-based checkpoint the range
        // helpers expect.
        int firstLevel = getFirstLevelForCheckpoint(displayNumber - 1);
        int lastLevel = getLastLevelForCheckpoint(displayNumber - 1);

        int totalGems = 0;
        int gemsCollected = 0;

        // Sums over every level in the checkpoint's range. Saved counts are keyed "gems collected"
        // plus the level index, and a missing key counts as 0.
        for (int i = firstLevel; i <= lastLevel; i++) {
            totalGems += GameController.instance.getTotalGemsInLevel(i);
            gemsCollected += PlayerPrefs.GetInt("gems collected" + i);
        }

        number1.setValue(gemsCollected);
        number2.setValue(totalGems);

        // Shifts the gem icon further left once the collected count needs two digits.
        if (gemsCollected < 10) {
            gem.transform.localPosition = new Vector3(-20, gem.transform.localPosition.y, gem.transform.localPosition.z);
        } else {
            gem.transform.localPosition = new Vector3(-27, gem.transform.localPosition.y, gem.transform.localPosition.z);
        }
    }

    void Update() {
        if (openTimer > 0) {
            Vector3 scale = transform.localScale;

            // Here the scale is computed before the increment, so it steps 1.1, 1.08 … 1.0 and
            // stops at openTimer 6.
            scale.x = 1 + (6 - openTimer) / 50f;
            scale.y = 1 + (6 - openTimer) / 50f;

            openTimer++;

            if (scale.x <= 1) {
                openTimer = 0;
                scale.x = 1;
                scale.y = 1;
            }

            transform.localScale = scale;
        }

        //CLOSE----------------------------------------------------------------------------
        if (closeButton.isPressed()) {
            deactivate();
            GameController.instance.unpauseGame();
        }

        //GO BUTTON-----------------------------------------------------------------------
        if (goButton.isPressed()) {
            GameController.instance.lastCheckPointLevel = levelSelected;
            PlayerPrefs.SetInt("last cp", levelSelected);
            PlayerPrefs.Save();
            GameController.instance.transition.fadeIn("Game", true);
        }

        if (rightButton.isPressed()) {
            // isLast ends Update when no UNLOCKED_NEW_CP lies further right. That guarantees the
            // loop below finds a non-LOCKED entry before the end of the array and stops there.
            if (isLast(levelSelected)) {
                return;
            }

            if (levelSelected < GameController.instance.checkpoints.Length - 1) {
                do {
                    levelSelected++;
                }
                while (GameController.instance.checkpoints[levelSelected] == LevelCheckPoints.LOCKED);

                updateGraph();
            }
        }

        if (leftButton.isPressed()) {
            if (isFirst(levelSelected)) {
                return;
            }

            // Unlike the rightward loop, this one also stops at index 0, whatever state that entry
            // has.
            if (levelSelected > 0) {
                do {
                    levelSelected--;
                }
                while (GameController.instance.checkpoints[levelSelected] == LevelCheckPoints.LOCKED && levelSelected > 0);

                updateGraph();
            }
        }
    }

    /// <summary>
    /// Counts the non-LOCKED entries before level and adds 1. With states [open, LOCKED, LOCKED,
    /// open, LOCKED], level 3 gives 2 and level 0 gives 1. Passing the array length gives the total
    /// checkpoint count plus 1.
    /// </summary>
    public static int getCheckpointDisplayNumber(int level) {
        int displayNumber = 1;

        for (int i = 0; i < level; i++) {
            if (GameController.instance.checkpoints[i] > LevelCheckPoints.LOCKED) {
                displayNumber++;
            }
        }

        return displayNumber;
    }

    /// <summary>
    /// Walks forward until cp + 1 non-LOCKED entries have been seen and returns the index of the
    /// last one, which is where checkpoint cp starts. With [open, LOCKED, LOCKED, open, LOCKED], cp
    /// 0 returns 0 and cp 1 returns 3. If the array runs out first, it returns the last index.
    /// </summary>
    public static int getFirstLevelForCheckpoint(int cp) {
        int i = 0;
        int level = 0;

        while (i <= cp) {
            if (GameController.instance.checkpoints[level] > LevelCheckPoints.LOCKED) {
                i++;
            }
            level++;
            if (level > GameController.instance.checkpoints.Length - 1) {
                return level - 1;
            }
        }

        return level - 1;
    }

    /// <summary>
    /// With the two-checkpoint array above, the total is 2: cp 0 ends at
    /// getFirstLevelForCheckpoint(1) - 1 = 2, and cp 1 takes the first branch and ends at 4.
    /// </summary>
    public static int getLastLevelForCheckpoint(int cp) {
        // The range ends one before the next checkpoint's first level; the last checkpoint's runs
        // to the last level.
        if (getCheckpointDisplayNumber(GameController.instance.checkpoints.Length) - 1 <= cp + 1) {
            return GameController.instance.checkpoints.Length - 1;
        }
        return (getFirstLevelForCheckpoint(cp + 1) - 1);
    }

    /// <summary>
    /// Only UNLOCKED_NEW_CP counts as a place to move to; other non-LOCKED states to the right do
    /// not. isFirst applies the same test to the left.
    /// </summary>
    private bool isLast(int level) {
        for (int i = level + 1; i < GameController.instance.checkpoints.Length; i++) {
            if (GameController.instance.checkpoints[i] == LevelCheckPoints.UNLOCKED_NEW_CP) {
                return false;
            }
        }
        return true;
    }

    private bool isFirst(int level) {
        for (int i = level - 1; i >= 0; i--) {
            if (GameController.instance.checkpoints[i] == LevelCheckPoints.UNLOCKED_NEW_CP) {
                return false;
            }
        }
        return true;
    }
}
