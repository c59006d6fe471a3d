/*
 * Serializable sky settings: skybox material, ambient and fog colors, ambient brightness and
 * ambient level.
 */
using System;
using UnityEngine;

[Serializable]
public class SkyData
{
    public Material skybox;

    public Color ambientColor = new Color(0.2f, 0.2f, 0.2f);

    public Color fogColor = new Color(0.2f, 0.2f, 0.2f);

    public float ambientColorBrightness = 1;

    public float ambientLight = 0.5f;
}
