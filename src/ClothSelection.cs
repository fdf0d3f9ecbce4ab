/*
 * Builds the list of wearable head or body items and lets the player cycle through it, updating
 * the preview images. OnEnable puts the base item first, then the items available from start, then
 * the unlocked ones, and restores the last saved choice. OnDisable writes the shown item's id back
 * to GameData. PerformSelection relies on index 0 always being the base item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ClothSelection : BaseTwoSideSelection {

	public ItemCollectionType itemCollectionType; 
	List<ClothItem> currentItems = new List<ClothItem>();
	public override void OnEnable ()
	{
		currentItems.Clear ();
		switch (itemCollectionType) {
		case ItemCollectionType.head:
			currentItems.Add (Settings.MySettings._headCollection._baseItem);
			currentItems.AddRange (Settings.MySettings._headCollection._itemCollection.Where (f =>  f._avialableFromStart));
			currentItems.AddRange (Settings.MySettings._headCollection._itemCollection.Where (f => !f._avialableFromStart && GameData.gameData._openedItemsHead.Contains (f._id)));
			// When no entry in _itemCollection has the saved id, Find gives null and IndexOf gives
			// -1. The clamp below then selects index 0, the base item.
			_currentItem = currentItems.IndexOf (Settings.MySettings._headCollection._itemCollection.ToList ().Find (f => f._id == GameData.gameData._lastHeadItem));
			_currentItem = Mathf.Clamp (_currentItem, 0, currentItems.Count - 1);
			PerformSelection (currentItems [_currentItem], true);
			break;
		case ItemCollectionType.body:
			currentItems.Add (Settings.MySettings._bodyCollection._baseItem);
			currentItems.AddRange (Settings.MySettings._bodyCollection._itemCollection.Where (f => f._avialableFromStart));
			currentItems.AddRange (Settings.MySettings._bodyCollection._itemCollection.Where (f => !f._avialableFromStart && GameData.gameData._openedItemsBody.Contains (f._id)));
			_currentItem = currentItems.IndexOf (Settings.MySettings._bodyCollection._itemCollection.ToList ().Find (f => f._id == GameData.gameData._lastBodyItem));
			_currentItem = Mathf.Clamp (_currentItem, 0, currentItems.Count - 1);
			for (int i = 0; i < currentItems.Count; i++) {
				print (currentItems[i].name);
			}
			PerformSelection (currentItems [_currentItem], true);
			break;
		}

	}

	public override void SelectLeft ()
	{
		// The index wraps from the first item to the last: with 4 items, index 0 becomes 3.
		_currentItem--;
		if (_currentItem < 0) {
			_currentItem = currentItems.Count - 1;
		}
		PerformSelection (currentItems [_currentItem], false);
	}

	public override void SelectRight ()
	{
		_currentItem++;
		if (_currentItem >= currentItems.Count) {
			_currentItem = 0;
		}
		PerformSelection (currentItems [_currentItem], false);
	}

	public override void PerformSelection (ClothItem item, bool onenabled = false)
	{
		_itemView.sprite = item._viewSprite;
		_itemView.SetNativeSize ();
		// The base item has no overlay, because _replacedimage already draws it.
		if (item == currentItems [0]) 
		{
			_itemShow.enabled = false;
		} else 		{
			_itemShow.enabled = true;
		}
		// A replacing item swaps the whole base sprite and hides the overlay. Otherwise the base
		// sprite is restored underneath and the item is drawn on top at its posModel position.
		if (item.mustReplace) {
			_replacedimage.sprite = item._sprite;
			_replacedimage.SetNativeSize ();
			_itemShow.enabled = false;
		} else {
			_replacedimage.sprite = currentItems[0]._sprite;
			_replacedimage.SetNativeSize ();
			_itemShow.sprite = item._sprite;
			if (item._useNativeSize) {
				_itemShow.SetNativeSize ();
			}
			_itemShow.GetComponent<RectTransform> ().anchoredPosition = item.posModel;
		}
		// No click sound plays for the initial selection made from OnEnable.
		if (!onenabled) {
			GameData.PlaySound (Settings.MySettings._clickSelect);
		}
	}

	public override void OnDisable ()
	{
		switch (itemCollectionType) {
		case ItemCollectionType.head:
			// Saves the shown item so OnEnable can restore it on the next visit.
			GameData.gameData._lastHeadItem = currentItems[_currentItem]._id;
			break;
		case ItemCollectionType.body:
			GameData.gameData._lastBodyItem = currentItems[_currentItem]._id;
			break;
		}
	}
}
