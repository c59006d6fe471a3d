using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pilgrimage.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Each gameplay, in normal mode, from the Game scene with a stage's characters: the right
    /// input wins it, a loss shows the try-again panel and its button starts the attempt over.
    /// </summary>
    public class GameplayTests : EngineTest
    {
        /// <summary>
        /// Filled by the handler PlayStage adds: one entry per raised event, read from its "event"
        /// value. Tests take events.Count first when only later events matter.
        /// </summary>
        readonly List<string> events = new List<string>();
        /// <summary>
        /// Set only by Ending, so it stays false in tests that use PlayStage without Play.
        /// </summary>
        bool done;

        /// <summary>Loads the Game scene on a stage, as the title screen does, and runs it until
        /// <paramref name="ready"/>; skipping, as the game's playback switches do, its talk, waits,
        /// walks and camera moves but none of its other gameplays.</summary>
        void PlayStage(string stage, Func<bool> ready, int frames = 3000)
        {
            Scenes.RegisterAll();
            // Finds the chapter holding a stage whose class name matches; a name found in no
            // chapter gives -1, and the indexing on the next line then throws.
            int chapter = StageManager.chapters.FindIndex(c => c.stages.Any(s => s.GetType().Name == stage));
            StagePersistence.SetPersistentLastPlayedChapter(chapter);
            // The stage index is counted within its chapter, and these persisted values choose
            // where the Game scene starts.
            StagePersistence.SetPersistentLastPlayedStage(StageManager.chapters[chapter].stages.FindIndex(s => s.GetType().Name == stage));
            SceneManager.LoadScene("Game");
            // PlaybackManager must appear within 10 frames of the load, or the test fails here.
            Assert.True(Engine.RunUntil(() => PlaybackManager.instance != null, 10));
            // Subscribed after the load, so events raised before this frame are not recorded.
            GameplayManager.instance.onEventRaisedCallback += hash => events.Add(hash.Get("event", string.Empty));
            var p = PlaybackManager.instance;
            // Every listed skip is switched on, so talk, waits, walks, camera moves, map, sky,
            // loading and notifications pass at once. Gameplays with no flag here still run and
            // stop the stage.
            p.skipMove = p.skipGameplayMoving = p.skipMoving = p.skipLooking = p.skipCamFollowing = p.skipDialog = p.skipNarrative = p.skipWaiting
                = p.skipCamMovement = p.skipCamLooking = p.skipShowingMap = p.skipFadingSky = p.skipLoading = p.skipNotification = true;
            // The condition is checked each frame, up to 3000 frames unless a count is given.
            Assert.True(Engine.RunUntil(ready, frames));
            // Only gameplay moving is switched back on once the stage is ready; the other skips
            // stay on.
            p.skipGameplayMoving = false;
        }

        /// <summary>A stage with its characters spawned, stopped before its scene runs, and a gameplay
        /// started the way the stage's scene starts it.</summary>
        void Play(string stage, string character, IEnumerator gameplay)
        {
            PlayStage(stage, () => CharacterManager.FindCharacter(character) != null);
            // Stopping the stage's coroutines halts its scene, so the gameplay started next is the
            // only one running. It runs on StageManager, as the stage's scene would run it.
            StageManager.instance.StopAllCoroutines();
            StageManager.instance.StartCoroutine(Ending(gameplay));
        }

        IEnumerator Ending(IEnumerator gameplay)
        {
            // Yielding the enumerator waits for the whole gameplay, including any retries after a
            // loss, before done is set.
            yield return gameplay;
            done = true;
        }

        static void Click(Component c)
        {
            EventSystem.Click(c.gameObject);
            // One frame after the click lets its handlers' results show.
            Engine.Frame();
        }

        static void Tap(Button button, int times)
        {
            for (int i = 0; i < times; i++)
            {
                Click(button);
                // Each tap takes three frames in all; Tap(button, 5) runs 15 frames.
                Engine.RunFrames(2);
            }
        }

        /// <summary>A walk up to something, as the character's own steps would take it there.</summary>
        static void Walk(Character who, Transform to)
        {
            Vector3 from = who.transform.position;
            // Twenty steps of i / 20 move the character a twentieth of the way each frame, from
            // 1/20 to exactly the target at i = 20. The three frames after that let the game react
            // to the arrival.
            for (int i = 1; i <= 20; i++)
            {
                who.transform.position = Vector3.Lerp(from, to.position, i / 20f);
                Engine.Frame();
            }
            Engine.RunFrames(3);
        }

        static void Swipe(Vector2 direction)
        {
            // Each queued mouse step is used in one frame: pressed at (400, 300), still held 60
            // pixels along, then released 150 pixels along. For Vector2.up that is (400, 360) and
            // then (400, 450). The fourth frame follows the release.
            var start = new Vector2(400f, 300f);
            Input.QueueMouse(start, true);
            Input.QueueMouse(start + direction * 60f, true);
            Input.QueueMouse(start + direction * 150f, false);
            Engine.RunFrames(4);
        }

        static TryAgainPanel TryAgain => GameplayManager.instance.tryAgainPanel;

        [Fact]
        public void ActionBarTapsWinAndALossShowsTryAgainUntilItsButtonRetries()
        {
            Play("PillarsOfFire", "Moses", CharacterManager.Actioning("action", "PushNearFire"));
            var bar = ActionBarController.instance;
            Assert.True(bar.actionButton.gameObject.activeInHierarchy);
            // Before any tap, only the start event has been raised.
            Assert.Equal(new[] { "OnStartGameplay" }, events.Where(e => e.Contains("Gameplay")));

            Engine.RunSeconds(3f);
            Assert.False(TryAgain.IsShowing);
            // No tap comes, so the loss falls between 3 and 5 seconds into the gameplay.
            Engine.RunSeconds(2f);
            Assert.True(TryAgain.IsShowing);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Tentar Novamente", TryAgain.tryAgainButtonText.text);
            // These five taps land while the try-again panel is up and time is stopped.
            Tap(bar.actionButton, 5);

            Click(TryAgain.tryAgainButton);
            Engine.RunSeconds(0.5f);
            Assert.False(TryAgain.IsShowing);
            Assert.Equal(1f, Time.timeScale);
            // Precision 1 rounds both values to one decimal place, so a fill of 0.24 passes as
            // 0.2.
            Assert.Equal(0.2f, bar.actionBar.fillAmout, 1);

            // Twenty-four more taps, with 1.5 seconds after them, finish the gameplay.
            Tap(bar.actionButton, 24);
            Engine.RunSeconds(1.5f);
            Assert.True(done);
            Assert.False(bar.gameObject.activeSelf);
            // The win leaves the second fire effect standing, and the gameplay events are exactly
            // one start and one end.
            Assert.True(EffectManager.Exists("Fire_2"));
            Assert.Equal(new[] { "OnStartGameplay", "OnEndGameplay" }, events.Where(e => e.Contains("Gameplay")));
        }

        [Fact]
        public void AChoiceEndsOnlyOnTheRightAnswer()
        {
            Play("Plague4Moses", "Moses", The10Plagues.GameplayPlagues(3));
            Engine.RunSeconds(0.5f);
            var choice = ChoiceController.instance;
            Assert.Equal("Escolha corretamente a próxima Praga", choice.title.text);
            ChoiceUI[] answers = choice.buttonsParent.GetComponentsInChildren<ChoiceUI>();
            // Sorted with an ordinal comparison, the labels are checked as a set, whatever order
            // the buttons have.
            Assert.Equal(new[] { "Animais Doentes", "Moscas", "Piolhos" }, answers.Select(a => a.text.text).OrderBy(t => t, StringComparer.Ordinal));

            Click(answers.First(a => a.text.text == "Piolhos"));
            Engine.RunSeconds(2f);
            // A wrong answer neither ends the choice nor shows the try-again panel.
            Assert.False(done);
            Assert.False(TryAgain.IsShowing);

            Click(answers.First(a => a.text.text == "Moscas"));
            Engine.RunSeconds(2f);
            Assert.True(done);
            Assert.False(choice.gameObject.activeSelf);
        }

        [Fact]
        public void SwipesInTheShownDirectionsWinAndAWrongOneStartsOverFromTheFirst()
        {
            var gestures = new[] { GestureType.SwipeUp, GestureType.SwipeLeft, GestureType.SwipeDown };
            Play("TheManna", "Moses", SwipeController.GameplaySwipe(gestures: gestures));
            var swipe = SwipeController.instance;
            Engine.RunSeconds(0.6f);
            // The sprite's name shows which gesture is asked for next.
            Assert.Equal("SwipeUp", swipe.graphics.sprite.name);
            Swipe(Vector2.up);
            Engine.RunSeconds(0.6f);
            Assert.Equal("SwipeLeft", swipe.graphics.sprite.name);

            // Down is the wrong answer while SwipeLeft is shown, so after 2.5 seconds the
            // try-again panel gives its direction message.
            Swipe(Vector2.down);
            Engine.RunSeconds(2.5f);
            Assert.Equal("Direção incorreta", TryAgain.tryAgainText.text);
            Click(TryAgain.tryAgainButton);
            Engine.RunSeconds(1f);
            // The retry asks for the sequence from its first gesture again.
            Assert.Equal("SwipeUp", swipe.graphics.sprite.name);
            Swipe(Vector2.up);
            Engine.RunSeconds(0.6f);
            Assert.Equal("SwipeLeft", swipe.graphics.sprite.name);
            Swipe(Vector2.left);
            Engine.RunSeconds(0.6f);
            Assert.Equal("SwipeDown", swipe.graphics.sprite.name);
            // The gameplay has not ended before the third correct swipe.
            Assert.DoesNotContain("OnEndGameplay", events);
            Swipe(Vector2.down);
            Engine.RunFrames(2);

            // After a loss the game then asks for the gestures once more, from its narration on.
            Assert.Equal(new[] { "OnStartGameplay", "OnEndGameplay" }, events.Where(e => e.Contains("Gameplay")).Take(2));
        }

        [Fact]
        public void TheFifthSwipeAtTheRedSeaRaisesItsMiddleWater()
        {
            // Ten swipes are asked for, with CloseRedSea tied to 40 percent of the progress; five
            // correct swipes reach 50 percent.
            Play("EgyptiansArrivingAtRedSea", "Moses", SwipeController.GameplaySwipe(10, onprogress40percentcoroutine: "CloseRedSea"));
            CameraFollow.CamFollow(false, nickname: "Moses");
            Transform water = ScenarioManager.GetProp("RedSeaMiddle", "Waters/Middle").transform;
            Engine.RunSeconds(0.6f);
            // The middle water's height is taken once the gameplay has shown its first gesture, as
            // the base for the rise.
            float lowered = water.position.y;
            var directions = new Dictionary<string, Vector2> { { "SwipeUp", Vector2.up }, { "SwipeDown", Vector2.down }, { "SwipeLeft", Vector2.left }, { "SwipeRight", Vector2.right } };
            for (int i = 0; i < 5; i++)
            {
                // Each swipe goes the way the shown sprite names, so all five are correct.
                Swipe(directions[SwipeController.instance.graphics.sprite.name]);
                Engine.RunSeconds(0.6f);
            }
            Assert.True(water.position.y > lowered + 0.5f);
        }

        [Fact]
        public void LawsDraggedOntoSlotsAreScoredAndConfirmEndsTheSorting()
        {
            Play("The10NewLaws", "Moses", DragDropController.DragDropGameplay());
            var dragDrop = DragDropController.instance;
            for (int i = 0; i < 10; i++)
            {
                // Waits up to 100 frames for a law that is being dragged, on its way back home and
                // in no slot.
                Assert.True(Engine.RunUntil(() => dragDrop.currentDrag != null && dragDrop.currentDrag.moveHome && !dragDrop.currentDrag.IsInASlot(), 100));
                Draggable law = dragDrop.currentDrag;
                int slot = law.transform.GetSiblingIndex();
                // Each law goes to the slot at its sibling index, except the first, which is moved
                // one slot on, wrapping 9 to 0. This is the one misplaced law in the nine-of-ten
                // score below.
                if (i == 0) slot = (slot + 1) % 10;
                // The drag goes from the law's own position to the slot's, and one frame lets the
                // drop set the law's slot.
                EventSystem.Drag(law.gameObject, law.transform.position, dragDrop.slots[slot].transform.position);
                Engine.Frame();
                Assert.Same(dragDrop.slots[slot], law.mySlot);
            }
            // Confirm appears once all ten laws are placed.
            Assert.True(Engine.RunUntil(() => dragDrop.confirm.gameObject.activeInHierarchy, 100));

            // Confirm is pressed three times with waits between: the first press shows the score,
            // and the last finishes the gameplay.
            Click(dragDrop.confirm);
            Engine.RunSeconds(2.5f);
            Assert.Equal("9 corretas de 10", dragDrop.results.GetComponentInChildren<Text>().text);
            Click(dragDrop.confirm);
            Engine.RunSeconds(1.5f);
            Click(dragDrop.confirm);
            Engine.RunSeconds(0.5f);
            Assert.True(done);
            Assert.False(dragDrop.gameObject.activeSelf);
        }

        [Fact]
        public void ATaskIsDoneNearItsTargetWithTheActionKey()
        {
            // The two targets lie 10 units along x and along z from the point, each with a 2-unit
            // radius.
            var offsets = new[] { new Vector2(10f, 0f), new Vector2(0f, 10f) };
            Play("MosesFarmHarvesting", "Moses", CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
                "Moses", point: new Vector3(300f, 0f, 150f), offset_arrayxz: offsets, labelbra: "Plantas", labelusa: "Plants", radius: 2f, iconId: "Plant"));
            var tasks = CompleteMultipleTasksController.instance;
            Character moses = CharacterManager.FindCharacter("Moses");
            Engine.RunSeconds(1f);
            Assert.Equal("0/2 Plantas", tasks.counter.text);

            // Pressing the action key away from every target counts nothing.
            Input.PressKey(KeyCode.Space);
            Engine.RunFrames(2);
            Assert.Equal("0/2 Plantas", tasks.counter.text);
            for (int i = 0; i < offsets.Length; i++)
            {
                // The first target still present in the list is the next one to reach.
                Walk(moses, tasks.targets.First(t => t != null).transform);
                // Being within a target's radius makes the action graphics interactable.
                Assert.True(tasks.graphics.interactable);
                Input.PressKey(KeyCode.Space);
                Engine.RunFrames(2);
            }
            Engine.RunSeconds(1f);

            Assert.Equal("2/2 Plantas", tasks.counter.text);
            Assert.True(done);
            // Once the tasks are done, the player no longer controls Moses.
            Assert.False(MoveManager.IsControlling);
        }

        [Fact]
        public void ConstructionStepsThroughThePropsAndFinishesOnYes()
        {
            Play("ConstructingTabernacle", "Moses", ConstructionController.Construting("MountSinaiTabernacle",
                new[] { "Columns", "Walls" }, new[] { "Pilares Externos", "Paredes Externas" }, new[] { "Outside Pillars", "Outside Walls" }));
            var construction = ConstructionController.instance;
            Engine.RunSeconds(1f);
            Assert.Equal("Pilares Externos", construction.labelItem.text);

            // Each click on next shows the following prop's label.
            Click(construction.buttonNextItem);
            Assert.Equal("Paredes Externas", construction.labelItem.text);
            // Next on the last item asks to finish instead of moving on.
            Click(construction.buttonNextItem);
            Engine.RunSeconds(0.5f);
            Assert.Equal("Terminar Construção?", construction.confirmTitle.text);
            Click(construction.confirmNo);
            Engine.RunSeconds(0.5f);
            Assert.False(construction.confirmFinishPanel.IsShowing);
            // No closes the question and stays on the second item, index 1.
            Assert.Equal(1, construction.currentItem);

            // Next on the last item asks again, and Yes ends the construction.
            Click(construction.buttonNextItem);
            Engine.RunSeconds(0.5f);
            Click(construction.confirmYes);
            Engine.RunSeconds(2f);
            Assert.True(done);
            Assert.False(construction.gameObject.activeSelf);
        }

        [Fact]
        public void TouchingAnObstacleLosesAndTheRetryStartsFromTheBeginning()
        {
            PlayStage("Plague2Frogs", () => AvoidObstaclesController.instance.gameObject.activeSelf);
            // Events raised before the escape starts are left out of the final check.
            int before = events.Count;
            Character pharaoh = CharacterManager.FindCharacter("Pharaoh");
            Vector3 start = pharaoh.transform.position;
            // Walking the Pharaoh into Frog_1 loses the escape.
            Walk(pharaoh, CharacterManager.FindCharacter("Frog_1").transform);
            Engine.RunSeconds(2.5f);
            Assert.Equal("O Faraó tocou no sapo e morreu de nojo", TryAgain.tryAgainText.text);

            Click(TryAgain.tryAgainButton);
            Engine.RunSeconds(0.5f);
            // The retry puts the Pharaoh back exactly where the escape started.
            Assert.Equal(start, pharaoh.transform.position);
            // Reaching Guard_0 ends the escape without touching a frog.
            Walk(pharaoh, CharacterManager.FindCharacter("Guard_0").transform);
            // The frogs the Pharaoh dodged are still there once the escape ends.
            Assert.True(Engine.RunUntil(() => !AvoidObstaclesController.instance.gameObject.activeSelf, 30));
            Engine.Frame();
            Assert.True(CharacterManager.FindCharacter("Frog_1") != null);
            Engine.RunSeconds(1f);
            Assert.False(AvoidObstaclesController.instance.gameObject.activeSelf);
            Assert.Contains("OnEndGameplay", events.Skip(before));
        }

        [Fact]
        public void TheArrowKeysSteerTheBabyDownTheRiverToItsEnd()
        {
            PlayRiver();
            int before = events.Count;
            var direction = GameplayManager.Get<DirectionController>();
            // Seven right presses, 0.3 seconds apart, steer the basket to where right can no
            // longer be pressed, while left still can.
            for (int i = 0; i < 7; i++)
            {
                Input.PressKey(KeyCode.RightArrow);
                Engine.RunSeconds(0.3f);
            }
            Assert.False(direction.rightButton.interactable);
            Assert.True(direction.leftButton.interactable);

            // The ride then runs to its end within 1500 frames without a loss.
            Assert.True(Engine.RunUntil(() => !direction.gameObject.activeSelf, 1500));
            Assert.False(TryAgain.IsShowing);
            Assert.Contains("OnEndGameplay", events.Skip(before));
        }

        [Fact]
        public void TheMagnifierLooksAtACharactersBoneAndHides()
        {
            PlayStage("BurningBushFirstMiracle", () => CharacterManager.FindCharacter("Moses") != null);
            StageManager.instance.StopAllCoroutines();
            // The magnifier shows Moses's LeftFoot with a field of view of 3, and its camera
            // starts at the main camera's position.
            MagnifierManager.MagnifierShow(3f, "Moses", "LeftFoot", direction: Vector3.down * 3f);
            Engine.Frame();
            var magnifier = MagnifierManager.instance;
            Assert.True(magnifier.lens.gameObject.activeInHierarchy);
            Assert.Equal(3f, magnifier.magnifierCamera.fieldOfView);
            Assert.Equal(CameraManager.GetCam.transform.position, magnifier.magnifierCamera.transform.position);

            // After the pop-out hide, the lens and the magnifier camera are both off.
            MagnifierManager.MagnifierHide(popOut: true);
            Engine.RunSeconds(0.5f);
            Assert.False(magnifier.lens.gameObject.activeSelf);
            Assert.False(magnifier.magnifierCamera.enabled);
        }

        // Gameplays that hung, or could not be won or lost by playing.

        [Fact]
        public void TapsPartTheSeaWithABoltCopiedFromTheRaysBetweenTwoFlashes()
        {
            Play("MosesPartingTheRedSea", "Moses", CharacterManager.Actioning("action", "PartingRedSea"));
            var bar = ActionBarController.instance;
            Assert.True(Engine.RunUntil(() => bar.actionButton.gameObject.activeInHierarchy, 300));
            // The rays are off, as between two flashes, when the second bolt is copied past half.
            LightningEffect.instance.SetWorld(false);
            // Fifteen taps reach the second constant bolt; the next fifteen finish the gameplay.
            Tap(bar.actionButton, 15);
            Assert.True(LightningEffect.ExistsConstantLightning("MosesLighting2"));
            // Both copies are shown, and the rays themselves are not.
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<LineRenderer>().Where(l => l.gameObject.activeInHierarchy).Select(l => l.transform.parent).Distinct().Count());

            Tap(bar.actionButton, 15);
            Assert.True(Engine.RunUntil(() => done, 600));
        }

        [Fact]
        public void ShotsAtTheGroundThrowRocksThatCountTheLocustsTheyHit()
        {
            Play("Plague8LocustsAtCity", "Hebrew", StageManager.Executing("Defeating"));
            var shoot = ShootTargetController.instance;
            // The rock shooting starts with the locust counter at 0 of 20.
            Assert.True(Engine.RunUntil(() => shoot.counter.text == "Insetos 0/20", 300));
            // Up to 40 action-key shots, 0.4 seconds apart; the loop stops as soon as the gameplay
            // is done.
            for (int i = 0; i < 40 && !done; i++)
            {
                Input.PressKey(KeyCode.Space);
                Engine.RunSeconds(0.4f);
            }
            Assert.Equal("Insetos 20/20", shoot.counter.text);
            Assert.True(done);
        }

        [Fact]
        public void EachTapSwatsTheNextFlyAndTheLastOneWins()
        {
            Play("Plague4Insects", "Hebrew", StageManager.Executing("Defeating"));
            var bar = ActionBarController.instance;
            Assert.True(Engine.RunUntil(() => bar.actionButton.gameObject.activeInHierarchy, 300));
            List<Transform> flies = EffectManager.GetNearestEffect(toNickname: "Hebrew", onlyBaseId: "Flies").GetComponent<FliesSystem>().GetFlies;
            // One tap per fly found near the Hebrew; after that every fly is hidden and the
            // gameplay is done.
            Tap(bar.actionButton, flies.Count);
            Engine.RunSeconds(1.5f);
            Assert.True(done);
            Assert.All(flies, fly => Assert.False(fly.gameObject.activeSelf));
        }

        [Fact]
        public void TapsFillTheMannaBarToAWin()
        {
            Play("TheManna", "Miriam", StageManager.Executing("Collecting"));
            var bar = ActionBarController.instance;
            Assert.True(Engine.RunUntil(() => bar.actionButton.gameObject.activeInHierarchy, 300));
            // Twenty taps fill the bar, and 2.5 seconds later the gameplay has ended.
            Tap(bar.actionButton, 20);
            Engine.RunSeconds(2.5f);
            Assert.True(done);
        }

        [Fact]
        public void TapsSendTheFlockNearestMiriamFlyingAtEachOfTheFour()
        {
            PlayStage("MealFromBirds", () => SwipeController.instance.gameObject.activeSelf);
            // The swipe gameplay is already showing when the stage stops, and this skip lets it
            // pass.
            PlaybackManager.instance.skipGameplaySwipe = true;
            var tasks = CompleteMultipleTasksController.instance;
            Assert.True(Engine.RunUntil(() => tasks.counter.text == "0/4 Comida", 3000));
            Character miriam = CharacterManager.FindCharacter("Miriam");
            var bar = ActionBarController.instance;
            for (int i = 0; i < 4; i++)
            {
                Walk(miriam, tasks.targets.First(t => t != null).transform);
                Input.PressKey(KeyCode.Space);
                Assert.True(Engine.RunUntil(() => bar.actionButton.gameObject.activeInHierarchy, 300));
                // The flock nearest Miriam is read before the taps, so each round checks the birds
                // of the place she reached.
                List<Transform> birds = ScenarioManager.GetNearestPropChild("Birds", "ValleyNorthEast", miriam.transform.position).GetChildren();
                // Thirteen taps send every bird in that flock flying, and control returns before
                // the next walk.
                Tap(bar.actionButton, 13);
                Assert.All(birds, bird => Assert.True(bird.GetComponent<Animator>().GetBool("flying")));
                Assert.True(Engine.RunUntil(() => MoveManager.IsControlling, 600));
            }
            Assert.Equal("4/4 Comida", tasks.counter.text);
        }

        [Fact]
        public void PapersWalkedOntoAreCollectedByTheTaskAndControlComesBack()
        {
            PlayStage("Plague9Darkness", () => CompleteMultipleTasksController.instance.counter.text == "0/6 Papéis");
            var tasks = CompleteMultipleTasksController.instance;
            Character hebrew = CharacterManager.FindCharacter("Hebrew");
            for (int i = 0; i < 6; i++)
            {
                Walk(hebrew, tasks.targets.First(t => t != null).transform);
                // Each paper is collected with the action key at its target, and control comes
                // back within 600 frames.
                Input.PressKey(KeyCode.Space);
                Engine.RunFrames(2);
                Assert.True(Engine.RunUntil(() => MoveManager.IsControlling, 600));
            }
            Assert.Equal("6/6 Papéis", tasks.counter.text);
            Assert.Contains("OnEndGameplay", events);
        }

        [Fact]
        public void APaintedDoorShowsItsMarkAndAfterTheGhostsCatchTheNextDoorLosesItsMarker()
        {
            PlayStage("Plague10GhostAtHebrews", () => CompleteMultipleTasksController.instance.counter.text.StartsWith("0/"));
            var tasks = CompleteMultipleTasksController.instance;
            Character miriam = CharacterManager.FindCharacter("Miriam");
            // The first door is painted, and its blood mark nearest Miriam is shown.
            Walk(miriam, tasks.targets[0].transform);
            Input.PressKey(KeyCode.Space);
            Engine.RunFrames(2);
            Assert.True(Engine.RunUntil(() => MoveManager.IsControlling, 600));
            Assert.True(ScenarioManager.GetNearestPropChild("BloodMarks", "HebrewVillage", miriam.transform.position).gameObject.activeSelf);

            // Walking into the ghost shows the try-again panel, and its button gives control back.
            Walk(miriam, CharacterManager.FindCharacter("Ghost").transform);
            Assert.True(Engine.RunUntil(() => TryAgain.IsShowing, 300));
            Click(TryAgain.tryAgainButton);
            Assert.True(Engine.RunUntil(() => MoveManager.IsControlling, 600));
            // The door painted after the retry loses its minimap marker, while the first door
            // keeps its marker.
            Walk(miriam, tasks.targets.First(t => t != null && t.name == "Target1").transform);
            Input.PressKey(KeyCode.Space);
            Engine.RunFrames(2);
            Assert.True(Engine.RunUntil(() => MoveManager.IsControlling, 600));
            Assert.False(MinimapManager.HasMarker("Target1"));
            Assert.True(MinimapManager.HasMarker("Target0"));
        }

        /// <summary>The river ride as the stage starts it, its wait played out: the basket has drifted
        /// out and turned downstream before the player steers.</summary>
        void PlayRiver()
        {
            PlayStage("MosesAtRiver", () => CharacterManager.FindCharacter("Miriam") != null);
            // The wait is played here, and the run waits up to 1000 frames for the steering
            // controls.
            PlaybackManager.instance.skipWaiting = false;
            Assert.True(Engine.RunUntil(() => GameplayManager.Get<DirectionController>().gameObject.activeSelf, 1000));
        }

        [Fact]
        public void SteeringTheBabyIntoAnAlligatorLosesAndTheRetryStartsTheRideOver()
        {
            PlayRiver();
            Character baby = CharacterManager.FindCharacter("Baby");
            Vector3 start = baby.transform.position;
            for (int i = 0; i < 3; i++)
            {
                // Three left presses, 0.3 seconds apart, move the baby 9 units down z, 3 per
                // press, checked to one decimal place.
                Input.PressKey(KeyCode.LeftArrow);
                Engine.RunSeconds(0.3f);
            }
            Assert.Equal(start.z - 9f, baby.transform.position.z, 1);
            Assert.True(Engine.RunUntil(() => TryAgain.IsShowing, 300));
            Assert.Equal("Jacaré Pegou o Bebê.", TryAgain.tryAgainText.text);

            Click(TryAgain.tryAgainButton);
            Engine.RunSeconds(0.5f);
            Assert.False(TryAgain.IsShowing);
            // The retry starts the ride over from the baby's first z position.
            Assert.Equal(start.z, baby.transform.position.z, 1);
        }

        [Fact]
        public void TheGuardsCatchMosesStandingStillAndRunningToTheFarShoreEscapesThem()
        {
            PlayStage("EgyptiansArrivingAtRedSea", () => CharacterManager.FindCharacter("Guard_0") != null);
            // Moves are played here rather than skipped, so the guards advance on Moses.
            PlaybackManager.instance.skipMove = PlaybackManager.instance.skipMoving = false;
            Assert.True(Engine.RunUntil(() => events.Contains("OnStartGameplay"), 3000));
            Character moses = CharacterManager.FindCharacter("Moses");
            Vector3 start = moses.transform.position;
            // Standing still, Moses is safe for 2.5 seconds and is caught within the next 300
            // frames.
            Engine.RunSeconds(2.5f);
            Assert.False(TryAgain.IsShowing);
            Assert.True(Engine.RunUntil(() => TryAgain.IsShowing, 300));
            Assert.Equal("Os Egípicios Alcançaram os hebreus", TryAgain.tryAgainText.text);

            Click(TryAgain.tryAgainButton);
            // The retry puts Moses back at once, one frame after the click.
            Assert.Equal(start, moses.transform.position);
            // W and D are held together for 600 frames, and the gameplay must end within those
            // frames without a loss.
            Input.PressKey(KeyCode.W, 600);
            Input.PressKey(KeyCode.D, 600);
            Assert.True(Engine.RunUntil(() => events.Contains("OnEndGameplay"), 600));
            Assert.False(TryAgain.IsShowing);
        }
    }
}
