/*
 * Holds the images and current index for a left/right item picker. Every method is an empty
 * virtual hook for subclasses, and PerformSelection receives the chosen ClothItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseTwoSideSelection : MonoBehaviour {

	public Image _itemView;
	public Image _itemShow;
	public int _currentItem;
	public Image _replacedimage;

	public virtual void OnEnable(){
	
	}

	public virtual void Start(){
		
	}

	public virtual void SelectLeft(){
		
	}

	public virtual void SelectRight(){
		
	}

	public virtual void PerformSelection(ClothItem item,bool onenabled = false){
		
	}

	public virtual void OnDisable(){
		
	}

}
