/*
 * Keeps one instance that survives scene loads; most of its state, such as progress and coins, is
 * static and shared.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData : MonoBehaviour {
    public static LevelData levelData = null;    // SELF REFERENCE
    public static int progress;
    public static int totalCoins;
    public static int lastUnlocked;
    public int levelShift;
    public static bool helpIsShown;
    public static int adCounter;

    public int[] rewards;

    public List<int> starsResult = new List<int>();
    public bool chitMode;
    public int openedLevels;

    void Awake() {
        if (levelData == null) {
            levelData = this;
        }
        else if (levelData != this) {           //To avoid repeating
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // This still runs on a duplicate that is being destroyed, so that copy's openedLevels also
        // overwrites progress.
        if (chitMode) {
            progress = openedLevels;
        }
    }
}
