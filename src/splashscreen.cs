/*
 * Fades a splash texture in and out, then loads scene nextscene by build index: a half-second
 * pause, fade in, a quarter-second hold, fade out, another quarter second, then the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public enum Fade { In, Out }

[System.Serializable]
public class splashscreen :  MonoBehaviour 
{
	
	public GUITexture guiObject;
	
	public float fadeTime = 1f;
	
	public int nextscene = 1;
	
	
	public virtual IEnumerator Start()
	{
		Color startColor = guiObject.color;
		startColor.a = 0;
		guiObject.color = startColor;
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(FadeGUITexture(guiObject, fadeTime, Fade.In));
		yield return new WaitForSeconds(0.25f);
		yield return StartCoroutine(FadeGUITexture(guiObject, fadeTime, Fade.Out));
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(nextscene);
	}
	
	public virtual IEnumerator FadeGUITexture(GUITexture guiObject, float timer, Fade fadeType)
	{
		float start = fadeType == Fade.In ? 0 : 1f;
		float end = fadeType == Fade.In ? 1f : 0;
		float i = 0;
		// With fadeTime 1 at 60 frames per second, i grows about 0.0167 per frame, so a fade lasts
		// about 60 frames; a zero timer makes step infinite and ends the fade in one frame.
		float step = 1 / timer;
		while (i < 1)
		{
			i += step * Time.deltaTime;
			// Alpha runs from 0 to 0.5, not 1; Lerp clamps i, so a last step past 1 still lands on
			// the end value.
			float alpha = Mathf.Lerp(start, end, i) * 0.5f;
			Color color = guiObject.color;
			color.a = alpha;
			guiObject.color = color;
			yield return null;
		}
	}
}
