/*
 * Serialized description of a data-driven stage: titles and descriptions in two languages, the
 * start chunk, procedure lists and display flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StageData {
    public string title_usa;
    public string title_bra;

    public string about_usa;
    public string about_bra;

    public string start_chunk;

    public Dictionary<string, string>[] initializing;
    public Dictionary<string, string>[] staging;

    public bool world_map = true;
    public bool init_chunkupdater = true;
}
