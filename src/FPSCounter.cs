/*
 * Writes a smoothed frame rate, clamped to 0–100, into the Text on this object every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSCounter : MonoBehaviour {
	
    private Text text;
	float deltaTime = 0.0f;

	[HideInInspector]
	public float fps;

    private void Start()
    {
        text = GetComponent<Text>();
	}  
    
	private void Update()
	{
		// Moves 10% of the way toward each new frame time, which smooths out single-frame spikes.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

		fps = 1.0f / deltaTime;
		fps = Mathf.Clamp(fps, 0, 100);

		text.text = "FPS " + fps.ToString("00");
	}  
}
