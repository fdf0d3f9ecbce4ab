/*
 * Routes taps on this canvas area. In cannon mode every tap fires. Otherwise the first tap goes to
 * direction selection, and the second goes to power selection and then deactivates this object, so
 * later taps are not caught.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CanvasClicker : MonoBehaviour, IPointerDownHandler {


    public SelectDir _selectDir;
    public SelectPow _selectPow;
    public RMController _rmController;
    public bool _cannon;

    /// <summary>
    /// Set by the first tap, so the next tap goes to power selection.
    /// </summary>
    private bool pow;
	
    public void OnPointerDown(PointerEventData data)
    {
        if(_cannon)
        {
            _rmController.Fire();
            return;
        }
        else
        if (!pow)
        {
            pow = true;
            _selectDir.OnPointerDown(data);
        }
        else
        {
            _selectPow.OnPointerDown(data);
            gameObject.SetActive(false);
        }

    }


}
