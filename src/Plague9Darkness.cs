/*
 * Scripts a port stage in which a Hebrew worker gathers scattered parchments while the ninth
 * plague falls. Initializing scatters Parchment items over the Points spot arrays of both the
 * north and south port scenarios, then spawns the worker and a guard at the north entrance.
 * Staging plays the guard's briefing, sends him off and runs a collection task that calls
 * Collecting by name on completion and Darkness by name on reaching half. Afterwards the worker
 * must reach the south entrance, where he walks out while the camera stops following. Darkness
 * dims the sky and adds a light that follows him.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plague9Darkness : Stage
{
    public override string StartChunk => "EgyptPortNorth";

    public override DataLocalized GetTitle => new DataLocalized("Escuridão", "Darkness");
    public override DataLocalized GetAbout => new DataLocalized(string.Empty, string.Empty);

    public override System.Collections.IEnumerator Initializing()
    {
        // Both calls use the same recipe and a zero point and offset, and differ only in scenario,
        // so the papers to collect span the north and south halves of the port.
        ItemManager.GenerateMultipleItems(recipe: "Parchment", point: new Vector3(0, 0, 0), offset: new Vector3(0, 0, 0), spotArray: "Points", spotArrayScenario: "EgyptPortNorth", interactable: false);
        ItemManager.GenerateMultipleItems(recipe: "Parchment", point: new Vector3(0, 0, 0), offset: new Vector3(0, 0, 0), spotArray: "Points", spotArrayScenario: "EgyptPortSouth", interactable: false);

        // The worker is spawned from the HebrewManBlack recipe but is addressed as "Hebrew" in
        // every later dialog, move and light call.
        CharacterManager.Spawn(recipe: "HebrewManBlack", look: Vector3.left, spotScenario: "EgyptPortNorth", spot: "Entrance");
        // The guard is spawned two units right and three back from the Hebrew, so both
        // are visible for the opening talk.
        CharacterManager.Spawn(recipe: "Guard", look: Vector3.left, offset: Vector3.right * 2 + Vector3.back * 3, spotScenario: "EgyptPortNorth", spot: "Entrance");

        CameraManager.SetCamSettings(-1f, -1f, false, false, false, false);

        yield return Waiting(.2f);
    }

    //Use here corroutine to transit animations
    public override System.Collections.IEnumerator Staging()
    {
        // The whole briefing plays out before the guard moves or the task begins.
        yield return DialogManager.SayingSequence(
            "Guard", "Seu primeiro dia de trabalho então", "First day of work",
            "Guard", "Tem uns documentos espalhados no porto, preciso que ache-os", "There are documents that I need you to find",
            "Guard", "Tome cuidado pra não se perder, é um POUCO desorganizado lá", "Take care to not get lost, it is a LITTLE desorganized there",
            "Guard", "Faraó precisa desses papéis, ele está atrasado com as entregas com todas essas pragas", "Pharaoh need these papers, he is already late with shipments due the plagues",
            "Hebrew", "Certo", "Okay");


        // The yield holds the stage until the guard has walked off, so the collection task begins
        // with him out of the way.
        yield return MoveManager.Moving(nickname: "Guard", dir: Vector3.right * 30);
        // oncompletecoroutine and onreachhalfcoroutine name the Collecting and Darkness routines of
        // this class; renaming either method must be matched here.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
            nickname: "Hebrew",
            toItemPoints: "Parchment",
            labelbra: "Papéis", labelusa: "Papers",
            iconId: "Scroll",
            hideMoveAtEnd: true,
            oncompletecoroutine: "Collecting",
            onreachhalfcoroutine: "Darkness",
            helpbra: "Ache os papéis perdidos no porto da cidade do Faraó.", helpusa: "Find the lost papers at port of Pharaoh's city.");

        // This runs only once the collection task's yield has returned.
        yield return DialogManager.SayingSequence(
            "Hebrew", "Pronto! Todos os papéis coletados!", "All papers collected!",
            "Hebrew", "Só preciso sair na saída ao Sul agora!", "I just need to exit through the South path");

        // The exit target is the Entrance spot of EgyptPortSouth, not the north entrance where the
        // worker was spawned.
        yield return MoveManager.GameplayMoving(
           nickname: "Hebrew",
           spot: "Entrance",
           spotScenario: "EgyptPortSouth",
           destArea: 8,
           helpbra: "Saia do porto através da entrada sul.", helpusa: "Exit the port through the south entrance.");

        // This move is not yielded, so the forty-unit walk right starts and the script goes on at
        // once. The camera stop and the two-second wait below therefore happen while he is still
        // walking off.
        MoveManager.Move(nickname: "Hebrew",
            dir: Vector3.right * 40);

        CameraFollow.CamStopFollow();

        yield return Waiting(2f);
    }

    /// <summary>
    /// The task calls this routine by name. It turns the worker toward the nearest Parchment before
    /// his line and the capture animation, then pauses one second.
    /// </summary>
    System.Collections.IEnumerator Collecting()
    {
        yield return MoveManager.Looking(
            nickname: "Hebrew",
            nearestItemPos: "Parchment");

        yield return DialogManager.Saying(
            "Hebrew", "Mais um papel!", "One more!");

        yield return ItemManager.CapturingAnimation(
              itemName: "Parchment",
              nickname: "Hebrew");

        yield return Waiting(1f);
    }

    System.Collections.IEnumerator Darkness()
    {
        yield return NarrativeManager.Narrative(
            "Trevas Paíraram sobre todo o Egito por três dias",
            "Darkness covered all Egypt for three days");

        // This fade is not yielded, so the change to DarkNight over a time of 4 continues during
        // the dialog that follows.
        WeatherManager.FadeSky(
            skyId: "DarkNight",
            time: 4);

        yield return DialogManager.SayingSequence(
           "Hebrew", "Onde está o sol?!", "Where is the sun?!",
           "Hebrew", "Não exergo nada na minha frente", "Daylight become night!");
        yield return NarrativeManager.Narrative(
            "Uma escuridão cobre todo o Egito",
            "Darkness take most of Egypt");

        // The light is added only after the sky has gone dark; followTarget keeps it five
        // units above the Hebrew as he moves.
        SpotLightController.AddLight("DarknessPlague",
            toNicknameTarget: "Hebrew",
            offset: Vector3.up * 5,
            followTarget: true);

        yield return NarrativeManager.Narrative(
            "Mas o Senhor cobre o seu povo com luz",
            "But The Lord cover hebrew people with light");
    }
}
