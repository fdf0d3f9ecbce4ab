using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of a level zone in the menu: the lock mask, the price and its coins, the stars.
/// </summary>
public class LevelComponents : MonoBehaviour {

	public Image mask;
	public GameObject Coins;
	public Text _priceText;
	public GameObject[] _stars;

	public void SetStars(int count)
	{
		for (int i = 0; i < _stars.Length; i++) {
			_stars [i].SetActive (i < count);
		}
	}
}
