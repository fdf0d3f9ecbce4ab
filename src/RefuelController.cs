/*
 * At start, rolls once for each listed barrel. With probability _refuelSpawnProb it swaps the
 * barrel's sprite and adds a Refuel component, so at 0.1 about one barrel in ten becomes a refuel.
 */
using UnityEngine;



public class RefuelController : MonoBehaviour {

	public Sprite _refuelBarrel;

	[System.Serializable]
	public struct Barrels {
		public GameObject _barrelObj;
		public SpriteRenderer _renderer;
	}
	public Barrels[] _barrels;

		
	void Start () {
		for (int i = 0; i < _barrels.Length; ++i) {
			float prob = Random.Range (0f, 1f);
			if (prob < Settings.MySettings._refuelSpawnProb) {
				_barrels [i]._renderer.sprite = _refuelBarrel;
				_barrels [i]._barrelObj.AddComponent<Refuel> ();
			}
		}
	}
}
