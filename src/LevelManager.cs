/*
 * Plays a click sound, then loads the chosen level once the clip has finished.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public AudioSource source;
	private int lvl;

	public void SelectLevel(int level) {
		lvl = level;
		source.Play();
		Invoke("SL", source.clip.length);
	}

	void SL() {
		Application.LoadLevel(lvl);
  	}
}
