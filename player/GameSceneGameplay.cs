using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's gameplay: every controller under GameplayManager's parentControllers,
    /// hidden until its gameplay starts (J8).</summary>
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

        static void BuildGameplayParts(Transform game)
        {
            var gameplay = Get<GameplayManager>(game);
            gameplay.parentControllers = UI("Controllers", gameplay.transform).transform;
            foreach (Type controller in gameplayControllers)
                UI(controller.Name, gameplay.parentControllers, controller).SetActive(false);
        }

        static void FinishGameplayParts(Transform game)
        {
            var actionBar = Get<ActionBarController>(game);
            actionBar.gameObject.AddComponent<Image>();
            actionBar.actionBar.gameObject.AddComponent<Image>();
        }
    }
}
