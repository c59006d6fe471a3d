using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage where Moses gathers two tablet stones from the camp tents and climbs to the summit.
/// </summary>
public class ClimbingSinaiForNewLaws : Stage
{
    public override string StartChunk => "MountSinaiEntrance";

    public override DataLocalized GetTitle => new DataLocalized("Moisés sobe o Monte Sinai", "Moses Climb The Mount Sinai");
    public override DataLocalized GetAbout => new DataLocalized("Moisés sobe a monte Sinai para conversar com o senhor", "Moses have a special conversation in the mount");

    public override System.Collections.IEnumerator Initializing()
    {
        {
            // The camp prop is hidden with animation as the stage opens.
            ScenarioManager.SetPropActive(
               chunkId: "MountSinaiEntrance",
               relativeId: "HebrewCamp",
               active: false,
               animateObjects: true);

            CameraManager.SetCamSettings();

            // One tablet sits three units up at each tent; both spawn via the entrance chunk, with
            // no collider and layer off.
            ItemManager.GenerateItem(
                itemName: "TabletRock",
                targetPosition: Vector3.up * 3,
                chunkId: "MiriamTent",
                transitionChunkId: "MountSinaiEntrance",
                facingDirection: Vector3.zero,
                rotation: 0,
                positionY: 0,
                layer: false,
                collider: false);

            ItemManager.GenerateItem(
                   itemName: "TabletRock",
                   targetPosition: Vector3.up * 3,
                   chunkId: "AaraoTent",
                   transitionChunkId: "MountSinaiEntrance",
                   facingDirection: Vector3.zero,
                   rotation: 0,
                   positionY: 0,
                   layer: false,
                   collider: false);

            // Moses starts idle at his tent, then walks twenty units left in Staging.
            CharacterManager.Spawn(
                characterName: "Moses",
                facingDirection: Vector3.right,
                targetObject: "MosesTent",
                chunkId: "MountSinaiEntrance",
                movePosition: Vector3.left * 20,
                idle: true,
                currentSpeed: 1);
        }

        // Removes Moses' staff so he carries only the tablets on this stage.
        ItemManager.DestroyItem("Moses", "Staff");
        // A zero fade time sets the night sky at once, with no visible transition.
        WeatherManager.FadeSky("SoftNight", 0);
        yield return Waiting(.1f);
    }

    //Use here corroutine to transit animations
    public override System.Collections.IEnumerator Staging()
    {
        yield return MoveManager.Moving(
                 character: "Moses",
                 joyVector: Vector3.left * 20);

        yield return DialogManager.Saying("Moses", "Preciso achar duas pedras...", "I need to find 2 rocks...");

        // The task is bound to the two tent targets, matching the two tablets placed in
        // Initializing; Collecting runs for each one.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
            character: "Moses",
            chunkId: "MountSinaiEntrance",
            titles: new DataLocalized("Tabletes", "Tablets"),
            secondTargets: new[] { "MiriamTent", "AaraoTent" },
            timeLimit: 3,
            pickupMode: "TabletRock",
            hideOnFail: true,
            hideOnComplete: true,
            waitInventory: true,
            completedChunkId: "Collecting",
            goalDescription: DataLocalized.Construct("Ache duas pedras para levar a Monte Sinai", "Find 2 Rocks to take to Mount Sinai"));

        yield return DialogManager.Saying("Moses", "Pronto agora irei subir o monte!", "Alright! Just to blimb the mount now!");

        // The burning bush fire is spawned before the climb goal, so it is already burning when
        // Moses reaches the top.
        EffectManager.SpawnEffect("FireLarge", chunkId: "Sarsa", transitionChunkId: "MountSinaiTop");

        SoundManager.PlayAudio("Fire");

        yield return MoveManager.GameplayMoving(
                  character: "Moses",
                  titleChunk: new[] { "MiddleStreetTent", "Sarsa" },
                  targetChunk: "MountSinaiTop",
                  minimumDistance: 8,
                  title: DataLocalized.Construct("Vá ao topo do Monte Sinai", "Go to the top Mount Sinai"));
    }

    System.Collections.IEnumerator Collecting()
    {
        yield return MoveManager.Looking(
            character: "Moses",
            item: "TabletRock");

        yield return DialogManager.Saying(
            "Moses", "Achei!", "Found it!");

        yield return ItemManager.CapturingAnimation(
              itemName: "TabletRock",
              characterTwo: "Moses");

        // Adds SingleTabletRock on the first pickup, otherwise DoubleTabletRock, so after both
        // tents the inventory shows the pair.
        ItemManager.AddItemOtherwise(
                      character: "Moses",
                      itemName: "SingleTabletRock",
                      anotherItem: "DoubleTabletRock");

        yield return Waiting(1f);
    }
}
