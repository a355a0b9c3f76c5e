using UnityEngine;

public delegate void MouseMoved(float xmovement, float ymovement);

public class SwipeRotateManager : MonoBehaviour
{
    private float _xMovement;
    private float _yMovement;
    Touch upperTouch;

    /// <summary>
    /// The first two frames of each press send no movement. The count resets when the button is
    /// released.
    /// </summary>
    int skipFrames = 2;

    // Declare the event using the delegate
    public static event MouseMoved MouseMoved;

    // Method that will call the delegate
    private static void OnMouseMoved(float xmovement, float ymovement)
    {
        if (MouseMoved != null) // check for null in case noone is listening to event
            MouseMoved(xmovement, ymovement);
    }

    void InvokeActionOnInput()
    {
        if (Input.GetMouseButton(0))
        {
            if (skipFrames > 0) {
                skipFrames--;
                return;
            }
            // The horizontal axis is negated. The vertical value passed on is never assigned, so
            // it is always 0.
            _xMovement = -Input.GetAxis("Mouse X");
            OnMouseMoved(_xMovement, _yMovement);
        }
        else
        {
            skipFrames = 2;
        }
    }

    void Update()
    {
        InvokeActionOnInput();
    }
}
