/*
 * Turns scene fog off only while this GameObject's camera renders, then restores the previous
 * setting.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ForceCamIgnoreFog : MonoBehaviour
{
    bool revertFogState;

    void OnPreRender()
    {
        revertFogState = RenderSettings.fog;
        RenderSettings.fog = false;
    }

    void OnPostRender()
    {
        RenderSettings.fog = revertFogState;
    }
}
