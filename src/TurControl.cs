/*
 * Tracks whether a pointer is held down on this UI element; Cannon reads Pressed each physics step
 * as an engine control.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TurControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool pressed;
    public Animator _animator;

    public bool Pressed
    {
        get
        {
            return pressed;
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData data)
    {
        pressed = false;
    }
}
