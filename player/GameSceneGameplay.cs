/*
 * Builds the gameplay half of the Game scene by filling each controller's serialized fields with
 * objects made here, so the controllers find their panels, texts and buttons at run time.
 * BuildGameplayParts first takes the object UI returns for each type in gameplayControllers under
 * a new Controllers transform and deactivates it. It then wires the try-again panel and the
 * choice, task, swipe and shoot controllers, and passes the drag-drop and construction controllers
 * to their own builders. FinishGameplayParts must run after it, because it hides the panels
 * assigned here.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>The Game scene's gameplay: every controller under GameplayManager's parentControllers,
    /// hidden until its gameplay starts, with the parts its code finds or shows; the try-again panel
    /// and the magnifier.</summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Adding a type here gives it an object named after its class under Controllers, inactive
        /// from the start; the type itself is also passed to UI with the name.
        /// </summary>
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
            // parentControllers has to be set before the loop, which parents every controller
            // object to it.
            gameplay.parentControllers = UI("Controllers", gameplay.transform).transform;
            foreach (Type controller in gameplayControllers)
                UI(controller.Name, gameplay.parentControllers, controller).SetActive(false);

            // The try-again panel: its message and a button whose label it sets.
            gameplay.tryAgainPanel = UI("tryAgainPanel", gameplay.transform, typeof(TryAgainPanel)).GetComponent<TryAgainPanel>();
            // The label comes back through out straight into tryAgainButtonText; every other
            // NewButton caller here discards it with out _.
            gameplay.tryAgainPanel.tryAgainButton = NewButton("tryAgainButton", gameplay.tryAgainPanel.transform, out gameplay.tryAgainPanel.tryAgainButtonText);

            // The choice: a panel with the title and the answers' parent; each answer a button made from a prefab.
            var choice = Get<ChoiceController>(game);
            // choicePanel is assigned first because title and buttonsParent are parented to its
            // transform.
            choice.choicePanel = UI("choicePanel", choice.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            choice.title = UI("title", choice.choicePanel.transform, typeof(Text)).GetComponent<Text>();
            choice.buttonsParent = UI("buttonsParent", choice.choicePanel.transform).transform;
            // BuildPrefab gets RectTransform, Image, Button and ChoiceUI together, and
            // GetComponent then picks the ChoiceUI out of the result.
            choice.choicePrefab = Engine.BuildPrefab("ChoiceUI", typeof(RectTransform), typeof(Image), typeof(Button), typeof(ChoiceUI)).GetComponent<ChoiceUI>();

            // The tasks: the action button and the counter on the task panel.
            var tasks = Get<CompleteMultipleTasksController>(game);
            tasks.taskPanel = UI("taskPanel", tasks.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            // graphics is a full NewButton (Image, Button and child Text) whose label is thrown
            // away.
            tasks.graphics = NewButton("graphics", tasks.taskPanel.transform, out _);
            // counterBackground keeps the object UI returns, not its Image component.
            tasks.counterBackground = UI("counterBackground", tasks.taskPanel.transform, typeof(Image));
            tasks.counter = UI("counter", tasks.taskPanel.transform, typeof(Text)).GetComponent<Text>();

            var swipe = Get<SwipeController>(game);
            // One GestureGraphic per GestureType value, in enum order, each with a blank Sprite
            // named after its value, so a value X gives a sprite named "X"; a new enum value gets
            // an entry without any change here.
            swipe.gesturesGraphic = Enum.GetValues(typeof(GestureType)).Cast<GestureType>()
                .Select(g => new GestureGraphic { gestureType = g, sprite = new Sprite { name = g.ToString() } }).ToList();

            var shoot = Get<ShootTargetController>(game);
            shoot.panel = UI("panel", shoot.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            // graphics and counter hang under shoot.panel, not under the controller's own
            // transform.
            shoot.graphics = UI("graphics", shoot.panel.transform, typeof(Image)).GetComponent<Image>();
            shoot.counter = UI("counter", shoot.panel.transform, typeof(Text)).GetComponent<Text>();

            BuildDragDropParts(Get<DragDropController>(game));
            BuildConstructionParts(Get<ConstructionController>(game));
        }

        /// <summary>The ten laws to sort: a draggable (an Image with its Text) a line on the left, its slot
        /// (an Image) on the same line on the right; each new law comes in at the start point below.</summary>
        static void BuildDragDropParts(DragDropController dragDrop)
        {
            // panel is assigned first because draggablesParent, slotsParent, start, confirm and
            // results are all parented to it.
            dragDrop.panel = UI("panel", dragDrop.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            Transform panel = dragDrop.panel.transform;
            dragDrop.draggablesParent = UI("draggablesParent", panel).transform;
            dragDrop.slotsParent = UI("slotsParent", panel).transform;
            // The length of TenLawsTablets.usaLaws sets the row count, not a fixed ten.
            for (int i = 0; i < TenLawsTablets.usaLaws.Length; i++)
            {
                // The cast assumes the object carrying the Image has a RectTransform; a plain
                // Transform would throw InvalidCastException.
                var draggable = (RectTransform)UI("Law" + i, dragDrop.draggablesParent, typeof(Image)).transform;
                UI("Text", draggable, typeof(Text));
                var slot = (RectTransform)UI("Slot" + i, dragDrop.slotsParent, typeof(Image)).transform;
                // The chained assignment gives draggable and slot the same 300 x 40 size; rows are
                // 40 high and 50 apart, which leaves a 10-unit gap.
                draggable.sizeDelta = slot.sizeDelta = new Vector2(300f, 40f);
                // Row i sits at y = 225 - 50i, so row 0 is at 225 and row 9 at -225; draggables
                // sit at x = -350 and slots mirror them at 350.
                draggable.anchoredPosition = new Vector2(-350f, 225f - 50f * i);
                slot.anchoredPosition = new Vector2(350f, 225f - 50f * i);
            }
            dragDrop.start = UI("start", panel).transform;
            // At y = -300 the start point lies 75 below the tenth row at -225.
            dragDrop.start.localPosition = new Vector3(0f, -300f, 0f);
            dragDrop.confirm = NewButton("confirm", panel, out _);
            dragDrop.results = UI("results", panel, typeof(Image)).GetComponent<Image>();
            // results gets its own child Text, like each draggable.
            UI("Text", dragDrop.results.transform, typeof(Text));
        }

        /// <summary>
        /// Puts item and variation browsing (back button, label, next button) on panel, and the
        /// confirm title and yes/no buttons on confirmFinishPanel.
        /// </summary>
        static void BuildConstructionParts(ConstructionController construction)
        {
            construction.panel = UI("panel", construction.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            // confirmFinishPanel is a sibling of panel, not its child, so hiding it in
            // FinishGameplayParts leaves panel visible.
            construction.confirmFinishPanel = UI("confirmFinishPanel", construction.transform, typeof(MovingRectTransform)).GetComponent<MovingRectTransform>();
            construction.buttonBackItem = NewButton("buttonBackItem", construction.panel.transform, out _);
            construction.labelItem = UI("labelItem", construction.panel.transform, typeof(Text)).GetComponent<Text>();
            construction.buttonNextItem = NewButton("buttonNextItem", construction.panel.transform, out _);
            construction.buttonBackVariation = NewButton("buttonBackVariation", construction.panel.transform, out _);
            construction.labelVariation = UI("labelVariation", construction.panel.transform, typeof(Text)).GetComponent<Text>();
            construction.buttonNextVariation = NewButton("buttonNextVariation", construction.panel.transform, out _);
            construction.confirmTitle = UI("confirmTitle", construction.confirmFinishPanel.transform, typeof(Text)).GetComponent<Text>();
            construction.confirmYes = NewButton("confirmYes", construction.confirmFinishPanel.transform, out _);
            construction.confirmNo = NewButton("confirmNo", construction.confirmFinishPanel.transform, out _);
        }

        /// <summary>A button as a new Unity button comes: an Image as its target graphic and a child Text.</summary>
        static Button NewButton(string name, Transform parent, out Text label)
        {
            // Image and Button share one object, and targetGraphic points the Button at that Image
            // so its colour transitions tint it.
            var button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            button.targetGraphic = button.GetComponent<Image>();
            // The Text sits on a child named Text, so a button's label is found under the button,
            // not on it.
            label = UI("Text", button.transform, typeof(Text)).GetComponent<Text>();
            return button;
        }

        /// <summary>
        /// Must run after BuildGameplayParts, since it reads tryAgainPanel and confirmFinishPanel
        /// from there; actionBar.actionBar, magnifierCamera and lens must also be set by now, or a
        /// NullReferenceException follows.
        /// </summary>
        static void FinishGameplayParts(Transform game)
        {
            var actionBar = Get<ActionBarController>(game);
            // Both the controller's own object and its actionBar's object get an Image.
            actionBar.gameObject.AddComponent<Image>();
            actionBar.actionBar.gameObject.AddComponent<Image>();
            var magnifier = Get<MagnifierManager>(game);
            // The magnifier camera starts disabled.
            magnifier.magnifierCamera.enabled = false;
            // Hidden until the scripts show them.
            foreach (Component hidden in new Component[] { Get<GameplayManager>(game).tryAgainPanel, Get<ConstructionController>(game).confirmFinishPanel, magnifier.lens })
                hidden.gameObject.SetActive(false);
        }
    }
}
