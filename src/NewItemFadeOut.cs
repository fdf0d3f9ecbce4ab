/*
 * Fades the attached Image in on each enable, raising alpha by 0.025 per frame from its current
 * value to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NewItemFadeOut : MonoBehaviour {

	void OnEnable()
	{
		StartCoroutine (Fade ());
	}

	IEnumerator Fade()
	{
		Image img = GetComponent<Image> ();
		float currentAlfa = img.color.a;
		while (currentAlfa < 1) {
			currentAlfa += 0.025f;
			img.color = new Color(256, 256, 256, currentAlfa);
			yield return new WaitForEndOfFrame();
		}
	}
}
