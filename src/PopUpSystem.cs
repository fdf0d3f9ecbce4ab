using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a dialog with a message, for example when there is not enough money.
/// </summary>
public class PopUpSystem : MonoBehaviour {

	public static PopUpSystem _popUpSystem;
	public GameObject _dialog;
	public Text _message;

	void Awake()
	{
		_popUpSystem = this;
	}

	public void CallDialog(string message)
	{
		_message.text = message;
		_dialog.SetActive (true);
	}
}
