/*
 * Drives a stage from StageData instead of code. Properties read fields directly, while
 * Initializing and Staging each run one procedure list in order. Every procedure names a method,
 * optionally prefixed by a child object of Game; its other keys are passed as arguments, and the
 * procedure is either awaited or started without waiting.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StageInterpreted : Stage
{
	public StageData stageData;

	public override string StartChunk {
		get {
            return stageData.start_chunk;
		}
	}

    public override bool showWorldMap
    {
        get
        {
            return stageData.world_map;
        }
    }

    public override bool initChunkUpdater
    {
        get
        {
            return stageData.init_chunkupdater;
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized(stageData.title_bra, stageData.title_usa); 
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized(stageData.about_bra, stageData.about_usa);
        }
    }

    public override IEnumerator Initializing()
    {
        yield return Interpreting(stageData.initializing);
    }

    public override IEnumerator Staging()
    {
        yield return Interpreting(stageData.staging);
    }

    /// <summary>
    /// Needs either an "interpreting" key, which is awaited, or an "interpret" key, which starts
    /// without waiting; if both are present, "interpreting" wins, and if neither is present the
    /// indexer throws.
    /// </summary>
    IEnumerator Interpreting(Dictionary<string, string>[] procedures)
    {
        for (int i = 0; i < procedures.Length; i++)
        {
            var procedure = procedures[i];

            var interpreting = procedure.ContainsKey("interpreting");

            string interpretingArg = "";
            if (interpreting)
            {
                interpretingArg = procedure["interpreting"];
            }
            else
            {
                interpretingArg = procedure["interpret"];
            }

            // Only the first two dot-separated parts are used; "Lights.Dimming" targets Lights,
            // and a bare "Dimming" goes through StageManager.
            var interpretingArgArray = interpretingArg.Split('.');

            string interpretingArgClass = string.Empty;
            string interpretingArgMethod = string.Empty;
            if (interpretingArgArray.Length > 1)
            {
                interpretingArgClass = interpretingArgArray[0];
                interpretingArgMethod = interpretingArgArray[1];
            }
            else
            {
                interpretingArgMethod = interpretingArgArray[0];
            }

            CustomHash args = new CustomHash();
            // Both control keys are excluded; for example,
            // {"interpreting":"Lights.Dimming","level":"3"} passes only level=3.
            for (int j = 0; j < procedure.Keys.Count; j++)
            {
                var key = procedure.Keys.ToArray()[j];
                if (key != "interpreting" && key != "interpret")
                    args.Add(key, procedure[key]);
            }

            if (interpreting)
            {
                if (interpretingArgClass == String.Empty)
                {
                    yield return StageManager.Executing(interpretingArg, args);
                }
                else
                {
                    // The class part is the name of a child object found under Game, and the
                    // method runs as a named coroutine on that component.
                    var target = Game.instance.GetComponentInChildByName(interpretingArgClass) as MonoBehaviour;
                    yield return target.StartCoroutine(interpretingArgMethod, args);
                }
            }
            else
            {

                if (interpretingArgClass == String.Empty)
                {
                    StageManager.Execute(interpretingArg, args);
                }
                else
                {
                    var target = Game.instance.GetComponentInChildByName(interpretingArgClass) as MonoBehaviour;
                    target.StartCoroutine(interpretingArgMethod, args);
                }
            }
        }
    }
}
