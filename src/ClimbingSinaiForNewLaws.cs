/*
 * Scripts the stage in which Moses gathers two tablet stones by the tents and then climbs to the
 * top of Mount Sinai. Initializing hides the camp prop, places one TabletRock at each of two tent
 * spots, spawns Moses, removes his Staff and sets a night sky. Staging walks him out and runs a
 * collection task over those same two spots, which calls Collecting by name on completion. It then
 * lights a fire at Sarsa on the mount top and has him walk there.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClimbingSinaiForNewLaws : Stage
{
    public override string StartChunk => "MountSinaiEntrance";

    public override DataLocalized GetTitle => new DataLocalized("Moisés sobe o Monte Sinai", "Moses Climb The Mount Sinai");
    public override DataLocalized GetAbout => new DataLocalized("Moisés sobe a monte Sinai para conversar com o senhor", "Moses have a special conversation in the mount");

    public override System.Collections.IEnumerator Initializing()
    {
        {
            // The camp prop is hidden as the stage opens.
            ScenarioManager.SetPropActive(
               chunk: "MountSinaiEntrance",
               prop: "HebrewCamp",
               on: false);

            CameraManager.SetCamSettings();

            // One tablet sits three units up at each tent; both spawn via the entrance chunk, with
            // no collider.
            ItemManager.GenerateItem(
                recipe: "TabletRock",
                offset: Vector3.up * 3,
                spot: "MiriamTent",
                chunk: "MountSinaiEntrance",
                interactable: false);

            ItemManager.GenerateItem(
                   recipe: "TabletRock",
                   offset: Vector3.up * 3,
                   spot: "AaraoTent",
                   chunk: "MountSinaiEntrance",
                   interactable: false);

            CharacterManager.Spawn(
                recipe: "Moses",
                look: Vector3.right,
                spot: "MosesTent",
                spotScenario: "MountSinaiEntrance",
                moveSpeedMultiplier: 1);
        }

        // This comes after the spawn above, which creates the Moses character that this removal
        // names.
        ItemManager.DestroyItem("Moses", "Staff");
        // A time of 0 sets the SoftNight sky with no gradual change, unlike the fade of 4 used in
        // the Darkness stage.
        WeatherManager.FadeSky("SoftNight", 0);
        yield return Waiting(.1f);
    }

    //Use here corroutine to transit animations
    public override System.Collections.IEnumerator Staging()
    {
        // Yielding holds the script until Moses has walked twenty units left from his tent.
        yield return MoveManager.Moving(
                 nickname: "Moses",
                 dir: Vector3.left * 20);

        yield return DialogManager.Saying("Moses", "Preciso achar duas pedras...", "I need to find 2 rocks...");

        // The spots and iconId match the two TabletRock items generated in Initializing. The
        // "Collecting" string names the method below, so renaming that method must be matched
        // here.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
            nickname: "Moses",
            spotsScenario: "MountSinaiEntrance",
            labelbra: "Tabletes", labelusa: "Tablets",
            spots: new[] { "MiriamTent", "AaraoTent" },
            iconId: "TabletRock",
            removeLocationOnComplete: true,
            oncompletecoroutine: "Collecting",
            helpbra: "Ache duas pedras para levar a Monte Sinai", helpusa: "Find 2 Rocks to take to Mount Sinai");

        yield return DialogManager.Saying("Moses", "Pronto agora irei subir o monte!", "Alright! Just to blimb the mount now!");

        // The fire appears at Sarsa on MountSinaiTop before the climb starts, so it is already
        // burning at one of the spots the move below heads for.
        EffectManager.SpawnEffect("FireLarge", spot: "Sarsa", spotScenario: "MountSinaiTop");

        SoundManager.PlayAudio("Fire");

        // This is the last step of Staging, so the stage's script finishes once this yield returns
        // with Moses at the listed MountSinaiTop spots.
        yield return MoveManager.GameplayMoving(
                  nickname: "Moses",
                  spots: new[] { "MiddleStreetTent", "Sarsa" },
                  spotsScenario: "MountSinaiTop",
                  destArea: 8,
                  helpbra: "Vá ao topo do Monte Sinai", helpusa: "Go to the top Mount Sinai");
    }

    /// <summary>
    /// Staging reaches this routine only through the "Collecting" string in its task call. Moses
    /// turns toward the nearest TabletRock, speaks and plays the pick-up animation. He then gets a
    /// tablet through AddItemOtherwise, which takes SingleTabletRock as the item and
    /// DoubleTabletRock as the other choice.
    /// </summary>
    System.Collections.IEnumerator Collecting()
    {
        yield return MoveManager.Looking(
            nickname: "Moses",
            nearestItemPos: "TabletRock");

        yield return DialogManager.Saying(
            "Moses", "Achei!", "Found it!");

        yield return ItemManager.CapturingAnimation(
              itemName: "TabletRock",
              nickname: "Moses");

        ItemManager.AddItemOtherwise(
                      nickname: "Moses",
                      item: "SingleTabletRock",
                      otherwiseItem: "DoubleTabletRock");

        yield return Waiting(1f);
    }
}
