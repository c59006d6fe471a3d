/*
 * Runs a step-by-step construction sequence in which the player walks through a list of props,
 * each dropped into view with the camera moved onto it, and can cycle each prop's material
 * variation before confirming the build. The static Construting coroutine loads a
 * StepConstructionData into the scene's controller, then waits on shared state (currentItem,
 * confirmFinish, clickedConfirm) that the button handlers change. Moving past the last item opens
 * a yes/no panel; "No" steps back one item and the wait starts again. PropConstructionData holds
 * each prop's variation list, built by VariationConstructionData.Generate, and applies the chosen
 * material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConstructionController : MonoBehaviour
{
    public MovingRectTransform panel;

    [Header("Components")]
    public Button buttonNextItem;
    public Button buttonBackItem;
    public Text labelVariation;
    public Button buttonNextVariation;
    public Button buttonBackVariation;
    public Text labelItem;
    public MovingRectTransform confirmFinishPanel;
    public Text confirmTitle;
    public Button confirmYes;
    public Button confirmNo;

    [Header("Data")]
    public StepConstructionData data;
    /// <summary>
    /// Index into data.props, from 0 up to props.Count; reaching props.Count is the signal the
    /// coroutine waits for before asking for confirmation.
    /// </summary>
    public int currentItem;
    /// <summary>
    /// Set by the confirm buttons; confirmFinish records the answer and clickedConfirm records that
    /// an answer was given.
    /// </summary>
    bool confirmFinish;
    bool clickedConfirm;
    /// <summary>
    /// Item the camera last framed; -1 matches no index, so the first UpdateUI always frames the
    /// first prop.
    /// </summary>
    int lastItem = -1;

    static ConstructionController _instance;
    public static ConstructionController instance
    {
        get
        {
            // Resolved lazily through GameplayManager and cached for later calls.
            if (_instance == null)
            {
                _instance = GameplayManager.Get<ConstructionController>();
            }

            return _instance;
        }
    }

    // UNITY

    void Start()
    {
        buttonNextItem.onClick.AddListener(OnClickNextItem);
        buttonBackItem.onClick.AddListener(OnClickBackItem);
        buttonNextVariation.onClick.AddListener(OnClickNextVariation);
        buttonBackVariation.onClick.AddListener(OnClickBackVariation);

        // The yes/no panel texts are localized once at startup, with the Portuguese string first
        // and the English second.
        confirmTitle.GetComponentInChildren<Text>(true).text = LocalizationManager.Get("Terminar Construção?", "Finish Construction?");
        confirmYes.GetComponentInChildren<Text>(true).text = LocalizationManager.Get("Sim", "Yes");
        confirmNo.GetComponentInChildren<Text>(true).text = LocalizationManager.Get("Não", "No");

        // Both answers set clickedConfirm so the coroutine's wait loop ends, and confirmFinish
        // carries the choice.
        confirmYes.onClick.AddListener(() =>
        {
            clickedConfirm = true;
            confirmFinish = true;
        });

        confirmNo.onClick.AddListener(() =>
        {
            clickedConfirm = true;
            confirmFinish = false;
        });
    }

    /// <summary>
    /// Both step handlers go back to the first item and redraw.
    /// </summary>
    void OnClickNextStep()
    {
        currentItem = 0;
        UpdateUI();
    }

    void OnClickBackStep()
    {
        currentItem = 0;
        UpdateUI();
    }

    void OnClickNextItem()
    {
        // The index can reach props.Count, which ends the coroutine's item loop; UpdateUI is
        // skipped then because it indexes data.props.
        currentItem++;

        if (currentItem < data.props.Count) UpdateUI();
    }

    void OnClickBackItem()
    {
        // No lower bound here; the back button is only interactable while currentItem > 0.
        currentItem--;
        UpdateUI();
    }

    void OnClickNextVariation()
    {
        // Cycling wraps at both ends inside PropConstructionData and changes the prop's material
        // right away.
        var prop = data.props[currentItem];
        prop.IncreaseVariation();
        UpdateUI();
    }

    void OnClickBackVariation()
    {
        var prop = data.props[currentItem];
        prop.DecreaseVariation();
        UpdateUI();
    }

    void UpdateUI()
    {
        // Camera movement and the drop-in animation run only when the item changes, so variation
        // clicks redraw only the labels and buttons.
        if (lastItem != currentItem)
        {
            var propData = data.props[currentItem];
            // For a multi-part prop the camera targets its first child when it has one, otherwise
            // the prop's own position.
            var childPosition = propData.multiple ? (propData.prop.transform.childCount > 0 ? propData.prop.transform.GetChild(0).position :
                propData.prop.transform.position) : propData.prop.transform.position;

            if (propData.multiple) CameraFollow.CamFollowPos(false, "", null, childPosition);
            else CameraFollow.CamFollowPos(false, "", null, propData.prop.transform.position);

            // Durations are scaled by the fast-mode modifier, so fast playback shortens every
            // tween here.
            CameraZoom.ZoomTo(propData.camZoom, 1f * PlaybackManager.GetFastModeModifier);

            // Only a prop that was hidden gets the drop-in animation, so going back to an item
            // already shown does not replay it.
            var show = !propData.prop.activeSelf;

            propData.prop.SetActive(true);

            // MoveFrom starts the prop 40 units above its place and settles it over 1 second after
            // a 0.5 second delay, both scaled by the fast-mode modifier.
            if (show) iTween.MoveFrom(propData.prop, iTween.Hash("delay", 0.5f * PlaybackManager.GetFastModeModifier,
                "position", propData.prop.transform.position + Vector3.up * 40f, "time", 1f * PlaybackManager.GetFastModeModifier));

            lastItem = currentItem;
        }
        
        buttonNextItem.interactable = currentItem < data.props.Count;
        buttonBackItem.interactable = currentItem > 0;

        // Variation buttons are enabled only when there is more than one material to cycle
        // through.
        var hasVariation = data.props[currentItem].variations.Count > 1;

        buttonNextVariation.interactable = hasVariation;
        buttonBackVariation.interactable = hasVariation;

        var propItemData = data.props[currentItem];

        labelItem.text = propItemData.label;
        // Shown one-based: variation index 0 of 3 reads "1/3".
        labelVariation.text = (propItemData.currentVariation + 1) + "/" + propItemData.variations.Count;
    }

    /// <summary>
    /// Builds step data from scenario prop names and runs the main coroutine; every prop is marked
    /// as multi-part and gets a label localized from the two label arrays.
    /// </summary>
    public static IEnumerator Construting(string chunk = "", string[] props = null, string[] labelsBra = null, string[] labelsUsa = null)
    {
        var step = new StepConstructionData();

        // props, labelsBra and labelsUsa are read at the same index, so the label arrays need at
        // least props.Length entries.
        for (int i = 0; i < props.Length; i++)
        {
            step.props.Add(new PropConstructionData(ScenarioManager.GetProp(chunk, props[i]), true, LocalizationManager.Get(labelsBra[i], labelsUsa[i])));
        }

        yield return Construting(step);
    }

    public static IEnumerator Construting(StepConstructionData constructionData = null)
    {
        var construction = GameplayManager.Get<ConstructionController>();

        // Camera following and zoom range are changed for the duration of the sequence and undone
        // with the opposite operations after Hiding.
        CameraFollow.instance.lerpPosition *= 0.8f;
        CameraZoom.instance.maxDistance *= 2f;

        construction.data = constructionData;
        construction.currentItem = 0;
        // Resetting lastItem forces UpdateUI to frame the first prop even if the previous run also
        // ended on item 0.
        construction.lastItem = -1;
        construction.confirmFinish = false;
        construction.UpdateUI();

        yield return Showing();

        while (!construction.confirmFinish)
        {
            // Waits until the player has moved past the last item; in fast mode it moves forward
            // one item every 0.05 seconds.
            while (construction.currentItem != constructionData.props.Count)
            {
                yield return new WaitForSeconds(0.05f);

                if (PlaybackManager.instance.fastMode)
                {
                    instance.OnClickNextItem();
                }
            }

            yield return construction.confirmFinishPanel.Showing(Direction.Down, 0.3f * PlaybackManager.GetFastModeModifier);
            // Cleared only after the panel has appeared, so an answer left over from an earlier
            // round does not end the wait.
            construction.clickedConfirm = false;

            while (!construction.clickedConfirm)
            {
                yield return new WaitForSeconds(0.05f);

                // Fast mode answers "Yes" on its own.
                if (PlaybackManager.instance.fastMode)
                {
                    instance.clickedConfirm = true;
                    instance.confirmFinish = true;
                }
            }

            yield return construction.confirmFinishPanel.Hiding(Direction.Down, 0.3f * PlaybackManager.GetFastModeModifier);

            // After "No" the index goes back to the last prop, so the inner loop waits again for
            // the player to move past it.
            if (!construction.confirmFinish) construction.currentItem--;
            else break;
        }

        yield return Hiding();

        CameraFollow.instance.lerpPosition /= 0.8f;
        CameraZoom.instance.maxDistance /= 2f;

        yield return CameraZoom.ZoomingTo(0.5f, 1f);
    }

    static IEnumerator Showing()
    {
        var construction = GameplayManager.Get<ConstructionController>();
        construction.gameObject.SetActive(true);
        yield return construction.panel.Showing(Direction.Down, 0.5f);
    }

    private static IEnumerator Hiding()
    {
        var construction = GameplayManager.Get<ConstructionController>();
        yield return construction.panel.Hiding(Direction.Down, 0.5f);
        construction.gameObject.SetActive(false);
    }
}

[Serializable]
public class StepConstructionData
{
    public string label;
    public string description;
    public List<PropConstructionData> props = new List<PropConstructionData>();
}

[Serializable]
public class PropConstructionData
{
    public GameObject prop;
    public bool multiple;
    public string label;
    public List<VariationConstructionData> variations;
    public int currentVariation;
    public float camZoom = 0.5f;

    public PropConstructionData(GameObject prop = null, bool multiple = false, string label = "", float camZoom = 0.5f,
        List<VariationConstructionData> variations = null)
    {
        // Only non-default arguments are stored, so fields keep their initialized values
        // otherwise.
        if (prop != null) this.prop = prop;
        if (label != String.Empty) this.label = label;
        if (variations != null) this.variations = variations;

        this.multiple = multiple;
        this.camZoom = camZoom;

        // With no variations given, they are generated from the prop's materials; a null prop
        // leaves variations null.
        if (this.variations == null && prop != null)
        {
            this.variations = VariationConstructionData.Generate(this.prop, this.multiple);
        }
    }

    public void UpdateVariation()
    {
        if (multiple)
        {
            // For a multi-part prop the material is set on every child's MeshRenderer, otherwise
            // on the prop's own.
            prop.GetChildren().ForEach(p => p.GetComponent<MeshRenderer>().material = variations[currentVariation].material);
        }
        else
        {
            prop.GetComponent<MeshRenderer>().material = variations[currentVariation].material;
        }
    }

    public void IncreaseVariation()
    {
        currentVariation++;

        // Wraps forward: with 3 variations, index 2 becomes 0.
        if (currentVariation >= variations.Count)
        {
            currentVariation = 0;
        }

        UpdateVariation();
    }

    public void DecreaseVariation()
    {
        currentVariation--;

        // Wraps backward: with 3 variations, index 0 becomes 2.
        if (currentVariation < 0)
        {
            currentVariation = variations.Count - 1;
        }

        UpdateVariation();
    }
}

[Serializable]
public class VariationConstructionData
{
    public Material material;

    /// <summary>
    /// Builds one variation per material in the prop's VariationData list, adding that component if
    /// it is missing.
    /// </summary>
    public static List<VariationConstructionData> Generate(GameObject prop, bool multiple)
    {
        var variationData = prop.GetOrAddComponent<VariationData>();

        var variations = new List<VariationConstructionData>();

        // With no listed materials, the current material becomes the only variation, taken from
        // the first child for a multi-part prop; a multi-part prop with no children yields an
        // empty list.
        if (variationData.materials.Count == 0)
        {
            if (multiple)
            {
                if (prop.transform.childCount > 0)
                {
                    var child = prop.transform.GetChild(0);

                    var propVariation = new VariationConstructionData();
                    propVariation.material = child.GetComponent<MeshRenderer>().material;
                    variations.Add(propVariation);
                }
            }
            else
            {
                var propVariation = new VariationConstructionData();
                propVariation.material = prop.GetComponent<MeshRenderer>().material;
                variations.Add(propVariation);
            }
        }
        else
        {
            variationData.materials.ForEach(m =>
            {
                var propVariation = new VariationConstructionData();
                propVariation.material = m;
                variations.Add(propVariation);
            });
        }


        return variations;
    }
}
