/*
 * Defines a Stage that plays the tenth-plague scene in the PharaohPalace chunk. Initializing
 * places Moses, Miriam and Aarao and sets the camera. Staging then runs the scene as one coroutine
 * of narration, guided moves, dialogue, two scroll searches and sky and sound changes. Each yield
 * return waits for its routine to finish before the next step, so line order is play order. The
 * calls that are not yielded run alongside the steps that follow. Text comes in pairs, Portuguese
 * first and English second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plague10Moses : Stage
    {
        public Plague10Moses() { }

        /// <summary>
        /// Initializing also passes this value as spotScenario, so changing it moves where the
        /// characters spawn.
        /// </summary>
        public override string StartChunk { get { return "PharaohPalace"; } }

        public override DataLocalized GetTitle
        {
            get
            {
                return new DataLocalized("A Décima Praga", "The tenth Plague");
            }
        }

        public override DataLocalized GetAbout
        {
            get
            {
                return new DataLocalized("Depois da nona praga moisés faz seu último pedido ao faraó", "One last time moses talk with Pharaoh");
            }
        }


        /// <summary>
        /// Spawning and the camera call are not yielded. Only the 0.2 second wait at the end holds
        /// the coroutine before Staging can begin.
        /// </summary>
        public override IEnumerator Initializing()
        {
            // The three offset_arrayxz entries pair by index with the names: Moses, Miriam,
            // AaraoWithStaff.
            CharacterManager.SpawnMultiple(recipes: new string[]
            {
                "Moses", "Miriam", "AaraoWithStaff"
            }, spot: "FarPharaoh", spotScenario: StartChunk,
            offset: default,
            offset_arrayxz: new Vector2[]
            {
                Vector2.zero, new Vector2(3, 0), new Vector2(-3, -2)
            }, look: Vector3.forward);

            // The -1 value is passed as it stands to the camera settings.
            CameraManager.SetCamSettings(fov: -1);

            yield return Waiting(0.2f);
        }

        public override IEnumerator Staging()
        {
            yield return NarrativeManager.Narrative(bra: "Ainda uma praga trarei sobre o Egito e Faraó vos deixara ir",
       usa: "There will be loud wailing throughout Egypt",
       duration: 5);


            // Because this is yielded, the dialogue below starts only after this move routine
            // ends. helpbra and helpusa are the hint text in each language.
            yield return MoveManager.GameplayMoving(spot: "NearPharaoh", spotScenario: "PharaohPalace", destArea: 8,
                helpbra: "Vá Falar com o Faraó", helpusa: "Move near Pharaoh", nickname: "Moses");

            // The arguments are read as flat triples of speaker, Portuguese line and English line.
            // Adding a line means adding all three, or the pairing shifts.
            yield return DialogManager.SayingSequence(
                         "Moses", "Deixai o meu povo ir para que sirva nosso Deus!", "Let my people go Pharaoh",
                         "Moses", "A meia noite sairei pelo meio do Egito.", "About midnight our lord will go throughout Egypt.",
                         "Pharaoh", "Mostrem a saída para ele!", "Show him the exit! I have enough problems already");


            // Runs the guard movement before the next sequence, in which Guard_0 and Guard_1
            // speak.
            yield return ScenarioManager.Executing("PharaohPalace", "MovingGuardsNearPharaoh");

            yield return DialogManager.SayingSequence
                ("Moses",
                "Todos os primogênitos do Egito morrerão.",
                "Every firstborn son in Egypt will die.",
                "Moses",
                "Desde o primogênito do príncipe de Faraó até o primogênito da serva.",
                "From the firstborn son of Pharaoh, who sits on the throne, to the firstborn of the slave girl",
                "Guard_0", "Senhor tem certeza Faraó?", "Are you sure Pharaoh?",
                "Guard_1", "Nosso povo já sofreu muito.", "Our people already suffered too much.",
                "Pharaoh", "Não! Minha palavra é lei aqui!", "No! I don't go back with my word!");


            yield return DialogManager.Saying("Moses", "Preciso achar o primeiro pergaminho da Décima Praga!", "I need to find the first scroll for the Ten plague!");

            // The two scroll searches run one after the other from the same spot. Their positions
            // mirror each other across x, at (-6, 0, -25) and (6, 0, -25).
            yield return FindItem.GameplayFindItem("Moses", "Plague10Part1", true, true,
            "FarPharaoh", "PharaohPalace", new Vector3(-6, 0, -25),
            helpbra: "Ache o pergaminho da Décima na Plantação do Faraó.",
            helpusa: "Find the scroll for the Tenth Plague at Phraoh's Plantations.");

            yield return DialogManager.Saying("Moses", "Preciso achar o segundo pergaminho da Décima Praga!", "I need to find the second scroll for the Ten plague!");

            yield return FindItem.GameplayFindItem("Moses", "Plague10Part2", true, true,
            "FarPharaoh", "PharaohPalace", new Vector3(6, 0, -25),
            helpbra: "Ache o pergaminho da Décima na Plantação do Faraó.",
            helpusa: "Find the scroll for the Tenth Plague at Phraoh's Plantations.");


            yield return DialogManager.Saying("Moses", "Estou Pronto!", "I am ready!");

            // The target here is Miriam's nickname, not a named spot. Looking then turns Moses
            // toward her before they speak.
            yield return MoveManager.GameplayMoving(toNickname: "Miriam", destArea: 8,
                helpbra: "Junte-se a Miriam e Aarão", helpusa: "Move near Miriam and Aarao", nickname: "Moses");
            yield return MoveManager.Looking(nickname: "Moses", toNickname: "Miriam");



            yield return DialogManager.SayingSequence(
            "Moses",
            "Miriam vá para nosso povo e avise sobre a Décima Praga",
            "Miriam go to our people and warn them about the tenth plague",
            "Miriam",
            "Entendido!",
            "Ok!");

            // This move is not yielded, so Miriam keeps walking 50 units along Vector3.back during
            // the 2 second wait and the lines after it.
            MoveManager.Move( nickname: "Miriam",
                dir: Vector3.back * 50);

            yield return Waiting(2);

            yield return DialogManager.Saying("Moses", "É chegada a hora", "It is time");

            // Passes 9 as it stands. Moses raises his hand only after this plague routine has
            // finished.
            yield return The10Plagues.GameplayPlagues(9);

            // The gesture is started without waiting. The 2 second wait below lets it play before
            // the sound cue.
            CharacterManager.GestureStart("Moses", gesture: "RaiseHand");

            yield return Waiting(2);


            SoundManager.PlayAudio(id: "Confirm", volume: 0.5f);

            // The sky fade and the background music are not yielded. The 5 second wait below keeps
            // the scene still while they run.
            WeatherManager.FadeSky(skyId: "SoftNight", time: 10);

            SoundManager.PlayBackground(id: "DarkTheme");

            yield return Waiting(5);

            yield return DialogManager.Saying("Aarao", "Já está anoitecendo...", "It is already getting dark...");


            // Aarao turns to face Vector3.back first, so the move below heads the way he is
            // facing.
            MoveManager.Look(nickname: "Aarao",
                        dir: Vector3.back);

            // The call is not awaited, so the scene goes on to the
            // next line of dialogue while Aarao is still walking.
            MoveManager.Move(nickname: "Aarao",
                dir: Vector3.back * 3);




            yield return DialogManager.Saying("Aarao", "Espero que a Miriam consiga...", "I hope Miriam succeed...");


            // Holds the scene for 3 more seconds after the last line, then Staging ends.
            yield return Waiting(3);


        }
    }
