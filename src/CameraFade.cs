/*
 * Draws a full-screen texture through the immediate-mode GUI, changing its alpha by fadeDir times
 * fadeSpeed per second and clamping it to 0..1. With the defaults it starts opaque and becomes
 * clear in five seconds.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Texture2D fadeTexture;	// Texture that will overlay the screen. This can be a black image or a loading graphic.
	public float fadeSpeed = 0.2f;		// Fade speed.
	public int drawDepth = -1000; 	// Texture's order in the draw hierarchy: a low number means it renders on top.
	private float alpha = 1.0f; 	// Texture's current alpha value.
	private int fadeDir = -1; 	// Direction to fade: in = -1 or out = 1.

    private void OnGUI()
    {
        if (Event.current.type == EventType.Repaint)
            alpha += fadeDir * fadeSpeed * Time.deltaTime;  
		alpha = Mathf.Clamp01(alpha); 
		
		
		// Only the alpha is replaced, so any existing GUI tint is kept.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;								
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), fadeTexture);
    }
}
