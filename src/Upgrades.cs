/*
 * An asset holding two int arrays, upgrade values and prices; nothing here ties their lengths
 * together.
 */
using UnityEngine;

[CreateAssetMenu]
public class Upgrades : ScriptableObject {

	public int[] _uPValues;
	public int[] _upPrice;
}
