/*
 * Makes a barrel a one-time refuel pickup. The first collision from an object tagged head, body or
 * legs raises Cannon's refuel delegate, then fades the sprite out and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class Refuel : MonoBehaviour {

	bool used = false;

	void OnCollisionEnter2D(Collision2D other){
		if (used) {
			return;
		}
		if (other.gameObject.CompareTag ("head") || other.gameObject.CompareTag ("body") || other.gameObject.CompareTag ("legs")) {
			// Set before the fade starts, so hits during the fade are ignored.
			used = true;
			if (Cannon._refuelDelegate != null) {
				Cannon._refuelDelegate ();
			}
			StartCoroutine (FadeIn ());
		}
	}

	IEnumerator FadeIn(){
		float currentAlfa;
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		currentAlfa = sr.color.a;
		while (currentAlfa >= 0f) {
			// The fade is tied to time, not frames. With speed 10, a full alpha clears in about
			// 0.1 s.
			currentAlfa -= Time.deltaTime * Settings.MySettings._refuelFadeInSpeed;
			sr.color = new Color (256, 256, 256, currentAlfa);
			yield return new WaitForEndOfFrame ();
		}
		gameObject.SetActive (false);
	}
}
