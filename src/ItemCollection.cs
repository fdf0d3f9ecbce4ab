using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The clothes of one kind: the base item worn when nothing else is, and the items to pick from.
/// </summary>
[CreateAssetMenu]
public class ItemCollection : ScriptableObject {

	public ClothItem _baseItem;
	public List<ClothItem> _itemCollection;
}
