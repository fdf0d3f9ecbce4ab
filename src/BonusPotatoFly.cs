/*
 * Flies a bonus potato icon from its current spot toward the potato counter, then credits the
 * bonus. GetBonus starts the MovePotato coroutine only while the object is active and Share still
 * allows bonuses. The coroutine moves the icon, calls LevelPers.potatoCountChange with the bonus
 * amount and then deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class BonusPotatoFly : MonoBehaviour {
	public RectTransform _selfRect;
	public RectTransform _shareButtonRect;
	public RectTransform _potatosCountRect;

	/// <summary>
	/// One wait object is reused for every frame of the flight instead of allocating one per yield.
	/// </summary>
	WaitForEndOfFrame wfef = new WaitForEndOfFrame ();
	void OnEnable()
	{
		if (Share._noMoreBonus){
			gameObject.SetActive (false);
		}
	}

	public void GetBonus()
	{
		if (gameObject.activeSelf && !Share._noMoreBonus) {
			StartCoroutine (MovePotato (() => LevelPers.potatoCountChange (Settings.MySettings._potatoBonusCount)));
		}
	}

	IEnumerator MovePotato(System.Action callback)
	{
		Vector2 endPos = Vector2.zero;
		Vector2 localP = Vector2.zero;
		// The counter's world position becomes a local point in _shareButtonRect's space, which is
		// used as the flight's end point.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (_shareButtonRect, RectTransformUtility.WorldToScreenPoint (Camera.main, _potatosCountRect.transform.position), Camera.main, out localP);

		endPos = localP;
	
		_selfRect.anchorMin = new Vector2 (0.5f, 0.5f);
		_selfRect.anchorMax = new Vector2 (0.5f, 0.5f);
		_selfRect.anchoredPosition = new Vector2 (_selfRect.anchoredPosition.x, _selfRect.anchoredPosition.y - (_shareButtonRect.sizeDelta.y / 2));

		Vector2 startPosition = _selfRect.anchoredPosition;
		float t = 0;
		while (t < 1) {
			// The height eases by t times the curve value: at t = 0.5 with a curve value of 0.5, y
			// is only a quarter of the way there.
			_selfRect.anchoredPosition = new Vector2 (Mathf.Lerp (startPosition.x, endPos.x, t), Mathf.Lerp (startPosition.y, endPos.y, t * Settings.MySettings._potatoBonusCurve.Evaluate (t)));
			// t grows by frame time, so the flight lasts about one second.
			t += Time.deltaTime;
			yield return wfef;
		}

		_selfRect.anchoredPosition = endPos;

		callback ();
		gameObject.SetActive (false);
	}
}
