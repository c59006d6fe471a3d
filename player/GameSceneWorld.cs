using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's world: moving, the camera, the minimap and the world view.</summary>
    public static partial class Scenes
    {
        static void BuildWorldParts(Transform game)
        {
            var minimap = Get<MinimapManager>(game);
            minimap.mobileUI = UI("MobileUI", minimap.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            minimap.minimap = UI("MiniMap", minimap.mobileUI.transform, typeof(MapCanvasController)).GetComponent<MapCanvasController>();
            Transform cardinals = UI("Cardials", UI("MapInner", minimap.minimap.transform).transform).transform;
            foreach (string side in new[] { "North", "South", "West", "East" })
                UI(side, cardinals, typeof(Text));
            // The minimap's camera looks down only while the minimap shows.
            minimap.cameraRT = UI("cameraRT", minimap.minimap.transform, typeof(Camera)).GetComponent<Camera>();

            // The world view: its window is the locations' layer, with its camera, back button and legend.
            var worldView = Get<WorldViewManager>(game);
            worldView.worldMapLocationController = UI("worldMap", worldView.transform, typeof(WorldViewLocations)).GetComponent<WorldViewLocations>();
            worldView.worldMap = worldView.worldMapLocationController.gameObject;
            worldView.worldMapLocationController.locationUIPrefab = Engine.BuildPrefab("WorldViewLocationUI", typeof(RectTransform), typeof(WorldViewLocationUI)).GetComponent<WorldViewLocationUI>();
            worldView.worldMapCameraController = UI("worldMapCamera", worldView.worldMap.transform, typeof(WorldViewCamera)).GetComponent<WorldViewCamera>();
            worldView.windowLegend = UI("windowLegend", worldView.worldMap.transform);

            // The map of where a stage takes place: a marker for each Location, and its name.
            var worldMap = Get<WorldMapManager>(game);
            worldMap.worldMap = UI("worldMap", worldMap.transform, typeof(Image));
            worldMap.markersParent = UI("markersParent", worldMap.worldMap.transform).transform;
            foreach (Location location in Enum.GetValues(typeof(Location)))
                if (location != Location.None) UI(location.ToString(), worldMap.markersParent, typeof(Image));
            worldMap.locationText = UI("locationText", worldMap.worldMap.transform, typeof(Text)).GetComponent<Text>();

            // The nickname over the controlled character.
            var moves = Get<MoveManager>(game);
            moves.movementUI = UI("movementUI", moves.transform, typeof(MovementUI)).GetComponent<MovementUI>();
            moves.movementUI.nicknamesController = UI("nicknamesController", moves.movementUI.transform, typeof(NicknamesController)).GetComponent<NicknamesController>();
            moves.movementUI.nicknamesController.nearNicknames = new List<Text> { UI("nickname", moves.movementUI.nicknamesController.transform, typeof(Text)).GetComponent<Text>() };
        }

        static void FinishWorldParts(Transform game)
        {
            Get<CameraManager>(game).myCamera.tag = "MainCamera";
            var moves = Get<MoveManager>(game);
            moves.moveDestinationArea.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            UnityEngine.Object.DestroyImmediate(moves.moveDestinationArea.particlesPrefab.gameObject);
            moves.moveDestinationArea.particlesPrefab = Engine.BuildPrefab("PathMoveArea", typeof(PathMoveArea), typeof(SphereCollider), typeof(ParticleSystem)).GetComponent<PathMoveArea>();
            moves.moveDestinationArea.particlesPrefab.sphereCollider.isTrigger = true;
            foreach (MobileInputUI joystick in game.GetComponentsInChildren<MobileInputUI>(true))
                if (joystick.GetComponent<Image>() == null) joystick.gameObject.AddComponent<Image>();
            // Off a phone the move stick reads W/A/S/D and the arrows; the camera's, the right mouse drag.
            moves.movementUI.movementMobileInputUI.useAWSD = moves.movementUI.movementMobileInputUI.useArrows = true;
            var camera = Get<CameraManager>(game);
            camera.cameraUI.rotateMobileInputUI.useMouseClickDelta = true;
            UnityEngine.Object.DestroyImmediate(camera.marksController.markPrefab.gameObject);
            camera.marksController.markPrefab = Engine.BuildPrefab("Mark", typeof(ArrowAnimation), typeof(SpriteRenderer)).GetComponent<ArrowAnimation>();

            // The minimap's buttons sit beside it, with the one that opens the world view; the world
            // view's back button sits in its window.
            var minimap = Get<MinimapManager>(game);
            var worldView = Get<WorldViewManager>(game);
            minimap.showMinimap.transform.SetParent(minimap.mobileUI.transform, false);
            minimap.hideMinimap.transform.SetParent(minimap.mobileUI.transform, false);
            var worldViewButton = UI("worldViewButton", minimap.mobileUI.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            worldViewButton.onClick.AddListener(() => WorldViewManager.instance.Show());
            worldView.backButton.transform.SetParent(worldView.worldMap.transform, false);

            // Hidden until the scripts show them: the move and camera controls, the minimap and the world maps.
            foreach (Component hidden in new Component[] { moves.moveDestinationArea, moves.movementUI.movementMobileInputUI,
                moves.movementUI.nicknamesController, moves.charactersNearPlayer, camera.cameraUI.rotateMobileInputUI,
                minimap.minimap, minimap.hideMinimap })
                hidden.gameObject.SetActive(false);
            worldView.worldMap.SetActive(false);
            Get<WorldMapManager>(game).worldMap.SetActive(false);
        }
    }
}
