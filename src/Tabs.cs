/*
 * A selectable tab with sprite-based states. Clicking an unselected tab first invokes
 * _selectionEvent, to which OnEnable subscribes this tab's deselect method, and then selects the
 * tab. Selecting swaps in the selected sprite, shows the tab's objects, turns images on or off,
 * and sets the logo if one is given. It then saves the choice through StartManager.setPref and
 * plays a click unless it was called from Start. Deselecting only restores the sprite and hides
 * the objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Tabs : BaseSelector,IPointerClickHandler{

    public Image _logo;
    public Sprite _logoSprite;

    public  override void OnEnable()
    {
        _selectionEvent += SpriteBasedDeselect;
    }

    public override void Start()
    {
        // Start passes true so the first selection is silent. It still saves the pref.
        if (_firstSelected)
            SpriteBasedSelect(true);
        else
            SpriteBasedDeselect();
    }

    public void OnPointerClick(PointerEventData data)
    {
        // Clicking a tab that is already selected does nothing, so there is no sound or pref save.
        if (IsSelected)
            
            return;

        // The order matters: the event also deselects this tab, so selecting must come after it or
        // the tab would end up deselected.
        if (_selectionEvent != null)
            _selectionEvent();

        SpriteBasedSelect();
    }

    public override void SpriteBasedSelect(bool onenable=false)
    {
        IsSelected = true;
        _imageToChangeSprite.sprite = _selectedSprite;

        for (int i = 0; i < _myObj.Length; i++)
            _myObj[i].SetActive(true);

        for (int i = 0; i < _myImagesToEnable.Length; i++)
            _myImagesToEnable[i].enabled = true;

        for (int i = 0; i < _myImagesToDisable.Length; i++)
            _myImagesToDisable[i].enabled = false;

        if (_logoSprite != null)
        {
            _logo.sprite = _logoSprite;
            _logo.SetNativeSize();
        }

        StartManager.setPref(this);
        if (!onenable)
            GameData.PlaySound(Settings.MySettings._click);
    }

    /// <summary>
    /// Leaves the image enable and disable lists as they are; only the sprite and objects change.
    /// </summary>
    public override void SpriteBasedDeselect()
    {
        IsSelected = false;                
        _imageToChangeSprite.sprite = _deselectedSprite;

        for (int i = 0; i < _myObj.Length; i++)
            _myObj[i].SetActive(false);
    }

    public override void OnDisable()
    {
        _selectionEvent -= SpriteBasedDeselect;
    }

}
