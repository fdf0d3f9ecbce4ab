/*
 * Saves a numbered screenshot each time the S key goes down. The count starts from 1 for each
 * instance.
 */
using UnityEngine;

public class ScreenShotMaker : MonoBehaviour {

	int i;
	

	void Update () {
		if (Input.GetKeyDown ("s")) {
			i++;
			Application.CaptureScreenshot ("Screenshot" + i + ".png");
			Debug.Log ("ScreenShotDone");
		}
	}
}
