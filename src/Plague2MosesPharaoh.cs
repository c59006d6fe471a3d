/*
 * Scripts Moses' second audience with the Pharaoh. Moses, Miriam and AaraoWithStaff are spawned
 * together at FarPharaoh. Staging then chains a player move to the Pharaoh, dialog, a scenario
 * command that brings the guards near him, a scroll search in the PharaohChamber, a return to
 * Miriam, and the plague gameplay. Each gameplay step is awaited, so every objective must finish
 * before the next dialog starts.
 */
using System.Collections;
using UnityEngine;

public class Plague2MosesPharaoh : Stage {
	public Plague2MosesPharaoh () { }

    public override string StartChunk
    {
        get { return GameProgress.StagesNames.PharaohPalace; }
    }

    public override DataLocalized GetTitle
    {
        get{ return new DataLocalized("A Segunda Praga", "The Second Plague"); }
    }

    public override DataLocalized GetAbout
    {
        get{ return new DataLocalized("Depois da primeira Praga Moisés tenta convencer o faraó", "After the first plague Moses tries to convince the Pharaoh"); }
    }

	public override IEnumerator Initializing ()
	{
        // The three names and three Vector2 values are given in the same order: Moses (0, 0),
        // Miriam (-2, 0) and AaraoWithStaff (3, -3).
        CharacterManager.SpawnMultiple ("", "", new string[] {
            CharactersNames.Moses, CharactersNames.Miriam, 
            "AaraoWithStaff" }, "", "", false, null, "", null, "", 0, "", null, null, "", "", "", "FarPharaoh", GameProgress.StagesNames.PharaohPalace, "",
            new Vector3(), null, new Vector2[] { new Vector2(0,0), new Vector2(-2f,0), new Vector2(3, -3) }, new Vector3(), 0, 0, false, false, null, Vector3.forward, null, new Vector3(), "", null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 0, new Vector3());

        CameraManager.SetCamSettings (-1f, -1f, false, false, false);
        yield return Waiting (0.1f);
	}

    public override IEnumerator Staging ()
	{
        yield return NarrativeManager.Narrative ("Exôdo. 7:14–24", "Exodus 7:14–24");
        // The player moves Moses to the NearPharaoh spot in the palace. The trailing strings are
        // the Portuguese and English instructions.
        yield return MoveManager.GameplayMoving (0, null, CharactersNames.Moses, null, "", "", "", "NearPharaoh", GameProgress.StagesNames.PharaohPalace, "", null, new Vector3(),new Vector3(),
            null, null, null, "", "", null, "", null, null, 8f, "Mova próximo ao Faraó", "Move near Pharaoh");

        // The Look call is not awaited, so Moses turns toward the Pharaoh while the dialog begins.
        MoveManager.Look (null, CharactersNames.Moses, null, "", "", null, null, "", new Vector3(), null, false, null, GameProgress.CharactersNames.Pharaoh, "", "", "", new Vector3(), new Vector3());

        yield return DialogManager.SayingSequence(new string[]{
            CharactersNames.Moses, "Olá Faraó, mais uma vez venho aqui.","Pharaoh! Once more I come here.",
            CharactersNames.Moses, "Deixai o meu povo ir para que sirva nosso Deus!","Let my people go, so that they may worship our Lord!",
            GameProgress.CharactersNames.Pharaoh, "Você acha que esse truque com rio vermelho irá me enganar?","Wont change my mind this trick with river painted red",
            GameProgress.CharactersNames.Pharaoh, "Volte Ao Seu Povo!", "Go back to your home!"
        });

        // The camera is set on Moses before the guard command runs, and the scene waits for that
        // command to finish.
        CameraFollow.CamFollow (false, null, CharactersNames.Moses);
        yield return ScenarioManager.Executing (GameProgress.StagesNames.PharaohPalace, CommandExecution.MovingGuardsNearPharaoh);

        yield return DialogManager.SayingSequence (new string[]{
            CharactersNames.Moses, "Mais uma Vez Aviso que a segunda praga irá vir.", "I advise you one more plague wil come to egypt.", 
            CharactersNames.Moses, "Deixa ir meu povo para servimos nosso Deus.", "Let my people go Pharaoh.",
            GameProgress.CharactersNames.Pharaoh, "Já falei e não volto atrás, minha palavra é Lei!","I already decided and I won't change my mind."
        });

        yield return DialogManager.Saying (GameProgress.CharactersNames.Moses, "Preciso achar o pergaminho da Segunda Praga!", "I need to find the scroll for the second plague!");
        // The Plague2 scroll is placed at the Bed spot in the PharaohChamber. Moses must find it
        // before his ready line plays.
        yield return FindItem.GameplayFindItem( GameProgress.CharactersNames.Moses, GameProgress.Items.Plague2, true,true, GameProgress.Scenarios.Bed, GameProgress.StagesNames.PharaohChamber, new Vector3(), new Vector3(),
             null, "Ache o pergaminho da Segunda Praga no quarto real.", "Find the scroll for the Second Plague at Pharaoh's Chamber.");
        yield return DialogManager.Saying(GameProgress.CharactersNames.Moses, "Pronto é chegada a hora!", "Now I am ready!");

        // This time the move target is Miriam's character rather than a named spot.
        yield return MoveManager.GameplayMoving (0, null, CharactersNames.Moses, null, CharactersNames.Miriam, "", "", "", "", "", null, new Vector3(),new Vector3(),
            null, null, null, "", "", null, "", null, null, 8f, "Volte para Miriam e Aarão", "Come back to Miriam and Aarao");

        CameraFollow.CamFollow (false, null, CharactersNames.Moses);
        // Moses then steps back * 4, which is (0, 0, -4) in world space.
        yield return MoveManager.Moving (0, null, false, "", "", CharactersNames.Moses, new Vector3(), null, null, "", null, "", "", "", "", "", "", "", "", "",
            new Vector3(), "", "", "", "", -1, new Vector3(), 0, Vector3.back * 4, Space.World, null, null, false, false, false, 2f);


        // The plague gameplay runs with 1 and is awaited before the frog warning is narrated.
        yield return The10Plagues.GameplayPlagues (1);

        yield return NarrativeManager.Narrative ("Se recusares deixá-lo ir, ferirei com râs todo o território.", "If you refuse to let them go, I will plague your whole country with frogs.");
        yield return DialogManager.Saying(CharactersNames.Moses, "Sim senhor", "Sir!");
        // Moses raises his hand. The waits of 2, 2 and 3 seconds let
        // the confirm sound and the dark theme play out before the scene ends.
        CharacterManager.GestureStart (CharactersNames.Moses, null, "", "", null, null, null, GesturesNames.RaiseHand);
        yield return Waiting (2f);

        SoundManager.PlayAudio (AudiosNames.Confirm, null, 0.5f, -1);
        yield return Waiting (2f);
        SoundManager.PlayBackground (AudiosNames.DarkTheme);
        yield return Waiting (3f);
	}
}
