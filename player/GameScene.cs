using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    public static partial class Scenes
    {
        static readonly Type[] gameplayControllers =
        {
            typeof(ActionBarController), typeof(AvoidObstaclesController), typeof(ChaseController), typeof(ChoiceController),
            typeof(CompleteMultipleTasksController), typeof(ConstructionController), typeof(DirectionAvoidObstaclesController),
            typeof(DirectionController), typeof(DragDropController), typeof(FightController), typeof(FindItem),
            typeof(PushController), typeof(ShootTargetController), typeof(SwipeController), typeof(TalkToPeopleController),
            typeof(The10Plagues),
        };

        /// <summary>The Game scene: the root Game (the canvas and event hub) holding every manager on a
        /// child named after it (the parts each manager references come as its children), then the
        /// parts of the scene that the scripts find by name, on their own object or as hidden templates.</summary>
        static void BuildGame()
        {
            Transform game = UI("Game", null, typeof(Game)).transform;
            T Manager<T>() where T : Component => UI(typeof(T).Name, game, typeof(T)).GetComponent<T>();

            Manager<StageManager>();
            Manager<PlaybackManager>();
            var characters = Manager<CharacterManager>();
            characters.actions = typeof(CharacterAction).Assembly.GetTypes()
                .Where(t => typeof(CharacterAction).IsAssignableFrom(t) && t != typeof(CharacterAction) && !t.IsAbstract)
                .Select(t => (CharacterAction)ScriptableObject.CreateInstance(t)).ToList();
            var moves = Manager<MoveManager>();
            var cameras = Manager<CameraManager>();
            Manager<ScenarioManager>();
            Manager<DialogManager>();
            Manager<NarrativeManager>();
            var sounds = Manager<SoundManager>();
            sounds.soundDatas = Resources.LoadAll<SoundData>("Sounds").ToList();
            Manager<ItemManager>();
            Manager<EffectManager>();
            Manager<IconManager>();
            var interaction = Manager<InteractionManager>();
            Transform talkButtons = UI("ButtonsParent", interaction.transform).transform;
            for (int i = 0; i < 3; i++)
                UI("TalkButton" + i, talkButtons, typeof(Image), typeof(Button)).GetComponent<Button>().targetGraphic = talkButtons.GetChild(i).GetComponent<Image>();
            var minimap = Manager<MinimapManager>();
            minimap.mobileUI = UI("MobileUI", minimap.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            minimap.minimap = UI("MiniMap", minimap.mobileUI.transform, typeof(MapCanvasController)).GetComponent<MapCanvasController>();
            Transform cardinals = UI("Cardials", UI("MapInner", minimap.minimap.transform).transform).transform;
            foreach (string side in new[] { "North", "South", "West", "East" })
                UI(side, cardinals, typeof(Text));
            Manager<WorldViewManager>();
            Manager<WorldMapManager>();
            var notifications = Manager<NotificationManager>();
            notifications.scrollPrefab = UI("Scroll", notifications.transform, typeof(Image));
            UI("Text", notifications.scrollPrefab.transform, typeof(Text));
            UI("Icon", notifications.scrollPrefab.transform, typeof(Image));
            var statistics = Manager<StatisticsManager>();
            var gameplay = Manager<GameplayManager>();
            gameplay.parentControllers = UI("Controllers", gameplay.transform).transform;
            foreach (Type controller in gameplayControllers)
                UI(controller.Name, gameplay.parentControllers, controller).SetActive(false);
            var menu = Manager<MenuManager>();
            Manager<LoadingManager>();
            var weather = Manager<WeatherManager>();
            Manager<MagnifierManager>();
            UI("ErrorReporter", game, typeof(Button), typeof(ErrorReporter));
            UI("PerfomanceReporter", game, typeof(Button), typeof(PerfomanceReporter));

            Engine.FillSerializedReferences(game.gameObject);
            cameras.myCamera.tag = "MainCamera";
            moves.moveDestinationArea.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            UnityEngine.Object.DestroyImmediate(moves.moveDestinationArea.particlesPrefab.gameObject);
            moves.moveDestinationArea.particlesPrefab = Engine.BuildPrefab("PathMoveArea", typeof(PathMoveArea), typeof(SphereCollider), typeof(ParticleSystem)).GetComponent<PathMoveArea>();
            moves.moveDestinationArea.particlesPrefab.sphereCollider.isTrigger = true;
            sounds.backgroundMusic.gameObject.AddComponent<AudioSource>();
            statistics.fpsCounter.gameObject.AddComponent<Text>();
            statistics.performanceCounter.gameObject.AddComponent<Text>();
            foreach (MobileInputUI joystick in game.GetComponentsInChildren<MobileInputUI>(true))
                if (joystick.GetComponent<Image>() == null) joystick.gameObject.AddComponent<Image>();
            // Hidden until the scripts show them: the move UI, the minimap, the narrative title,
            // the world map, the dialog box, the notification template, the menus and the weather.
            foreach (Component hidden in new Component[] { moves.moveDestinationArea, moves.movementUI.movementMobileInputUI,
                moves.movementUI.nicknamesController, moves.charactersNearPlayer, minimap.minimap,
                game.GetComponentInChildren<NarrativeManager>().titleBackground, game.GetComponentInChildren<DialogManager>().dialogBox,
                menu.inventoryPanel, menu.settingsGame, weather.rainEffect, weather.hailEffect, weather.lightningEffect })
                hidden.gameObject.SetActive(false);
            game.GetComponentInChildren<WorldViewManager>().worldMap.SetActive(false);
            notifications.scrollPrefab.SetActive(false);
        }
    }
}
