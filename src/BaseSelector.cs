/*
 * Holds inspector-set sprites, colours, images and objects for a selectable UI element, plus a
 * static selection event. Each lifecycle and select/deselect method here is an empty virtual hook,
 * so all behaviour comes from overrides.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseSelector : MonoBehaviour {

	public delegate void SelectionEvent();
	/// <summary>
	/// Because this is static, one delegate list is shared by every selector, and subscribers stay
	/// on it until they are removed.
	/// </summary>
	public static SelectionEvent _selectionEvent;

	public Sprite _selectedSprite;
	public Sprite _deselectedSprite;

	public Image _imageToChangeSprite;

	public Color _selectedCol;
	public Color _deselectedCol;

	public GameObject[] _myObj;
	public Image[] _myImagesToEnable;
	public Image[] _myImagesToDisable;

	public bool _firstSelected;

	bool isSelected = false;

	/// <summary>
	/// Reads and writes isSelected directly, with no side effects.
	/// </summary>
	public bool IsSelected {
		get { 
			return isSelected;
		}
		set{ 
			isSelected = value;
		}
	}


	public virtual  void OnEnable(){
		
	}

	public virtual void Start(){

	}

	public virtual void SpriteBasedSelect(bool onenable = false){
	
	}

	public virtual void ColorBaseSelect (){

	}

	public virtual void SpriteBasedDeselect(){
		
	}

	public virtual void ColorBasedDeselect(){
	
	}

	public virtual void OnDisable(){
	
	}

}
