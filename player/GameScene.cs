using System;
using System.Linq;
using UnityEngine;

namespace Pilgrimage.Player
{
    public static partial class Scenes
    {
        /// <summary>The Game scene: the root Game (the canvas and event hub) holding every manager on a
        /// child named after it; each area of the game then adds the parts its scripts find by name or
        /// keep as templates, the stand-in fills the references, and each area finishes its parts
        /// (components beside them, what starts hidden).</summary>
        static void BuildGame()
        {
            Transform game = UI("Game", null, typeof(Game)).transform;
            foreach (Type manager in new[]
            {
                typeof(StageManager), typeof(PlaybackManager), typeof(CharacterManager), typeof(MoveManager), typeof(CameraManager),
                typeof(ScenarioManager), typeof(DialogManager), typeof(NarrativeManager), typeof(SoundManager), typeof(ItemManager),
                typeof(EffectManager), typeof(IconManager), typeof(InteractionManager), typeof(MinimapManager), typeof(WorldViewManager),
                typeof(WorldMapManager), typeof(NotificationManager), typeof(StatisticsManager), typeof(GameplayManager),
                typeof(MenuManager), typeof(LoadingManager), typeof(WeatherManager), typeof(MagnifierManager),
            })
                UI(manager.Name, game, manager);
            game.GetComponentInChildren<CharacterManager>().actions = typeof(CharacterAction).Assembly.GetTypes()
                .Where(t => typeof(CharacterAction).IsAssignableFrom(t) && t != typeof(CharacterAction) && !t.IsAbstract)
                .Select(t => (CharacterAction)ScriptableObject.CreateInstance(t)).ToList();

            BuildTalkParts(game);
            BuildGameplayParts(game);
            BuildMenuParts(game);
            BuildWorldParts(game);
            BuildEffectsParts(game);
            Engine.FillSerializedReferences(game.gameObject);
            FinishTalkParts(game);
            FinishGameplayParts(game);
            FinishMenuParts(game);
            FinishWorldParts(game);
            FinishEffectsParts(game);
        }

        static T Get<T>(Transform game) where T : Component => game.GetComponentInChildren<T>(true);
    }
}
