using UnityEngine;

/// <summary>
/// One piece of clothing: the sprites for the menu preview and the model, and where it sits.
/// </summary>
[CreateAssetMenu]
public class ClothItem : ScriptableObject {

	public string _id;
	public bool _avialableFromStart;
	public Sprite _viewSprite;
	public Sprite _sprite;
	public Sprite _back;
	public bool mustReplace;
	public Vector2 _posInGame;
	public Vector2 posModel;
	public bool _useNativeSize;
}
