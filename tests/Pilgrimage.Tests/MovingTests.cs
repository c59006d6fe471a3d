/*
 * Exercises walking and the camera through the GameWorldTest helpers and Engine's simulated input.
 * Keys held for a number of frames move the controlled character along the camera's forward and
 * right axes. The walk ends when MoveManager stops controlling near Destination, and the camera
 * then turns panoramic. Other tests steer by the screen's destination line, check the destination
 * offset, and scale camera turning by the control setting. They also hand a navmesh-driven
 * character back to the player and hide the camera and movement UI during a talk.
 */
using System;
using System.Linq;
using Pilgrimage.Player;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The keys walk the controlled character; the camera follows it in the saved view mode,
    /// zooms with the wheel, turns with a right-button drag and turns panoramic when the walk ends;
    /// the player's screen tells where the destination is.
    /// </summary>
    public class MovingTests : GameWorldTest
    {
        [Fact]
        public void TheKeysWalkTheCharacterToItsDestinationWithTheCameraFollowing()
        {
            // Saved before ControlPitra, so the camera starts in third person.
            SettingsGame.SetCamViewMode(CamViewMode.ThirdPerson);
            Character pitra = ControlPitra();
            Transform camera = CameraManager.GetCam.transform;
            Assert.Equal(CamViewMode.ThirdPerson, CameraManager.instance.currentCamViewMode);
            Assert.Same(pitra.transform, CameraFollow.instance.target);

            Input.Scroll(2f);
            Engine.Frame();
            Assert.True(CameraZoom.instance.distance < 8f);

            Vector3 start = pitra.transform.position;
            Input.PressKey(KeyCode.W, 10);
            Input.PressKey(KeyCode.A, 10);
            Engine.RunSeconds(0.4f);
            Vector3 walked = pitra.transform.position - start;
            // W with A walks forward and to the left: more than one unit along the camera's
            // forward and more than one unit against its right.
            Assert.True(Vector3.Dot(walked, CameraManager.instance.forward) > 1f && Vector3.Dot(walked, CameraManager.instance.right) < -1f);
            Assert.True(Vector3.Distance(camera.position, pitra.transform.position) < 12f);
            Assert.True(MoveManager.IsControlling);

            Input.PressKey(KeyCode.UpArrow, 30);
            Input.PressKey(KeyCode.LeftArrow, 30);
            // RunUntil returns false if control isn't released within its limit, which fails the
            // test.
            Assert.True(Engine.RunUntil(() => !MoveManager.IsControlling, 60));
            Assert.True(Vector3.Distance(pitra.transform.position, Destination) < 9f);
            Assert.Equal(CamViewMode.Panoramic, CameraManager.instance.currentCamViewMode);
        }

        [Fact]
        public void WalkingByTheScreensDestinationLineReachesTheDestination()
        {
            ControlPitra();
            // At most 20 steps; the loop also stops as soon as the walk ends and control is
            // released.
            for (int step = 0; step < 20 && MoveManager.IsControlling; step++)
            {
                // destination: A ahead, B right
                string[] line = ScreenLines().Single(l => l.StartsWith("destination: ")).Split(' ');
                int ahead = int.Parse(line[1]), right = int.Parse(line[3]);
                // Presses the key for the larger axis: W or S for ahead, D or A for right; for
                // example ahead 12 and right -3 press W for 0.5 s.
                Program.Run("key " + (Math.Abs(ahead) > Math.Abs(right) ? (ahead > 0 ? "W" : "S") : (right > 0 ? "D" : "A")) + " 0.5");
            }
            Assert.False(MoveManager.IsControlling);
            Assert.True(Vector3.Distance(MoveManager.instance.GetLastCurrentCharacter.transform.position, Destination) < 9f);
        }

        [Fact]
        public void AnOffsetMovesTheWalksDestinationByItsLengthOnce()
        {
            Character pitra = SpawnPitra();
            MoveManager.instance.StartCoroutine(MoveManager.GameplayMoving(character: pitra, spot: "NearPharaoh", spotScenario: "PharaohPalace", offset: Vector3.right * 4f));
            Engine.RunSeconds(1.2f);
            Vector3 area = MoveManager.instance.moveDestinationArea.transform.position;
            // A 4-unit offset to the right shifts the destination area by 4 in x only, checked to
            // one decimal place; z stays the destination's.
            Assert.Equal(Destination.x + 4f, area.x, 1);
            Assert.Equal(Destination.z, area.z, 1);
        }

        [Fact]
        public void ARightButtonDragTurnsTheCameraAsFarAsTheSettingsControlCamSays()
        {
            float Turn(float controlCam)
            {
                SettingsGame.SetControlCam(controlCam);
                ControlPitra();
                float before = CameraFollow.instance.yRot;
                Program.Run("turn 200");
                return CameraFollow.instance.yRot - before;
            }

            float turned = Turn(2f);
            Assert.True(turned > 10f);
            // Turning scales with the control setting: 2.8 is 1.4 times 2, so the same drag of 200
            // must turn 1.4 times as far.
            Assert.Equal(1.4f * turned, Turn(2.8f), 1);
        }

        [Fact]
        public void ACharacterThatWalkedAScriptedRouteCanThenBeWalkedByThePlayer()
        {
            Character pitra = SpawnPitra();
            pitra.StartCoroutine(pitra.movement.movementNavmesh.MovingAgentDir(Vector3.back * 10f));
            // The scripted walk must end with the navmesh agent stopped before Control hands the
            // character to the player.
            Assert.True(Engine.RunUntil(() => !pitra.movement.movementNavmesh.IsNavmeshRunning, 90));
            Control(pitra);

            Vector3 start = pitra.transform.position;
            Input.PressKey(KeyCode.W, 10);
            Engine.RunSeconds(0.4f);
            // More than 2 units in 0.4 s shows that the keys move a character the navmesh drove
            // before.
            Assert.True(Vector3.Distance(pitra.transform.position, start) > 2f);
        }

        [Fact]
        public void TalkingHidesTheCameraControlWithTheMoveStickUntilTheTalkEnds()
        {
            Character pitra = ControlPitra();
            Character aarao = CharacterManager.Spawn(recipe: "Aarao", position: pitra.transform.position + Vector3.right * 3f, interaction_bra: "Olá", interaction_usa: "Hello");
            Assert.True(CameraUI.instance.IsShowingUI);

            InteractionManager.instance.Talk(aarao.GetComponent<NPCDialog>());
            Engine.RunSeconds(0.6f);
            Assert.False(CameraUI.instance.IsShowingUI || MoveManager.instance.movementUI.IsShowingUI);
            Assert.True(Engine.RunUntil(() => CameraUI.instance.IsShowingUI && MoveManager.instance.movementUI.IsShowingUI, 600));
        }
    }
}
