/*
 * Fades the parent SpriteRenderer's alpha to zero when BallMover's hideBars event fires. It
 * subscribes on enable and unsubscribes on disable.
 */
using UnityEngine;
using System.Collections;

public class ElementFader : MonoBehaviour {

	private float currentAlfa;
	
	void OnEnable(){
		BallMover.hideBars += new BallMover.HideBars (StartFade);
	}

	void Start () {
		currentAlfa = gameObject.GetComponentInParent<SpriteRenderer> ().color.a;
	}

	void StartFade(){
		StartCoroutine (Fade());
	}

	IEnumerator Fade(){
		while (currentAlfa > 0f) {
			// The step is 0.05 per frame, not per second, so a full alpha of 1 reaches zero after
			// about 20 frames at any frame rate.
			currentAlfa -= 0.05f;
			gameObject.GetComponentInParent<SpriteRenderer> ().color = new Color (256, 256, 256,currentAlfa);
			yield return new WaitForEndOfFrame ();
		}
	}

	void OnDisable(){
		BallMover.hideBars -= new BallMover.HideBars (StartFade);
	}
}
