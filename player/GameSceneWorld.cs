using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's world: moving, the camera, the minimap and the world view (J10, J11).</summary>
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
        }

        static void FinishWorldParts(Transform game)
        {
            Get<CameraManager>(game).myCamera.tag = "MainCamera";
            var moves = Get<MoveManager>(game);
            moves.moveDestinationArea.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            Object.DestroyImmediate(moves.moveDestinationArea.particlesPrefab.gameObject);
            moves.moveDestinationArea.particlesPrefab = Engine.BuildPrefab("PathMoveArea", typeof(PathMoveArea), typeof(SphereCollider), typeof(ParticleSystem)).GetComponent<PathMoveArea>();
            moves.moveDestinationArea.particlesPrefab.sphereCollider.isTrigger = true;
            foreach (MobileInputUI joystick in game.GetComponentsInChildren<MobileInputUI>(true))
                if (joystick.GetComponent<Image>() == null) joystick.gameObject.AddComponent<Image>();
            // Off a phone the move stick reads W/A/S/D and the arrows; the camera's, the right mouse drag.
            moves.movementUI.movementMobileInputUI.useAWSD = moves.movementUI.movementMobileInputUI.useArrows = true;
            Get<CameraManager>(game).cameraUI.rotateMobileInputUI.useMouseClickDelta = true;
            // Hidden until the scripts show them: the move UI, the minimap and the world map.
            foreach (Component hidden in new Component[] { moves.moveDestinationArea, moves.movementUI.movementMobileInputUI,
                moves.movementUI.nicknamesController, moves.charactersNearPlayer, Get<MinimapManager>(game).minimap })
                hidden.gameObject.SetActive(false);
            Get<WorldViewManager>(game).worldMap.SetActive(false);
        }
    }
}
