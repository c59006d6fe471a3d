/*
 * Turns a chapter's data into stage components and answers questions about their order. The first
 * read of stages resolves each stage class name from chapterData to a type, spawns it as a child
 * component and caches the list. Chapter position is looked up in StageManager.chapters, and stage
 * position is looked up in the cached list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Chapter : MonoBehaviour
{
	public ChapterData chapterData;

	public virtual string nextChapter
	{
		get{
			return chapterData.next_chapter;
		}
	}

	public virtual List<string> stageNames
	{
		get
		{
			return chapterData.stages.ToList();
		}
	}

	/// <summary>
	/// Cache filled by InitializeStages on first access and never rebuilt afterwards.
	/// </summary>
	List<Stage> _stages;
	public virtual List<Stage> stages
	{
		get
		{
			if(_stages == null)
			{
				InitializeStages();
			}

			return _stages;

		}
	}

	/// <summary>
	/// Names that resolve to no type are logged and skipped, so the list can hold fewer entries
	/// than stageNames.
	/// </summary>
	void InitializeStages()
	{
		_stages = new List<Stage>();
        
        foreach (var stageName in stageNames)
        {
            // Adding the assembly qualification lets Type.GetType find stage classes that live in
            // the game's Assembly-CSharp assembly.
            var stageWithAssemblyCSharp = stageName + ", Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null";
            Type type = Type.GetType(stageWithAssemblyCSharp);
            if(type != null)
            {
				// The spawned result is cast with as, so a result that is not a Stage is stored as
				// null.
				_stages.Add(this.SpawnChildComponent(type) as Stage);
            } else {
                Debug.Log("invalid stage type=" + stageWithAssemblyCSharp);
            }
		}
    }

	/// <summary>
	/// Returns -1 when this chapter is not in StageManager.chapters.
	/// </summary>
	public int GetMyChapterIndex {
		get{
			return StageManager.chapters.IndexOf(this);
		}
	}

	public Chapter GetChapterBefore {
		get{
			if(GetMyChapterIndex == 0) return null;

			return StageManager.chapters[GetMyChapterIndex - 1];
		}
	}

	/// <summary>
	/// Matches by runtime type rather than by reference, so any instance of the same stage class
	/// counts; a null or unknown stage gives -1.
	/// </summary>
	public int GetIndex(Stage stage)
	{
        var existingStage = stages.Find(s => stage != null && s.GetType() == stage.GetType());
		return stages.IndexOf(existingStage);
	}

	public Stage GetNextStage(Stage stage)
	{
		var currentStageIndex = GetIndex(stage);

        // For the last stage this returns null; with an empty list, Count - 1 is -1, so a stage
        // that is not found also returns null.
        if (currentStageIndex == (stages.Count - 1)) {
			return null;
		}
		return stages[currentStageIndex + 1];
	}
}
