/*
 * Stores stage progress as four PlayerPrefs integers forming two chapter/stage index pairs. The
 * last-played pair picks the stage StageManager loads and runs. The current pair records progress,
 * which StageManager's LoadStage only moves forward. The Is* properties compare these indices with
 * counts from StageManager.chapters, so reading them builds the chapter list if needed.
 */
using UnityEngine;

public static class StagePersistence
{
    public static string lastPlayedStagePlayerPrefsKey = "LastPlayedStage_";
	public static string lastPlayedChapterPlayerPrefsKey = "LastPlayedChapter_";
	public static string currentStagePlayerPrefsKey = "CurrentStage_";
	public static string currentChapterPlayerPrefsKey = "CurrentChapter_";

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads as chapter 0, stage
    /// 0 for both pairs.
    /// </summary>
    public static int GetPersistentCurrentStage()
    {
        return PlayerPrefs.GetInt(currentStagePlayerPrefsKey);
    }

    public static int GetPersistentCurrentChapter()
    {
        return PlayerPrefs.GetInt(currentChapterPlayerPrefsKey);
    }

    public static int GetPersistentLastPlayedStage()
    {
        return PlayerPrefs.GetInt(lastPlayedStagePlayerPrefsKey);
    }

    public static int GetPersistentLastPlayedChapter()
    {
        return PlayerPrefs.GetInt(lastPlayedChapterPlayerPrefsKey);
    }

    public static void SetPersistentCurrentStage(int stage)
    {
        PlayerPrefs.SetInt(currentStagePlayerPrefsKey, stage);
    }

    public static void SetPersistentCurrentChapter(int chapter)
    {
        PlayerPrefs.SetInt(currentChapterPlayerPrefsKey, chapter);
    }

    public static void SetPersistentLastPlayedStage(int stage)
    {
        PlayerPrefs.SetInt(lastPlayedStagePlayerPrefsKey, stage);
    }

    public static void SetPersistentLastPlayedChapter(int chapter)
    {
        PlayerPrefs.SetInt(lastPlayedChapterPlayerPrefsKey, chapter);
    }

    public static bool IsFirtStage
    {
        get { return GetPersistentCurrentStage() == 0; }
    }

    public static bool IsFirtChapter
    {
        get { return GetPersistentCurrentChapter() == 0; }
    }

    public static bool IsStartingGame
    {
        get { return IsFirtChapter && IsFirtStage; }
    }

    /// <summary>
    /// True when the last-played stage is its chapter's final one, such as stage index 4 in a
    /// chapter of 5 stages. InitNextStage uses it to decide between advancing within the chapter
    /// and leaving it.
    /// </summary>
    public static bool IsLastPlayedStage
    {
        get
        {
            return GetPersistentLastPlayedStage() == StageManager.chapters[GetPersistentLastPlayedChapter()].stages.Count - 1;
        }
    }

    public static bool IsLastPlayedChapter
    {
        get { return GetPersistentLastPlayedChapter() == StageManager.chapters.Count - 1; }
    }

    public static bool IsLastCurrentStage
    {
        get
        {
            return GetPersistentCurrentStage() == StageManager.chapters[GetPersistentCurrentChapter()].stages.Count - 1;
        }
    }

    public static bool IsLastCurrentChapter
    {
        get { return GetPersistentCurrentChapter() == StageManager.chapters.Count - 1; }
    }
}
