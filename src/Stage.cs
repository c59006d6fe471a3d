/*
 * Serves as the base type for stages. Virtual properties supply defaults that subclasses override.
 * Navigation finds the owning chapter in StageManager.chapters by comparing GetPrefixId, which is
 * derived from the class name, so any two instances of one class are treated as the same stage.
 * Previous and next lookups cross chapter boundaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Stage : MonoBehaviour
{
    public Location GetLocation
    {
        get
        {
            // Picks the region whose metas include one named StartChunk; when none match, Find
            // returns a default pair and its Key is returned.
            var entry = ScenarioManager.metaRegions.ToList().Find(kv => kv.Value.Values.ToList().Exists(m => m.name == StartChunk));
            return entry.Key;
        }
    }

	public virtual bool showWorldMap
	{
		get
		{
			return true;
		}
	}

    public virtual bool initChunkUpdater
    {
        get
        {
            return true;
        }
    }

	public virtual string StartChunk
	{
        get
        {
            return String.Empty;
        }
	}

    public virtual CamViewMode startCamViewMode
    {
        get
        {
            return CamViewMode.Panoramic;
        }
    }

    public virtual bool allowScenarioCharacters
    {
        get
        {
            return true;
        }
    }

    public string GetAboutLocalized
    {
        get
        {
            return GetAbout.LocalizedValue;
        }
    }

    public string GetTitleLocalized
    {
        get
        {
            return GetTitle.LocalizedValue;
        }
    }

    public virtual DataLocalized GetTitle
    {
        get
        {
            // Arguments follow the bra-then-usa order that StageInterpreted also uses.
            return new DataLocalized("Sem título", "No title");
        }
    }

    public virtual DataLocalized GetAbout {
        get {
            return new DataLocalized("About", "About");
        }
    }

    public string GetPrefixId
    {
        get {
            // For example, a class named Intro gives "Intro_".
            return GetType().Name + "_";
        }
    }

	public int GetMyStageIndex
    {
		get
        {
            var stage = GetMyChapter.stages.Find(s => s.GetPrefixId == GetPrefixId);
			return GetMyChapter.stages.IndexOf(stage);
		}
	}

    public Chapter GetMyChapter
    {
        get
        {
            // Returns the first chapter holding a stage with the same prefix, or null if none
            // does.
            var chapter = StageManager.chapters.Find((c) => c.stages.Find(s => s.GetPrefixId == GetPrefixId) != null);

            return chapter;
        }
    }

    public Stage GetStageBefore {
		get{
			// The first stage of the first chapter has no predecessor; the first stage of any
			// later chapter steps back to the previous chapter's last stage.
			if(GetMyStageIndex == 0 && GetMyChapter.GetMyChapterIndex == 0){
                return null;
            }

            if(GetMyStageIndex == 0)
            {
                return GetMyChapter.GetChapterBefore.stages.GetLast();
            }

			return GetMyChapter.stages[GetMyStageIndex - 1];
		}
	}

    public Stage GetStageNext
    {
        get
        {
            // For example, stage 2 of a three-stage chapter 0 moves on to stage 0 of chapter 1;
            // the last stage of the last chapter returns null.
            if (GetMyStageIndex == GetMyChapter.stages.Count - 1)
            {
                if (GetMyChapter.GetMyChapterIndex < StageManager.chapters.Count - 1)
                {
                    return StageManager.chapters[GetMyChapter.GetMyChapterIndex + 1].stages[0];
                }
                else return null;
            }

            return GetMyChapter.stages[GetMyStageIndex + 1];
        }
    }

    public bool IsLastStage
    {
        get
        {
            return GetMyStageIndex == (GetMyChapter.stages.Count - 1);
        }
    }

    public bool IsFirstStage
    {
        get
        {
            return GetMyStageIndex == 0;
        }
    }

    public virtual IEnumerator Initializing()
    {
        yield return null;
    }

    public virtual IEnumerator Staging()
    {
        yield return null;
    }

    protected IEnumerator Waiting(float duration)
    {
        // With skipWaiting set, the wait ends immediately, whatever the duration.
        if (Singleton<PlaybackManager>.instance.skipWaiting) yield break;

        yield return new WaitForSeconds(duration);
    }
}
