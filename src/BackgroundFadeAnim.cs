/*
 * Cycles a background through a sprite list by cross-fading two stacked Images that swap roles
 * each step; the loop starts on every enable and runs until the component is disabled or
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundFadeAnim : MonoBehaviour {

    public List<Sprite> sprites;

    public float transitionTime;

    public float durationTime;

    public Image image1;

    public Image image2;

    private int index;

    private void OnEnable()
    {
        StartCoroutine(FadingInOut());
    }

    private IEnumerator FadingInOut()
    {
        while(true)
        {

            Image imageToFadeOut = index % 2 == 0 ? image1 : image2;
            Image imageToFadeIn = index % 2 == 0 ? image2 : image1;
            // Needs at least two sprites; with three, the pairs shown are (0,1) then (1,2), then
            // it wraps back to (0,1).
            imageToFadeIn.sprite = sprites[index + 1];
            imageToFadeOut.sprite = sprites[index];

            imageToFadeIn.CrossFadeAlpha(1f, transitionTime, true);
            imageToFadeOut.CrossFadeAlpha(0f, transitionTime, true);

            yield return new WaitForSeconds(durationTime);
            index++;
            if (index >= sprites.Count - 1)
            {
                index = 0;
            }
        }
        
    }
	
}
