/*
 * Holds the button and the label of one choice that ChoiceController builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiceUI : MonoBehaviour
{
    public Button           button;
    public Text             text;
}
