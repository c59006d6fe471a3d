/*
 * Defines the street leading to the Pharaoh's palace: a title, two guards and a man near the well
 * spawned in GenerateCharacters, copper coins placed in GenerateItems, and a transparency setup in
 * Start. GenerateItems and Start call their base versions first and then add work for this chunk.
 * ShowingRedWater is a coroutine that shows a red water prop under the well, grows it and points
 * the camera at it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PharaohHall : ScenarioChunk
{
    public PharaohHall() { }

    public override DataLocalized GetTitle => new DataLocalized("Rua para Palácio do Faraó", "Street to Pharaoh's Palace");

    /// <summary>
    /// As an IEnumerator, its body runs only when driven as a coroutine. It enables the
    /// "Well/RedRiver" prop, scales it up over eight times the fast-mode modifier in seconds, has
    /// the camera follow it, and then holds for 4 seconds unless fast mode is on.
    /// </summary>
    IEnumerator ShowingRedWater()
    {
        var redLagoonWater = ScenarioManager.GetProp("PharaohHall", "Well/RedRiver");
        redLagoonWater.gameObject.SetActive(true);
        // iTween.ScaleFrom animates from the given zero scale back to the prop's current scale at
        // a linear ease, so the water appears to grow out of nothing.
        iTween.ScaleFrom(redLagoonWater, iTween.Hash("scale", Vector3.zero, "time", PlaybackManager.GetFastModeModifier * 8f, "easetype", iTween.EaseType.linear));
        CameraFollow.CamFollow(false, null, string.Empty, redLagoonWater.transform, 0, false, false, false);
        // In fast mode no wait is yielded, so the coroutine finishes right after starting the
        // animation, which keeps running for its own scaled duration.
        if (!Singleton<PlaybackManager>.instance.fastMode)
            yield return new WaitForSeconds(4f);
    }

    public override void GenerateCharacters()
    {
        string recipe = "Guard";
        // look is reused for the second guard, so it is reassigned before that spawn.
        Vector3 look = Vector3.left;
        {
            // The left guard stands at the "GuardLeft" anchor, facing left.
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Não apronte estamos de olho!", "Don't mess around, we are watching you!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
      string.Empty, default(Vector3), null, string.Empty, "GuardLeft", "PharaohHall", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, new Vector3(), default(Vector2), 0f, 0f, 0f, null, look, false, true, true, 1f, true, new Vector3(), "PharaohHall", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
        {
            recipe = "Guard";
            look = Vector3.right;
            // recipe is set to the same "Guard" value again, and only look changes, turning this
            // guard at the "GuardRight" anchor to face right, opposite the left guard.
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Treinamos para ficar horas parado!", "We train every day to stay here idle!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
      string.Empty, default(Vector3), null, string.Empty, "GuardRight", "PharaohHall", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty,
      string.Empty, string.Empty, string.Empty, false, new Vector3(), default(Vector2), 0f, 0f, 0f, null, look, false, true, true, 1f, true, new Vector3(), "PharaohHall", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
        {
            recipe = "EgyptianMan";
            // Back by 12 and right by 4 from the "Well" anchor, the (4, 0, -12) offset.
            Vector3 offset = (Vector3.back * 12f) + (Vector3.right * 4f);

            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty,
      string.Empty, null, null, null, null, null, null, "Você viu meu gato?", "Did you see my cat?", string.Empty, string.Empty, string.Empty, string.Empty,
      string.Empty, string.Empty, "Ache ele por favor! Seu nome é Bero", "Help me please! His name is Bero", string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3)
      , null, string.Empty, "Well", "PharaohHall", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty,
      string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, new Vector3(),
      true, true, true, 1f, true, new Vector3(), "PharaohHall", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
    }

    public override void GenerateItems()
    {
        base.GenerateItems();
        // Spawns "CoinCopper" items relative to the "Well" anchor of this chunk, after the base
        // class has generated its own items.
        ItemManager.GenerateMultipleItems("CoinCopper", null, new Vector3(), Vector3.back * 5f, "Well", "PharaohHall", null, string.Empty, string.Empty, string.Empty, "PharaohHall", null,
        Vector3.back * 3f, 0f, 0f, true, true, true, 3);
    }

    public override void Start()
    {
        base.Start();
        // Runs after base.Start so the base setup happens first, then sets up transparency for
        // "Temple" in this chunk with the value 100, the "ToPharaohPalace" name and a forward
        // vector of 40 units.
        ScenarioManager.SetupTransparency("Temple", "PharaohHall", 100f, new Vector3(), "ToPharaohPalace", "PharaohHall", Vector3.forward * 40f, 0f, 0.5f);
    }
}
