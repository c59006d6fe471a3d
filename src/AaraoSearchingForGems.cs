/*
 * Sets up and plays a scene where the character "Aarao" gathers twelve gems at the tabernacle.
 * Initializing hides two tent props, spawns Aarao and waits briefly. Staging plays a spoken line,
 * then a gameplay step where twelve gem items are spawned at the twelve tribe spots, then a
 * closing line. Every call in Staging is yielded, so each step finishes before the next begins.
 */
using System.Collections;
using UnityEngine;

public class AaraoSearchingForGems : Stage
{
    public override string StartChunk => "MountSinaiTabernacle";
    public override CamViewMode startCamViewMode => CamViewMode.ThirdPerson;
    /// <summary>
    /// Each DataLocalized here takes the Portuguese text first and the English text second, the
    /// same order the Saying calls below use.
    /// </summary>
    public override DataLocalized GetTitle => new DataLocalized("Arão procurando as gemas", "Aaron Collecting Gems");
    public override DataLocalized GetAbout => new DataLocalized("Aarão coleta as gemas que representam cada tribo hebreu.",
                                                                "Aaron collect the gems which represents each tribe hebrew.");

    /// <summary>
    /// The prop changes and the spawn all run in one pass with no yield between them, so the tents
    /// are already hidden when Aarao appears.
    /// </summary>
    public override IEnumerator Initializing()
    {
        // Both tent props are hidden, which clears the tabernacle area for the gem search.
        ScenarioManager.SetPropActive(chunk: "MosesTent", prop: "MosesTent", on: false);
        ScenarioManager.SetPropActive(chunk: "MountSinaiTabernacle", prop: "Tents", on: false);
        // Almost every argument is empty, null or default. The ones that are set are the nickname
        // "Aarao", the strings "Entrance" and "MountSinaiTabernacle", and the vectors Vector3.left
        // * 5 and Vector3.right.
        CharacterManager.Spawn(null, string.Empty, "Aarao", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), null, string.Empty, "Entrance", "MountSinaiTabernacle", string.Empty, string.Empty, string.Empty,
            default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            Vector3.left * 5, default(Vector2), 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true,
            default(Vector3), string.Empty, null, string.Empty, false, default(Vector3), 1f, false, false);
        yield return Waiting(0.1f);
    }

    public override IEnumerator Staging()
    {
        yield return DialogManager.Saying("Aarao", "Preciso coletar as 12 gemas de cada tribo!", "I need to collect the 12 gems of each tribe!");
        string[] itemsIds12Gems = {
            "Agate", "Alabaster", "Amethyst", "Beryl", "Carbuncle", "Carnelian", "Diamond", "Emerald", "Malachite", "Onyx", "Pearl", "Topaz"
        };
        string[] characters12Tribes = {
            "Dan", "Benjamin", "Asher", "Empram", "Gad", "Isaachar", "Manassah", "Judah", "Naphtali", "Reuben", "Zebulun", "Simeon"
        };
        // Both string arrays hold twelve entries, and offsets and points are each new Vector3[12],
        // so all twelve slots get a zero vector. Spots are looked up in MountSinaiTabernacle, the
        // gems are spawned, and they are removed from the inventory.
        yield return FindItem.GameplayFindMultipleItem("Aarao", items: itemsIds12Gems, spawnItem: true, removeFromInventory: true, spawnItemSpots: characters12Tribes, spawnItemSpotScenario: "MountSinaiTabernacle", offsets: new Vector3[12], points: new Vector3[12], helpbra: "Colete as 12 gemas de cada tribo.", helpusa: "Collect the 12 gems of each tribe.");
        yield return DialogManager.Saying("Aarao", "Agora podemos fazer a homenagem ao final da construção do tabernáculo!", "Now we can do the procedures at the end of construction for tabernacacle.");
    }
}
