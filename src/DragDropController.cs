/*
 * Runs a drag-and-drop quiz in which law texts are placed one at a time, in random order, into
 * slots, then scored and shown with their answers. Slots and draggables are collected lazily from
 * Image children of two parent transforms; an item counts as correct when its sibling index equals
 * its slot's. The controller also holds the item being placed (currentDrag) and the one being
 * dragged (currentDragging), and it exposes currentDrop, which Draggable reads when a drag ends.
 * The coroutine moves through presentation, placement, scoring, answer reveal and finish, waiting
 * for the confirm button at each stage unless fast mode is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragDropController : MonoBehaviour
{
	public Transform draggablesParent, slotsParent;
	public MovingRectTransform panel;
    public Button confirm;
    public Image results;

	public Transform start;

	List<Drop> _slots;
	public List<Drop> slots {
        get {
            // Built on first access and cached; every Image under slotsParent gets a Drop
            // component, in hierarchy order.
            if (_slots == null) {
               	_slots = new List<Drop>();
                foreach (var slot in slotsParent.GetComponentsInChildren<Image>())
                {
                	_slots.Add(slot.GetOrAddComponent<Drop>());
                }
            }
            return _slots;
        }
    }

	List<Draggable> _draggables;
	public List<Draggable> draggables {
        get {
            // Built on first access and cached; every Image under draggablesParent gets a
            // Draggable component, in hierarchy order.
            if (_draggables == null) {
               	_draggables = new List<Draggable>();
                foreach (var draggable in draggablesParent.GetComponentsInChildren<Image>())
                {
                	_draggables.Add(draggable.GetOrAddComponent<Draggable>());
                }
            }
            return _draggables;
        }
    }

    public Drop currentDrop;
    public Draggable currentDragging;
    public Draggable currentDrag;

    static DragDropController _instance;
    public static DragDropController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameplayManager.Get<DragDropController>();
            }

            return _instance;
        }
    }

    // UNITY

    void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            AutoDrag();
        }
    }

    void AutoDrag() {
        // Drops the item being placed into the slot whose index matches its sibling index, which
        // is the slot the scoring counts as correct.
        if (currentDrag == null) return;
        
        var siblingIndex = currentDrag.transform.GetSiblingIndex();
        currentDrag.Drop(slots[siblingIndex]);
    }

    public static IEnumerator DragDropGameplay() {
        instance.gameObject.SetActive(true);
        instance.confirm.gameObject.SetActive(false);
        instance.results.gameObject.SetActive(false);

        // Positions are taken before anything moves and are used at the end to send each item
        // back, indexed like draggables.
        var spots = instance.draggables.ToPositionList();

        instance.draggables.ForEach(d => d.gameObject.SetActive(false));
        instance.draggables.ForEach(d => d.controller = instance);
        instance.slots.ForEach(s => s.controller = instance);

        yield return instance.panel.Showing(Direction.Down, PlaybackManager.instance.skipGameplayDragDrop ? 0f : .1f);

        yield return NarrativeManager.Narrative("Arraste e solte as leis no seu lugar correto", "Drag and drop the laws in the correct slot.", string.Empty, 1f, 5f);

        // Items are presented in random order, and each text comes from the law arrays at the
        // item's own index, so text and correct slot stay matched.
        foreach (var draggableIndex in RandomUtils.GetRandomArray(instance.draggables.Count))
        {
         instance.currentDrag = instance.draggables[draggableIndex];
         instance.currentDrag.GetComponentInChildren<Text>(true).text = LocalizationManager.Get(TenLawsTablets.braLaws[draggableIndex], TenLawsTablets.usaLaws[draggableIndex]);
         instance.currentDrag.origin = instance.start.position;

         instance.currentDrag.gameObject.SetActive(true);

         instance.currentDrag.transform.position = instance.start.position;

         // The item rises into place from 100 units below the start point.
         iTween.MoveFrom(instance.currentDrag.gameObject, iTween.Hash("position", instance.start.position + Vector3.down * 100f, "time", .5f * PlaybackManager.GetFastModeModifier));

         yield return instance.currentDrag.WaitingItween();

         // Turned on only after the entry tween has finished, so the Update lerp does not fight
         // it; from then on a released item returns to its slot or to the start point.
         instance.currentDrag.moveHome = true;

         while (true) {
            yield return new WaitForSeconds(.05f);

            // The next item appears only once this one is in a slot; fast mode places it
            // automatically.
            if (instance.currentDrag.IsInASlot()) break;

            if (PlaybackManager.instance.fastMode) {
             instance.AutoDrag();
            }
         }

         SoundManager.PlayAudio("Confirm");

         yield return new WaitForSeconds(.5f * PlaybackManager.GetFastModeModifier);
        }

        instance.confirm.gameObject.SetActive(true);
        instance.confirm.GetComponentInChildren<Text>().text = LocalizationManager.Get("Confirmar", "Confirm");

        if (!PlaybackManager.instance.fastMode)
        {
         yield return instance.confirm.WaitingToClick();
        }

        instance.confirm.gameObject.SetActive(false);

        SoundManager.PlayAudio("Confirm");

        var rightAnwsers = 0;

        // An item scores when its sibling index equals the sibling index of the slot it sits in;
        // for example, the item at index 3 must be in slot 3.
        for (int i = 0; i < instance.draggables.Count; i++)
        {
            var siblingIndex = instance.draggables[i].transform.GetSiblingIndex();
            var mySlotSiblingIndex = instance.draggables[i].mySlot.transform.GetSiblingIndex();

            var isRight = siblingIndex == mySlotSiblingIndex;

            if (isRight) rightAnwsers++;

            instance.draggables[i].SetAnswer(isRight);
        }

        if (!PlaybackManager.instance.fastMode)
        {
         yield return new WaitForSeconds(2f);
        }

        instance.confirm.gameObject.SetActive(true);
        instance.confirm.GetComponentInChildren<Text>().text = LocalizationManager.Get("Mostrar Resposta", "Show Answer");
        instance.results.gameObject.SetActive(true);

        // The total in the results text is fixed at 10.
        instance.results.GetComponentInChildren<Text>().text = LocalizationManager.Get(rightAnwsers + " corretas de 10", rightAnwsers + " correct of 10");

        if (!PlaybackManager.instance.fastMode)
        {
         yield return instance.confirm.WaitingToClick();
        }

        for (var i = 0; i < instance.draggables.Count; i++)
        {
            var draggable = instance.draggables[i];
            // Turning off moveHome stops the Update lerp from pulling items back to their slots
            // while they tween to their original spots.
            draggable.moveHome = false;
            iTween.MoveTo(draggable.gameObject, iTween.Hash("position", spots[i], "time", 1f * PlaybackManager.GetFastModeModifier));
        }

        for (int i = 0; i < instance.draggables.Count; i++)
        {
            // Marking every item correct replaces any wrong icon, because the tweens show each
            // item at its right place.
            instance.draggables[i].SetAnswer(true);
        }

        instance.results.gameObject.SetActive(false);
        instance.confirm.gameObject.SetActive(true);
        instance.confirm.GetComponentInChildren<Text>().text = LocalizationManager.Get("Terminar", "Finish");

        if (!PlaybackManager.instance.fastMode)
        {
            yield return instance.confirm.WaitingToClick();
        }

        yield return instance.panel.Hiding(Direction.Down, PlaybackManager.instance.skipGameplayDragDrop ? 0f : .1f);
        instance.gameObject.SetActive(false);
    }
}
