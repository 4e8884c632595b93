/*
 * Static coroutine helpers for the scene scripts: fades for UI images, texts and sprites, position
 * shakes, constant-speed moves and letter-by-letter dialog. Fades and shakes start a DOTween tween
 * and wait for its full duration, so a caller that yields on them continues when the tween ends.
 * Every wait here uses scaled time, so Time.timeScale stretches them all.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System.Collections;

public static class Utils {
	
	public static IEnumerator FadeIn (Image i, float duration) {
		i.gameObject.SetActive (true);
        var tween = i.DOFade(1.0f, duration);
        yield return new WaitForSeconds(tween.Duration(true));   
	}
	public static IEnumerator FadeIn (Text t, float duration) {
		t.gameObject.SetActive (true);
        var tween = t.DOFade(1.0f, duration);
        yield return new WaitForSeconds(tween.Duration(true));  
	}
	public static IEnumerator FadeIn (SpriteRenderer s, float duration) {
		s.gameObject.SetActive (true);
        var tween = s.DOFade(1.0f, duration);
        yield return new WaitForSeconds(tween.Duration(true));  
	}
	public static IEnumerator FadeIn (SpriteRenderer s, float duration, float endValue) {
		s.gameObject.SetActive (true);
		var tween = s.DOFade (endValue, duration);
		yield return new WaitForSeconds(tween.Duration(true));  
	}

	/// <summary>
	/// Fade-outs also activate the object and leave it active at the end alpha.
	/// </summary>
	public static IEnumerator FadeOut (Image i, float duration) {
		i.gameObject.SetActive (true);
        var tween = i.DOFade(0f, duration);
        yield return new WaitForSeconds(tween.Duration(true));    
	}
	public static IEnumerator FadeOut (Image i, float duration, float endValue) {
		i.gameObject.SetActive (true);
		var tween = i.DOFade(endValue, duration);
		yield return new WaitForSeconds(tween.Duration(true));    
	}
	public static IEnumerator FadeOut (Text t, float duration) {
		t.gameObject.SetActive (true);
        var tween = t.DOFade(0f, duration);
        yield return new WaitForSeconds(tween.Duration(true));  
	}
	/// <summary>
	/// Shows the object only for the shake, with strength 0.2, vibrato 30 and randomness 90, then
	/// deactivates it.
	/// </summary>
	public static IEnumerator Shake (GameObject g, float duration) {
		g.SetActive (true);
		var tween = g.transform.DOShakePosition (duration, 0.2f, 30, 90f); 
        yield return new WaitForSeconds(tween.Duration(true)); 
        g.SetActive(false); 
	}
	public static IEnumerator CameraShake (GameObject g, float duration) {
		var tween = g.transform.DOShakePosition (duration, 0.2f, 30, 90f); 
        yield return new WaitForSeconds(tween.Duration(true)); 
        // The camera returns to a fixed (0, 0, -10), not its starting position.
        g.transform.position = new Vector3(0f, 0f, -10f);
	}

	/// <summary>
	/// mSpeed is units per second, not a duration: a 3 unit trip at 1.5 takes 2 seconds. Positions
	/// pass through Vector2, so z is set to 0 while moving.
	/// </summary>
	public static IEnumerator Move (Transform obj, Transform destination, float mSpeed) {
		if (obj.name == "Player") {
			// An object named Player is mirrored on x to face its destination.
			obj.localScale = obj.position.x < destination.position.x ? new Vector2 (1, 1) : new Vector2 (-1, 1);
		}
		while (Vector2.Distance (obj.position, destination.position) > Mathf.Epsilon) {
            obj.position = Vector2.MoveTowards (obj.position, destination.position, mSpeed * Time.deltaTime);
            yield return null; // So Unity doesn't crash
        }
	}

	public static IEnumerator AnimateText (Text ownerText, string owner, Text dialogText, string dialog, float delay) {
		char[] letters = dialog.ToCharArray ();

		ownerText.text = owner;
		dialogText.text = string.Empty;

		// Each letter waits the delay plus frame rounding: 100 letters at 0.03 take about 3
		// seconds, then the line is held 1.5 more.
		for (int i = 0; i < letters.Length; i++) {
			dialogText.text += letters [i];
			yield return new WaitForSeconds (delay);
		}
		yield return new WaitForSeconds (1.5f);
	}
}
